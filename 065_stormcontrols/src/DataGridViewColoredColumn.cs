/*
 * Paints a read-only text column with a color swatch before each cell's text, the color coming
 * from the same row's cell in the column named by ColorColumnName. The base text-box cell draws
 * background and borders with an empty value, then the swatch, the formatted text and a light gray
 * swatch outline are drawn on top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace storm.controls
{
	/// <summary>
	/// Displays a cell with a white background color and a colored square left to the cell text.
	/// </summary>
	public class DataGridViewColoredColumn : DataGridViewColumn
	{
        private string colorColumnName = "";

        public string ColorColumnName 
        {
            get { return colorColumnName; }
            set { colorColumnName = value; }
        }

		public DataGridViewColoredColumn() 
		{
            // Every cell is a DataGridViewColoredCell, whose Paint casts OwningColumn back to this
            // type.
            CellTemplate = new DataGridViewColoredCell();
            this.ReadOnly = true;
		}
		
	}

	public class DataGridViewColoredCell : DataGridViewTextBoxCell
	{
        private Color color = Color.White;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public DataGridViewColoredCell() { }
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {

            // An empty formatted value keeps the base from drawing text, which is drawn below
            // after the swatch.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);

            // 15 pixels wide, inset 4; a 22-pixel-high cell gives a 15 by 14 swatch.
            RectangleF rect = new RectangleF(cellBounds.X + 4, cellBounds.Y + 4, 15, cellBounds.Height - 8);

            DataGridViewColoredColumn column = (DataGridViewColoredColumn)OwningColumn;

          
            // Reset on every paint so a row without a usable color value shows white, not the
            // color from an earlier paint.
            Color = Color.White;
            try
            {
                // A column name the row lacks makes the lookup throw; the empty catch absorbs it
                // and the swatch stays white.
                DataGridViewCell colorCell = DataGridView.Rows[rowIndex].Cells[column.ColorColumnName];
                if (colorCell != null)
                {
                    // An int is a packed ARGB value: -65536 is opaque red, while 0 has alpha 0 and
                    // shows nothing.
                    if (colorCell.Value != null && colorCell.Value is int)
                    {
                        Color = Color.FromArgb((int)colorCell.Value);
                    }
                    if (colorCell.Value != null && colorCell.Value is Color)
                    {
                        Color = (Color)colorCell.Value;
                    }
                }

            }
            catch (Exception)
            {
                
                
            }
            
            // Color rectangle
            using (SolidBrush brush = new SolidBrush(Color))
            {
                graphics.FillRectangle(brush, rect);
            }

            // Text
            Font font = column.InheritedStyle.Font;
            string text = formattedValue.ToString();
            SizeF size = graphics.MeasureString(text, font);
            // Text starts 23 pixels in, past the swatch, centered vertically: a 22-pixel cell with
            // 13-pixel text gives 4.5.
            PointF offset = new PointF(Convert.ToSingle(23), (cellBounds.Height - size.Height) / 2);

            // you need to have two diferent Letter Colors in styles. 
            Color letterColor = column.InheritedStyle.ForeColor;
            // Colors come from the column's inherited style, not the cellStyle passed in.
            if ((cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected) 
                letterColor = column.InheritedStyle.SelectionForeColor;

            using (SolidBrush brush = new SolidBrush(letterColor)) 
            {
                graphics.DrawString(text, font, brush, cellBounds.X + offset.X, cellBounds.Y + offset.Y);
            }

            // Drawn last so the outline sits over the swatch fill.
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            Pen pen = new Pen(Color.LightGray);
            graphics.DrawPath(pen, path);
            pen.Dispose();
            path.Dispose();
        }
	}
}
