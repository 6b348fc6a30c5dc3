/*
 * Shows the program name, version and author, fading them in and then out, and then hands over to
 * the opening scene. The constructor stops any music and builds a hidden text panel. Each timer
 * tick first checks the OK key to skip, then steps the fade. One flag drives two phases: opacity
 * rises by 0.02 per tick up to 1, then falls by 0.02 per tick down to 0. Each phase therefore
 * takes about 50 ticks.
 */
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 魔法少女は、３度目の旅に出る。著作表示画面
    /// </summary>
    internal sealed class CopyrightScene : Scene
    {
        /// <summary>
        /// False while fading in. ShowLogo sets it true once the panel is fully opaque, which
        /// switches it to fading out.
        /// </summary>
        private bool isCopyrightShow;
        private Sprite panel;

        internal CopyrightScene()
        {
            Resource.BGMPlayer.Instance.Stop();
            InitPanel();
        }

        /// <summary>
        /// パネルの作成
        /// </summary>
        private void InitPanel()
        {
            panel = new Sprite();
            Children.Add(panel);
            // The three lines sit at x 100 and y 100, 150 and 240 inside one panel, so changing
            // the panel's opacity fades all of them together.
            panel.Children.Add(new TextSprite()
            {
                Text = Program.Name,
                TextBrush = Brushes.Aqua,
                FontSize= 20,
                Offset = new Vector(100, 100)
            });
            panel.Children.Add(new TextSprite()
            {
                Text = Program.Version,
                TextBrush = Brushes.Aqua,
                FontSize = 20,
                Offset = new Vector(100, 150)
            });
            panel.Children.Add(new TextSprite()
            {
                Text = Program.Author,
                TextBrush = Brushes.Aqua,
                FontSize = 20,
                Offset = new Vector(100, 240)
            });
            // Starts invisible so the first ticks fade the panel in from nothing.
            panel.Opacity = 0;
        }

        protected override void TimerEvent()
        {
            Skip();
            ShowLogo();
        }

        private void ShowLogo()
        {
            if (!isCopyrightShow)
            {
                if (panel.Opacity < 1) panel.Opacity += 0.02;
                else isCopyrightShow = true;
            }
            else
            {
                if (panel.Opacity > 0) panel.Opacity -= 0.02;
                else NextScene();
            }
        }

        private void Skip()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                NextScene();
            }
        }

        private void NextScene()
        {
            Display.Instance.Scene = new OpeningScene();
        }
    }
}
