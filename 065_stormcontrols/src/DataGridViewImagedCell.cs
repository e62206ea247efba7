using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Cell of a DataGridViewImagedColumn: the text is moved right to make room for the image.
    /// </summary>
    public class DataGridViewImagedCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            var column = OwningColumn as DataGridViewImagedColumn;
            Image image = column != null && rowIndex >= 0 ? column.FindImage(DataGridView.Rows[rowIndex]) : null;
            if (image != null)
                cellStyle.Padding = new Padding(cellBounds.Height, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (image != null)
            {
                int size = cellBounds.Height - 4;
                graphics.DrawImage(image, new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, size, size));
            }
        }
    }
}
