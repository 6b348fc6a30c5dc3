/*
 * Visual tree node whose content is redrawn only when flagged. Property setters call ReDraw. The
 * next StartDraw then calls Draw once for this sprite, clears the flag, and recurses into each
 * child in order.
 */
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 再描画間隔を調整できるスプライト。
    /// </summary>
    internal class Sprite:DrawingVisual
    {
        private bool isReDraw;

        internal Sprite() { }

        /// <summary>
        /// X and Y each rebuild Offset and keep the other coordinate.
        /// </summary>
        internal double X
        {
            get { return Offset.X; }
            set { Offset = new Vector(value, Offset.Y); }
        }

        internal double Y
        {
            get { return Offset.Y; }
            set { Offset = new Vector(Offset.X, value); }
        }

        protected void ReDraw() => isReDraw = true;

        protected void StartDraw()
        {
            ThisDraw();
            ChildrenDraw();
        }

        /// <summary>
        /// スプライトを描画する
        /// </summary>
        protected virtual void Draw() { }

        /// <summary>
        /// リフレッシュされたら描画
        /// </summary>
        private void ThisDraw()
        {
            if (isReDraw)
            {
                isReDraw = false;
                Draw();
            }
        }

        /// <summary>
        /// 子のスプライトを描画する
        /// </summary>
        private void ChildrenDraw()
        {
            // Each child is cast with as, so every child must be a Sprite; any other visual yields
            // null here and the call fails.
            for (int i = 0; i < Children.Count; i++) (Children[i] as Sprite).StartDraw();
        }
    }
}
