// Stands in for the SourceGrid library (its DevAge.Drawing part; not served): the visual elements a cell view draws.
using System.Drawing;
using System.Windows.Forms;

namespace DevAge.Drawing.VisualElements
{
    /// <summary>
    /// Something drawn in a cell at the place its AnchorArea gives (aligned as the cell's text
    /// without one), kept inside the cell.
    /// </summary>
    public abstract class VisualElementBase
    {
        public AnchorArea AnchorArea { get; set; }

        internal abstract SizeF Measure(GraphicsCache graphics, RectangleF area);

        /// <summary>Draws the element in its own rectangle.</summary>
        protected virtual void OnDraw(GraphicsCache graphics, RectangleF area)
        {
        }

        internal void Draw(GraphicsCache graphics, RectangleF area, ContentAlignment textAlignment)
        {
            SizeF size = Measure(graphics, area);
            RectangleF rect = AnchorArea != null ? AnchorArea.GetArea(area, size, textAlignment) : AnchorArea.Align(area, size, textAlignment);
            rect.Intersect(area);
            if (rect.Width > 0 && rect.Height > 0)
                OnDraw(graphics, rect);
        }
    }

    public class Image : VisualElementBase
    {
        private readonly System.Drawing.Image value;

        public Image(System.Drawing.Image value)
        {
            this.value = value;
        }

        internal override SizeF Measure(GraphicsCache graphics, RectangleF area)
        {
            return value == null ? SizeF.Empty : (SizeF)value.Size;
        }

        protected override void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            graphics.Graphics.DrawImage(value, area);
        }
    }

    /// <summary>A text, drawn with its font, colour and TextFormatFlags.</summary>
    public class TextRenderer : VisualElementBase
    {
        public TextRenderer(string value)
        {
            Value = value;
            Font = Control.DefaultFont;
            ForeColor = Color.Black;
            TextFormatFlags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
        }

        public string Value { get; set; }

        public Font Font { get; set; }

        public Color ForeColor { get; set; }

        public TextFormatFlags TextFormatFlags { get; set; }

        internal override SizeF Measure(GraphicsCache graphics, RectangleF area)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(graphics.Graphics, Value ?? string.Empty, Font, Size.Ceiling(area.Size), TextFormatFlags);
        }

        protected override void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            System.Windows.Forms.TextRenderer.DrawText(graphics.Graphics, Value, Font, Rectangle.Round(area), ForeColor, TextFormatFlags);
        }
    }

    /// <summary>An element that covers the whole cell; a subclass paints it in OnDraw.</summary>
    public class BackgroundSolid : VisualElementBase
    {
        internal override SizeF Measure(GraphicsCache graphics, RectangleF area)
        {
            return area.Size;
        }
    }
}
