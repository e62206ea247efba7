// Stands in for the SourceGrid library (not served): the views that draw a cell.
using System.Collections.Generic;
using System.Drawing;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace SourceGrid.Cells.Views
{
    /// <summary>
    /// Draws a cell: its back colour, its image, its value as text (ElementText) and its border.
    /// </summary>
    public class Cell
    {
        public Cell()
        {
            BackColor = Color.White;
            ForeColor = Color.Black;
            TextAlignment = ContentAlignment.MiddleLeft;
            Border = new RectangleBorder(new BorderLine(Color.LightGray, 1));
            ElementText = new DevAge.Drawing.VisualElements.TextRenderer(null);
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        /// <summary>The grid's font when null.</summary>
        public Font Font { get; set; }

        public ContentAlignment TextAlignment { get; set; }

        public RectangleBorder Border { get; set; }

        /// <summary>Draws the cell's value; where it stands is set by its AnchorArea.</summary>
        public DevAge.Drawing.VisualElements.TextRenderer ElementText { get; }

        internal void Draw(ICell cell, GraphicsCache graphics, Rectangle rect, Font gridFont)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                graphics.Graphics.FillRectangle(brush, rect);
            if (cell.Image != null)
                new DevAge.Drawing.VisualElements.Image(cell.Image).Draw(graphics, rect, TextAlignment);
            DrawElements(graphics, rect);
            ElementText.Value = cell.Value == null ? string.Empty : cell.Value.ToString();
            ElementText.Font = Font ?? gridFont;
            ElementText.ForeColor = ForeColor;
            ElementText.Draw(graphics, rect, TextAlignment);
            if (Border != null)
                Border.Draw(graphics.Graphics, rect);
        }

        internal virtual void DrawElements(GraphicsCache graphics, Rectangle rect)
        {
        }
    }

    /// <summary>
    /// A cell view that also draws other visual elements (images, texts, backgrounds) under the text.
    /// </summary>
    public class MultiImages : Cell
    {
        public List<VisualElementBase> SubImages { get; } = new List<VisualElementBase>();

        internal override void DrawElements(GraphicsCache graphics, Rectangle rect)
        {
            foreach (VisualElementBase element in SubImages)
                element.Draw(graphics, rect, TextAlignment);
        }
    }
}
