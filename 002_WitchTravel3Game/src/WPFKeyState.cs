/*
 * Turns raw key state into press edges for each game action. A static table built once maps every
 * UseKey member to a tracker for the key assigned to that action in the config. The key is found
 * by reading the config field with the same name. Each tracker remembers whether its key was down
 * at its last poll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace WitchTravel3.Game
{
    /// <summary>
    /// WPFで取得したキーの状態
    /// </summary>
    internal sealed class WPFKeyState
    {
        internal static readonly Dictionary<UseKey, WPFKeyState> UseKeyList = CreateDict();

        private readonly Key Key;
        private bool IsPressed;

        /// <summary>
        /// 使用するキー情報の辞書型の作成
        /// </summary>
        private static Dictionary<UseKey, WPFKeyState> CreateDict()
        {
            var dict = new Dictionary<UseKey, WPFKeyState>();
            var type = typeof(UseKey);
            var names = Enum.GetNames(type);
            foreach (var name in names)
            {
                var config = Config.ConfigData.Instance;
                var key = (UseKey)Enum.Parse(type, name);
                // ConfigData needs a public field named exactly after each UseKey member and
                // holding a Key. Otherwise GetField returns null and building the table fails.
                var keyValue = (Key)config.GetType().GetField(name).GetValue(config);
                var wpfKey = new WPFKeyState(keyValue);
                dict.Add(key, wpfKey);
            }
            return dict;
        }

        internal KeyPressState KeyPressEvent()
        {
            // Returns StartPress only on the first poll that finds the key down, Pressing on later
            // ones, and Not when the key is up. State changes only when polled, so a key that goes
            // unpolled keeps its old state.
            if (Keyboard.IsKeyDown(Key))
            {
                if (IsPressed) return KeyPressState.Pressing;
                else
                {
                    IsPressed = true;
                    return KeyPressState.StartPress;
                }
            }
            else
            {
                IsPressed = false;
                return KeyPressState.Not;
            }
        }

        private WPFKeyState(Key key)
        {
            Key = key;
            IsPressed = false;
        }
    }
}
