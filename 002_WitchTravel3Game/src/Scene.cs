/*
 * Base for each screen of the game: a root sprite that the display shows and ticks. The
 * constructor applies the display scale and anti-alias settings and paints a black background.
 * Each tick then checks the screenshot key, redraws flagged sprites in the tree, and finally runs
 * the subclass's TimerEvent. Because drawing comes before TimerEvent, changes a scene makes during
 * a tick appear on the next tick.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WitchTravel3.Game
{
    /// <summary>
    /// スプライトの塊単位。画面の移動に沿って変更する。
    /// </summary>
    internal abstract class Scene : Sprite
    {
        private const string screenShotName = "ss.png";

        /// <summary>
        /// 各sceneごとのメインのループ
        /// </summary>
        protected abstract void TimerEvent();

        /// <summary>
        /// データの初期設定
        /// </summary>
        internal Scene()
        {
            ConfigSet();
            BackRender();
        }

        /// <summary>
        /// 設定からデータをセットする
        /// </summary>
        private void ConfigSet()
        {
            var config = Config.ConfigData.Instance;
            var sizePercent = config.DisplaySizePercent;
            // With anti-aliasing off, bitmaps and edges are drawn with hard pixels, which keeps
            // scaled pixel art sharp.
            if (!config.UseAntiAlias)
            {
                VisualBitmapScalingMode = BitmapScalingMode.NearestNeighbor;
                VisualEdgeMode = EdgeMode.Aliased;
            }
            VisualCacheMode = new BitmapCache(1.0);
            // Content is laid out in the logical 450 by 412 space and scaled here to the window
            // size.
            VisualTransform = new ScaleTransform(sizePercent, sizePercent);
        }

        /// <summary>
        /// 背景の描画
        /// </summary>
        private void BackRender()
        {
            //白の背景にしている場合がある。意味ないので背景を描画しておく
            using (var dc = RenderOpen())
            {
                // Scene never sets its own redraw flag, so StartDraw leaves this background in
                // place.
                dc.DrawRectangle(Brushes.Black, null, new Rect(0, 0, Program.WindowWidth, Program.WindowHeight));
            }
        }

        internal void MainLoop()
        {
            CheckScreenShot();
            StartDraw();
            TimerEvent();
        }

        /// <summary>
        /// スクリーンショットがされていないか調べる
        /// </summary>
        private void CheckScreenShot()
        {
            if (WPFKeyState.UseKeyList[UseKey.ScreenShotKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                SaveScreenShot();
            }
        }

        private void SaveScreenShot()
        {
            // FileMode.Create overwrites ss.png in the working directory on each shot.
            using (var output = new FileStream(screenShotName, FileMode.Create))
            {
                // The scene renders with its own scale transform, so the bitmap takes the window's
                // scaled size to hold the whole scene.
                var size = Display.Instance.ClientSize;
                var bmp = new RenderTargetBitmap(size.Width, size.Height, 96, 96, PixelFormats.Default);
                var pe = new PngBitmapEncoder();
                bmp.Render(this);
                pe.Frames.Add(BitmapFrame.Create(bmp));
                pe.Save(output);
            }
        }

        internal static Scene CreateStartScene() => new CopyrightScene();
    }
}
