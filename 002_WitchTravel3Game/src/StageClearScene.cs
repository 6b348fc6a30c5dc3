/*
 * Shows a stage-clear message with the clear music and a two-frame player animation. On a fresh
 * Okay press it marks the selected stage cleared and saves, then clears all shots and explosions.
 * It then moves to the ending if the stage was Last4, or back to stage select otherwise. The
 * animation step still runs on the tick the scene switches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
    // ステージをクリアした時のシーン
    sealed class StageClearScene : Scene
    {
        // 変身アニメーション用のスプライト
        private readonly BitmapSprite animationChara;
        // アニメーション切替え用
        private int pauseChange;

        internal StageClearScene() : base()
        {
            // BGMの再生
            BGMPlayer.Instance.Play(BGMList.StageClear);
            this.Children.Add(new TextSprite()
            {
                TextBrush = Brushes.Lime,
                FontSize = 20,
                Text = "ステージクリア",
                X = 100,
                Y = 100
            });

            // 変身アニメーション用のスプライト
            this.animationChara = new BitmapSprite();
            this.animationChara.Resource = ImageResource.Player;
            // The animation starts on frame row 5 and alternates with row 6.
            this.animationChara.FrameCountY = 5;
            this.animationChara.X = 150.0;
            this.animationChara.Y = 150.0;
            this.Children.Add(this.animationChara);
        }

        /// <summary>
        /// The cleared stage number is used directly as a StageFlag and compared with Last4, so
        /// stage numbers must follow the enum's order.
        /// </summary>
        protected override void TimerEvent()
        {
            // Okayキーを押したらステージセレクトにスイッチ
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // クリアしたステージをFlagsに反映させ、セーブをする
                StateInit();
                // 最終ステージなら
                if (StageSelectScene.NowSelectNum == (int)StageFlag.Last4)
                {
                    // エンディングシーンに移行
                    Display.Instance.Scene = new EndingScene();
                }
                else
                    Display.Instance.Scene = new StageSelectScene();
            }   
            // 変身のアニメーション処理
            Animation();
        }

        private void Animation()
        {
            // The counter rises once per tick and the row flips when it reaches 10. Row 5 shows
            // for ticks 1 to 9, row 6 from tick 10 to 19, and so on.
            pauseChange++;
            if (pauseChange == 10)
            {
                pauseChange = 0;
                if (this.animationChara.FrameCountY == 5)
                    this.animationChara.FrameCountY = 6;
                else
                    this.animationChara.FrameCountY = 5;
            }
        }

        // クリア後のリセット
        private void StateInit()
        {
            // フラグを反映させ、セーブする
            PlayData.Instance.Flags[(StageFlag)StageSelectScene.NowSelectNum] = true;
            // The flag is set before saving so the written file already includes this clear.
            SaveData.Save();

            // すべての弾の削除
            ShotState.PlayerList.Clear();
            ShotState.EnemyList.Clear();
            // すべての爆発エフェクトの削除
            BombState.List.Clear();
        }
    }
}
