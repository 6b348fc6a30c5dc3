/*
 * Lists every stage from the StageFlag enum as a menu and lets the player move a highlight with up
 * and down. OK starts the chosen stage, or the message event for the last stage, and cancel
 * returns to the title. Locked stages show ??? and cannot be entered. Unlocked ones show ○ or ×
 * according to their flag in PlayData, followed by the stage name from the enum field's
 * StageNameAttribute. The cursor is stored in the static NowSelectNum, which outlives this scene,
 * restores the highlight on return and is read by MessageEventScene. Menu position, enum order and
 * map index all use this same number.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Linq;

namespace WitchTravel3.Game
{
    internal sealed class StageSelectScene : Scene
    {
        private class MenuText : TextSprite
        {
            /// <summary>
            /// True when the stage was enterable at the time the menu was built.
            /// </summary>
            internal bool CanEnter;
            internal StageFlag Flag;
        }
        private static class Const
        {
            /// <summary>
            /// Ticks to wait after a move before up or down is read again.
            /// </summary>
            internal const int KeyDelayTime = 2;
        }

        private int menuSelectKeyDelay;
        private MenuSprite menu;

        /// <summary>
        /// Static so the last choice survives leaving and re-entering the scene.
        /// </summary>
        internal static int NowSelectNum { get; private set; } = 0;

        internal StageSelectScene()
        {
            Resource.BGMPlayer.Instance.Play(Resource.BGMList.StageSelect);
            InitMenu();
        }
        
        private void InitMenu()
        {
            menu = new MenuSprite();
            Children.Add(menu);
            InitMenuInText();
        }

        private void InitMenuInText()
        {
            // Enum.GetNames orders names by value, so item i sits at y i*22+24 (item 0 at 24, item
            // 3 at 90). Its index is also the map number passed to MapData.Load.
            var flagNames = Enum.GetNames(typeof(StageFlag));
            var flagType = typeof(StageFlag);
            var attrType = typeof(StageNameAttribute);
            for(int i=0; i<flagNames.Length; i++)
            {
                var flag = (StageFlag)Enum.Parse(flagType, flagNames[i]);
                var attr = Attribute.GetCustomAttribute(flagType.GetField(flagNames[i]), attrType) as StageNameAttribute;
                var menuText = new MenuText()
                {
                    Text = "???",
                    TextBrush = Brushes.Aqua,
                    FontSize = 15,
                    Offset = new Vector(60, i * 22 + 24)
                };
                if (PlayData.Instance.CanEnter(flag))
                {
                    if (PlayData.Instance.Flags[flag]) menuText.Text = "○ ";
                    else menuText.Text = "× ";
                    // Every enterable flag needs a StageNameAttribute; without one attr is null
                    // and this line throws.
                    menuText.Text += attr.Name;
                    menuText.CanEnter = true;
                }
                menuText.Flag = flag;
                menu.Children.Add(menuText);
            }
            ChangeMenuColor();
        }

        private void ChangeMenuColor()
        {
            // Copies the saved cursor into the menu before recoloring, so a new scene starts
            // highlighted where the last one left off.
            menu.SelectNum = NowSelectNum;
            menu.SelectChange<TextSprite>(
                text => text.TextBrush = Brushes.LightCoral,
                text => text.TextBrush = Brushes.Aqua);
        }

        protected override void TimerEvent()
        {
            MenuSelectUpDown();
            OkayKeyPress();
            CancelKeyPress();
        }

        private void MenuSelectUpDown()
        {
            if (menuSelectKeyDelay == 0)
            {
                // Only Pressing counts, not StartPress, so a move needs the key held into a second
                // tick. After a move the delay skips two ticks, which gives one step every third
                // tick while the key is held.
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
            // Stored from menu.SelectNum after the change rather than computed here.
            NowSelectNum = menu.SelectNum;
            ChangeMenuColor();
        }

        private void OkayKeyPress()
        {
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // Relies on the menu child index equaling NowSelectNum, which holds because items
                // were added in enum order.
                var flag = (menu.Children[NowSelectNum] as MenuText).Flag;
                if(PlayData.Instance.CanEnter(flag))
                {
                    if (flag != StageFlag.Last3)
                    {
                        // Loads area 0 of the chosen map; if loading fails the scene stays.
                        if (Resource.MapData.Instance.Load(NowSelectNum, 0))
                        {
                            var player = PlayerState.Instance;
                            player.Point = (Vector)Resource.MapData.Instance.Other.StartPoint[0];
                            player.ContinueArea = 0;
                            player.ContinuePoint = (Point)player.Point;
                            Display.Instance.Scene = new StageScene(true);
                        }
                    }
                    else
                    {
                        // The last stage plays the event first, and MessageEventScene loads the
                        // map itself using NowSelectNum.
                        Display.Instance.Scene = new MessageEventScene();
                    }
                }
            }
        }

        private void CancelKeyPress()
        {
            if (WPFKeyState.UseKeyList[UseKey.CancelKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                Display.Instance.Scene = new TitleScene();
            }
        }
    }

}
