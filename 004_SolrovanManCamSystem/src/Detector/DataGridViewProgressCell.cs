using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.Detector
{
    /// <summary>
    /// A grid cell that draws its value (0..100) as a level bar.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        public DataGridViewProgressCell()
        {
            ValueType = typeof(int);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return null;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts);

            int level = 0;
            if (value is int)
                level = Math.Max(0, Math.Min(100, (int)value));

            var bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (cellBounds.Width - 5) * level / 100, cellBounds.Height - 5);
            if (bar.Width > 0 && bar.Height > 0)
                graphics.FillRectangle(Brushes.LimeGreen, bar);
        }
    }
}
