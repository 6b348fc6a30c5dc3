/*
 * Plays the event music, scrolls a text loaded from msg0.dat up from below the screen and fades it
 * out. It then starts the stage last chosen on the stage select screen, and the OK key can skip
 * straight to that step on any tick. The text starts at y 414 (the window height plus 2) and moves
 * up one unit per tick until y reaches 100, about 314 ticks. After that its opacity drops by 0.02
 * per tick.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 最後のステージに入る前に見れるイベント。
    /// </summary>
    internal sealed class MessageEventScene : Scene
    {
        private const string loadText = "msg0.dat";
        private TextSprite text;

        internal MessageEventScene()
        {
            Resource.BGMPlayer.Instance.Play(Resource.BGMList.MessageEvent);
            InitText();
        }

        /// <summary>
        /// イベントのテキストの作成
        /// </summary>
        private void InitText()
        {
            text = new TextSprite();
            Children.Add(text);
            text.Offset = new Vector(10, Program.WindowHeight + 2);
            text.FontSize = 13;
            text.TextBrush = Brushes.Aqua;
            // With no file the text stays null and TextSprite draws nothing, but the scene still
            // scrolls and moves on as usual.
            if (File.Exists(loadText))
            {
                text.Text = File.ReadAllText(loadText);
            }
        }

        /// <summary>
        /// ループ内で行われる処理
        /// </summary>
        protected override void TimerEvent()
        {
            Skip();
            ScrollText();
        }

        /// <summary>
        /// キーが押されたらスキップする
        /// </summary>
        private void Skip()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                NextScene();
            }
        }

        /// <summary>
        /// 文字をスクロールしたり、徐々に薄くしたりする
        /// </summary>
        private void ScrollText()
        {
            if (text.Y > 100)
            {
                text.Y -= 1;
            }
            else
            {
                if (text.Opacity > 0) text.Opacity -= 0.02;
                else NextScene();
            }
        }

        private void NextScene()
        {
            // The map index is the cursor position kept statically by StageSelectScene, and area 0
            // is loaded. If loading fails the scene does not change, so once the text has faded
            // this is retried on every tick.
            if (Resource.MapData.Instance.Load(StageSelectScene.NowSelectNum, 0))
            {
                var player = PlayerState.Instance;
                // The player starts at the first start point of area 0, and that point also
                // becomes the continue point.
                player.Point = (Vector)Resource.MapData.Instance.Other.StartPoint[0];
                player.ContinueArea = 0;
                player.ContinuePoint = (Point)player.Point;
                Display.Instance.Scene = new StageScene(true);
            }
        }
    }
}
