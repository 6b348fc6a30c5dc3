/*
 * Draws one frame from an image whose frames are stacked vertically. It clips to the resource's
 * ShowSize and shifts the image up so that row FrameCountY fills the clip. Setting Resource or
 * FrameCountY calls ReDraw, so each change is redrawn.
 */
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 画像のスプライト。縦に並んだコマのうちFrameCountY行目を描く
    /// </summary>
    internal class BitmapSprite : Sprite
    {
        private Resource.ImageResource resource;
        internal Resource.ImageResource Resource
        {
            get { return resource; }
            set
            {
                resource = value;
                ReDraw();
            }
        }

        private int frameCountY;
        /// <summary>
        /// 画像の何行目のコマか
        /// </summary>
        internal int FrameCountY
        {
            get { return frameCountY; }
            set
            {
                frameCountY = value;
                ReDraw();
            }
        }

        internal BitmapSprite() { }

        protected override void Draw()
        {
            if (Resource == null) return;
            var size = Resource.ShowSize;
            using (var dc = RenderOpen())
            {
                // 表示サイズの枠で切り抜き、その行が枠に来るように画像をずらす
                dc.PushClip(new RectangleGeometry(new Rect(size)));
                // For example, a ShowSize height of 32 with FrameCountY 1 puts the image top at y
                // -32, so image rows 32 to 63 land inside the clip.
                dc.DrawImage(Resource.Image, new Rect(0, -size.Height * FrameCountY, Resource.Image.PixelWidth, Resource.Image.PixelHeight));
                dc.Pop();
            }
        }
    }
}
