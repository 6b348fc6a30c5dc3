/*
 * Shows a miss message and waits for a fresh Okay press. On that press it reloads the stage map at
 * the continue area, resets the player with the Miss flag, moves them to the continue point, and
 * clears all shots and explosions. It then resumes play in a new StageScene rather than returning
 * to stage select.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    // ミスした時のシーン
    sealed class MissScene : Scene
    {
        internal MissScene()
            : base()
        {
            this.Children.Add(new TextSprite()
            {
                TextBrush = Brushes.Lime,
                FontSize = 20,
                Text = "ミス",
                X = 200,
                Y = 100
            });
        }

        protected override void TimerEvent()
        {
            // Okayキーを押したらステージを再開
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // The restore must finish before StageScene is built, so the new scene sees the
                // reloaded map and empty lists.
                StateInit();
                Display.Instance.Scene = new StageScene(true);
            }
        }

        // 状態のリセット
        private void StateInit()
        {
            // The position is assigned after Reset, so the player always resumes at ContinuePoint
            // whatever Reset sets.
            PlayerState player = PlayerState.Instance;
            // マップの読み込み
            Resource.MapData.Instance.Load(StageSelectScene.NowSelectNum, player.ContinueArea);
            // プレイヤー・ゲームの残機・スコアのリセット
            player.Reset(PlayerState.ResetFlag.Miss);
            // プレイヤー位置のセット
            player.Point = (Vector)player.ContinuePoint;
            // すべての弾の削除
            ShotState.PlayerList.Clear();
            ShotState.EnemyList.Clear();
            // すべての爆発エフェクトの削除
            BombState.List.Clear();
        }
    }
}
