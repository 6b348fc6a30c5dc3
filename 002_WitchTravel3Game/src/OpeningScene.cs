/*
 * Plays the opening music, scrolls the text from オープニング.txt up from below the window, fades it out
 * and then shows the title screen. Pressing OK skips to the title at once. The timing matches the
 * message event scene: one unit per tick from y 414 to y 100, then 0.02 opacity per tick.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 魔法少女は、３度目の旅に出る。オープンング
    /// </summary>
    internal sealed class OpeningScene : Scene
    {
        private const string loadText = "オープニング.txt";
        private TextSprite text;

        internal OpeningScene()
        {
            Resource.BGMPlayer.Instance.Play(Resource.BGMList.Opening);
            InitOpeningText();
        }

        /// <summary>
        /// オープニングのテキストの作成
        /// </summary>
        private void InitOpeningText()
        {
            text = new TextSprite();
            Children.Add(text);
            text.Offset = new Vector(10, Program.WindowHeight + 2);
            text.FontSize = 13;
            text.TextBrush = Brushes.Aqua;
            // A missing file leaves Text null so nothing is drawn, but the scroll timing and the
            // scene change still run.
            if (File.Exists(loadText))
            {
                text.Text = File.ReadAllText(loadText);
            }
        }

        protected override void TimerEvent()
        {
            Skip();
            ScrollText();
        }

        private void Skip()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                NextScene();
            }
        }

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
            Display.Instance.Scene = new TitleScene();
        }
    }
}
