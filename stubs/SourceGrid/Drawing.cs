// Stands in for the SourceGrid library (its DevAge.Drawing part; not served): alignment, borders and anchors.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024
    }

    /// <summary>The graphics a visual element draws on.</summary>
    public class GraphicsCache
    {
        internal GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }
    }

    public class BorderLine
    {
        internal readonly Color Color;
        internal readonly float Width;
        internal readonly DashStyle DashStyle;
        internal readonly int Padding;

        public BorderLine(Color color, float width) : this(color, width, DashStyle.Solid, 0)
        {
        }

        /// <param name="padding">How far inside the cell's edge the line is drawn.</param>
        public BorderLine(Color color, float width, DashStyle dashStyle, int padding)
        {
            Color = color;
            Width = width;
            DashStyle = dashStyle;
            Padding = padding;
        }
    }

    /// <summary>The same line on the four sides of a cell, unless the top has a line of its own.</summary>
    public class RectangleBorder
    {
        private readonly BorderLine line;

        public RectangleBorder(BorderLine line)
        {
            this.line = line;
        }

        /// <summary>The line on the top side; null: the same line as on the others.</summary>
        public BorderLine Top { get; set; }

        internal void Draw(Graphics graphics, Rectangle rect)
        {
            using (Pen pen = new Pen(line.Color, line.Width) { DashStyle = line.DashStyle })
                graphics.DrawRectangle(pen, rect.X + line.Padding, rect.Y + line.Padding, rect.Width - 1 - 2 * line.Padding, rect.Height - 1 - 2 * line.Padding);
            if (Top != null)
                using (Pen pen = new Pen(Top.Color, Top.Width) { DashStyle = Top.DashStyle })
                    graphics.DrawLine(pen, rect.Left, rect.Top + Top.Padding, rect.Right - 1, rect.Top + Top.Padding);
        }
    }

    /// <summary>
    /// Where a visual element stands in its cell: either aligned (or stretched) as a whole, or by
    /// distances from the left, top, right and bottom edges (NaN: not anchored on that side), a side
    /// with neither edge anchored being centred if asked, else aligned as the cell's text.
    /// </summary>
    public class AnchorArea
    {
        private readonly float left, top, right, bottom;
        private readonly bool centerHorizontal, centerVertical;
        private readonly ContentAlignment? alignment;
        private readonly bool stretch;

        public AnchorArea(ContentAlignment alignment, bool stretch)
        {
            left = top = right = bottom = float.NaN;
            this.alignment = alignment;
            this.stretch = stretch;
        }

        public AnchorArea(float left, float top, float right, float bottom, bool centerHorizontal, bool centerVertical)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.centerHorizontal = centerHorizontal;
            this.centerVertical = centerVertical;
        }

        internal RectangleF GetArea(RectangleF area, SizeF size, ContentAlignment textAlignment)
        {
            if (alignment != null)
                return stretch ? area : Align(area, size, alignment.Value);
            RectangleF aligned = Align(area, size, textAlignment);
            float x, width, y, height;
            Place(area.Left, area.Right, left, right, size.Width, centerHorizontal, aligned.X, out x, out width);
            Place(area.Top, area.Bottom, top, bottom, size.Height, centerVertical, aligned.Y, out y, out height);
            return new RectangleF(x, y, width, height);
        }

        internal static RectangleF Align(RectangleF area, SizeF size, ContentAlignment alignment)
        {
            int a = (int)alignment;
            float x = (a & 0x111) != 0 ? area.Left : (a & 0x222) != 0 ? area.Left + (area.Width - size.Width) / 2 : area.Right - size.Width;
            float y = a < 16 ? area.Top : a < 256 ? area.Top + (area.Height - size.Height) / 2 : area.Bottom - size.Height;
            return new RectangleF(x, y, size.Width, size.Height);
        }

        private static void Place(float start, float end, float near, float far, float size, bool center, float aligned, out float position, out float length)
        {
            length = size;
            if (!float.IsNaN(near) && !float.IsNaN(far))
            {
                position = start + near;
                length = end - far - position;
            }
            else if (!float.IsNaN(near))
                position = start + near;
            else if (!float.IsNaN(far))
                position = end - far - size;
            else if (center)
                position = (start + end - size) / 2;
            else
                position = aligned;
        }
    }
}
