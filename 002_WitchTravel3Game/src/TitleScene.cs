/*
 * Shows the title image, the version and author, and a two-item menu for a new game or a saved
 * game. Up and down move the highlight with the same held-key delay as the stage select screen. OK
 * runs the delegate stored on the highlighted item. Both items end by resetting the player state
 * and opening stage selection; a new game first resets the play data, while loading goes on only
 * when the save loads. Unlike stage selection, the highlight position is not kept when this scene
 * is rebuilt.
 */
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 魔法少女は、３度目の旅に出る。タイトル画面
    /// </summary>
    internal sealed class TitleScene : Scene
    {
        private int menuSelectKeyDelay;
        private MenuSprite menu;

        private class MenuText : TextSprite
        {
            /// <summary>
            /// Runs when OK is pressed while this item is highlighted.
            /// </summary>
            internal System.Action Act;
        }
        private static class Const
        {
            /// <summary>
            /// Ticks skipped after each move before up or down is read again.
            /// </summary>
            internal const int KeyDelayTime = 2;

            internal const string NewText = "はじめから";
            internal const string LoadText = "つづきから";
        }

        internal TitleScene()
        {
            Resource.BGMPlayer.Instance.Play(Resource.BGMList.Title);
            InitBack();
            InitMenu();
        }
        
        private void InitBack()
        {
            Children.Add(new BitmapSprite()
            {
                Resource = Resource.ImageResource.Title,
                Offset = new Vector(86, 29)
            });
            Children.Add(new TextSprite()
            {
                Text = Program.Version,
                FontSize = 15,
                TextBrush = Brushes.LightBlue,
                Offset = new Vector(20, 360)
            });
            Children.Add(new TextSprite()
            {
                Text = Program.Author,
                FontSize = 15,
                TextBrush = Brushes.LightBlue,
                Offset = new Vector(20, 380)
            });
        }

        private void InitMenu()
        {
            // The menu offset puts the first item at (183, 200), and the second, offset by 100
            // inside the menu, at (183, 300).
            menu = new MenuSprite() { Offset = new Vector(183, 200) };
            Children.Add(menu);
            menu.Children.Add(new MenuText()
            {
                Text = Const.NewText,
                Act = SelectNewGame,
                FontSize = 18,
                TextBrush = Brushes.Aqua
            });
            menu.Children.Add(new MenuText()
            {
                Text = Const.LoadText,
                Act = SelectLoadGame,
                FontSize = 18,
                TextBrush = Brushes.Aqua,
                Offset = new Vector(0, 100)
            });
            // Applies the initial highlight before the first tick.
            ChangeMenuColor();
        }

        private void ChangeMenuColor()
        {
            menu.SelectChange<TextSprite>(
                sprite => sprite.TextBrush = Brushes.LightCoral,
                sprite => sprite.TextBrush = Brushes.Aqua);
        }

        protected override void TimerEvent()
        {
            MenuSelectUpDown();
            OkayKeyPress();
        }

        private void MenuSelectUpDown()
        {
            if (menuSelectKeyDelay == 0)
            {
                // Up wins when both keys are held, because Down is polled only when Up is not in
                // the Pressing state.
                if (WPFKeyState.UseKeyList[UseKey.UpKey].KeyPressEvent() == KeyPressState.Pressing)
                {
                    MenuSelectChange(-1);
                }
                else if (WPFKeyState.UseKeyList[UseKey.DownKey].KeyPressEvent() == KeyPressState.Pressing)
                {
                    MenuSelectChange(1);
                }
            }
            else menuSelectKeyDelay--;
        }

        private void MenuSelectChange(int nextMenuNum)
        {
            menuSelectKeyDelay = Const.KeyDelayTime;
            menu.SelectNum += nextMenuNum;
            ChangeMenuColor();
        }

        private void OkayKeyPress()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // Key state is shared across scenes, so the OK press that leaves this screen reads
                // as Pressing, not StartPress, in the next scene and does not also pick a stage
                // there.
                menu.GetSelectSprite<MenuText>().Act();
            }
        }

        private void SelectNewGame()
        {
            PlayData.Instance.Reset();
            NextScene();
        }

        private void SelectLoadGame()
        {
            // If loading fails nothing changes and the title stays.
            if (SaveData.Load())
            {
                NextScene();
            }
        }

        private void NextScene()
        {
            // Player state is fully reset on both paths before stage selection.
            PlayerState.Instance.Reset(PlayerState.ResetFlag.All);
            Display.Instance.Scene = new StageSelectScene();
        }
    }
}
