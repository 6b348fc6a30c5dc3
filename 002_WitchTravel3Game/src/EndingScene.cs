/*
 * Plays the ending music and shows text read from a data file. The text scrolls up and then fades
 * out, and after that the scene reloads the selected stage's map at area 0 and returns to stage
 * select. A fresh Okay press jumps straight to that last step.
 */
using System.Windows;
using System.Windows.Media;
using System.IO;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
    // エンディングのシーン
    sealed class EndingScene : Scene
    {
        /// <summary>
        /// A relative path, so it is resolved against the current working directory.
        /// </summary>
        private const string loadText = @"msg1.dat";
        private TextSprite text;

        internal EndingScene() : base()
        {
            BGMPlayer.Instance.Play(BGMList.Ending);
            // 文章の初期化
            InitText();
        }

        // 文章の初期化
        private void InitText()
        {
            // 文章の生成と表示
            this.text = new TextSprite();
            this.Children.Add(this.text);
            this.text.Offset = new Vector(10.0, 414.0);
            this.text.FontSize = 13;
            this.text.TextBrush = Brushes.Aqua;
            // 読み込み開始
            if (File.Exists(loadText))
            {
                // If the file is absent the text stays unset, but the scroll and fade still run,
                // so the scene ends after the same delay.
                this.text.Text = File.ReadAllText(loadText);
            }
        }

        /// <summary>
        /// Each tick checks for a skip before scrolling. The text rises 1 per tick until its Y
        /// reaches 100, then loses 0.02 opacity per tick, so from an opacity of 1 the fade lasts 50
        /// ticks before NextScene runs.
        /// </summary>
        protected override void TimerEvent()
        {
            // Okayキーを押したらスキップ
            Skip();
            // 文章をスクロールさせ、止まったらフェードアウト
            ScrollText();
        }

        // スキップのための処理
        private void Skip()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // エンディング終了後に行われる処理をすぐ行う
                NextScene();
            }
        }

        // 文章をスクロールさせ、止まったらフェードアウト
        private void ScrollText()
        {
            // 文章を上へスクロール
            if (text.Y > 100)
                text.Y -= 1;
            else
            {
                // フェードアウト
                if (text.Opacity > 0)
                    text.Opacity -= 0.02;
                else
                    // 次のシーンに移る
                    NextScene();
            }
        }

        // エンディング終了後に行われる処理
        private void NextScene()
        {
            // Nothing changes unless MapData.Load succeeds. If it returns false the scene stays,
            // and because the faded text calls NextScene every tick, the load is retried each
            // tick.
            if (MapData.Instance.Load(StageSelectScene.NowSelectNum, 0))
            {

                // Area 0 becomes the continue area and the first start point becomes the continue
                // point, so the next visit begins at the stage start.
                PlayerState player = PlayerState.Instance;
                // プレイヤー位置のセット
                player.Point = (Vector)MapData.Instance.Other.StartPoint[0];
                // 出現区画の初期化
                player.ContinueArea = 0;
                // コンティニュー位置のセット
                player.ContinuePoint = (Point)player.Point;
                // ステージセレクトに戻る
                Display.Instance.Scene = new StageSelectScene();
            }
        }
    }
}
