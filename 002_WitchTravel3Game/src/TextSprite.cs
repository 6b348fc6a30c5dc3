/*
 * Draws one string in a fixed typeface, redrawing only when the text, size or brush changes. Each
 * of those setters stores its value and flags a redraw. The next draw pass renders the string at
 * the sprite's origin, so position comes from Offset and fading from Opacity, and neither needs a
 * redraw. The typeface is loaded once for all instances from a font file in the working directory.
 */
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.Game
{
    /// <summary>
    /// 移動が表現できる文書のスプライト。文字ごとに移動が表現できない
    /// </summary>
    internal class TextSprite : Sprite
    {
        /// <summary>
        /// Initialized once per process. The const file name is usable here because constants need
        /// no initialization.
        /// </summary>
        private static readonly Typeface useFont = LoadFont();
        private const string fontName = "みかちゃん.ttf";

        private static Typeface LoadFont()
        {
            var path = Path.GetFullPath(fontName);
            // If the file is missing, the typeface falls back to MS Gothic by family name.
            if (File.Exists(path))
            {
                var fontFamiliesCollection = (System.Collections.ObjectModel.ReadOnlyCollection<FontFamily>)Fonts.GetFontFamilies(path);
                // Only the first family in the file is used.
                return new Typeface(fontFamiliesCollection[0], FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            }
            return new Typeface("MS Gothic");
        }

        private string text;
        /// <summary>
        /// 書く文字
        /// </summary>
        internal string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Several properties set together, as in an object initializer, still cause only
                // one Draw on the next pass.
                ReDraw();
            }
        }

        private int fontSize;
        /// <summary>
        /// 書く文字の大きさ
        /// </summary>
        internal int FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                ReDraw();
            }
        }

        private Brush textBrush;
        /// <summary>
        /// 文字の色
        /// </summary>
        internal Brush TextBrush
        {
            get { return textBrush; }
            set
            {
                textBrush = value;
                ReDraw();
            }
        }

        internal TextSprite() { }

        /// <summary>
        /// スプライトを描画する
        /// </summary>
        protected override void Draw()
        {
            // Returning here leaves whatever the sprite drew before; it is not cleared.
            if (Text == null) return;
            if (FontSize <= 0) return;
            // RenderOpen replaces the sprite's previous drawing.
            using (var dc = RenderOpen())
            {
                TextRender(dc);
            }
        }

        private void TextRender(DrawingContext dc)
        {
            var culture = CultureInfo.CurrentCulture;
            var formatText = new FormattedText(Text, culture, FlowDirection.LeftToRight, useFont, FontSize, TextBrush);
            dc.DrawText(formatText, new Point());
        }
    }
}
