/*
 * Renders a sequence of text lines as black text on a white bitmap. A shared monospace 12-point
 * default font is set once, and each new instance takes it unless Font is changed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace ImagePrinter
{
    internal class ImagePrinter
    {
        private static Font defaultFont;
        private Font font;

        static ImagePrinter()
        {
            DefaultFont = new Font(FontFamily.GenericMonospace, 12.0f);
        }

        public ImagePrinter()
        {
            Font = DefaultFont;
        }

        /// <summary>
        /// Makes two passes over lines, so the sequence must yield the same items twice. The first
        /// pass measures the widest and tallest line; the second draws each line at a 5-pixel
        /// margin, stepping down by the tallest height. The bitmap is the widest width plus 10 by
        /// the line count times the tallest height plus 10, so an empty sequence gives a blank 10
        /// by 10 image.
        /// </summary>
        public Image Print(IEnumerable<string> lines)
        {
            float maxheight = 0;
            float maxwidth = 0;
            int count = 0;

            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            Image img;

            foreach (var line in lines)
            {
                SizeF sizef = g.MeasureString(line, this.Font);
                maxheight = Math.Max(maxheight, sizef.Height);
                maxwidth = Math.Max(maxwidth, sizef.Width);
                count++;
            }

            img = (Image)new Bitmap((int)Math.Ceiling(maxwidth) + 10, count * ((int)Math.Ceiling(maxheight)) + 10);
            g = Graphics.FromImage(img);
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, img.Width, img.Height));

            
            float y = 5;
            Brush b = new SolidBrush(Color.Black);

            foreach (var line in lines)
            {
                g.DrawString(line, this.Font, b, 5, y);
                y += maxheight;
            }
            return img;
        }

        public static Font DefaultFont
        {
            get { return defaultFont; }
            set { defaultFont = value; }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
    }
}
