/*
 * Tracks one selected child sprite by index, and applies one action to that child and another
 * action to all the others, casting each child to the caller's type T.
 */
using System;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 子のスプライトから一つを選ぶメニュー
    /// </summary>
    internal sealed class MenuSprite : Sprite
    {
        private int selectNum;
        /// <summary>
        /// 選ばれている子の番号。子の範囲に収める
        /// </summary>
        internal int SelectNum
        {
            get { return selectNum; }
            // The value is clamped to 0..Children.Count-1. With 3 children, 5 becomes 2 and -1
            // becomes 0; with no children, any value becomes 0.
            set { selectNum = Math.Max(0, Math.Min(Children.Count - 1, value)); }
        }

        internal MenuSprite() { }

        /// <summary>
        /// 選ばれている子にselected、ほかの子にothersを行う
        /// </summary>
        internal void SelectChange<T>(Action<T> selected, Action<T> others) where T : Sprite
        {
            for (int i = 0; i < Children.Count; i++)
            {
                if (i == SelectNum) selected((T)Children[i]);
                else others((T)Children[i]);
            }
        }

        internal T GetSelectSprite<T>() where T : Sprite => (T)Children[SelectNum];
    }
}
