/*
 * A DataGridView column whose cells show each bound row's LRWaveIndicator. The cell fetches the
 * row's SettingItem from the grid's BindingSource by position, sizes that item's indicator to the
 * cell and copies a rendered bitmap of it onto the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrovan.Plugins
{
    public class LRWaveIndicatorDataGridViewColumn : DataGridViewColumn
    {
        public LRWaveIndicatorDataGridViewColumn()
            : base(new LRWaveIndicatorDataGridViewCell())
        {
        }
    }

    public class LRWaveIndicatorDataGridViewCell : DataGridViewCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            Pen p = new Pen(DataGridView.BackgroundColor);

            // formattedValue comes from GetFormattedValue, which returns null past the last data
            // row; such a cell is only filled with its back colour.
            if (formattedValue != null)
            {
                LRWaveIndicator ind = ((SettingItem)formattedValue).IndControl;
                ind.Height = cellBounds.Height;
                ind.Width = cellBounds.Width;

                // Any failure while rendering is swallowed, including the ArgumentException that
                // the Bitmap constructor raises for a zero-width or zero-height cell.
                try
                {
                    Bitmap b = new Bitmap(cellBounds.Width, cellBounds.Height);
                    ind.DrawToBitmap(b, new Rectangle(0, 0, ind.Width, ind.Height));
                
                    graphics.DrawImage(b, cellBounds.Location);
                    b.Dispose();
                }
                catch
                {}
            }
            else
            {
                SolidBrush brush = new SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(brush, cellBounds.X, cellBounds.Y, cellBounds.Width - 1, cellBounds.Height - 1);
                brush.Dispose();
            }
            // The border uses the grid's background colour and sits one pixel up and left of the
            // cell.
            graphics.DrawRectangle(p, cellBounds.X - 1, cellBounds.Y - 1, cellBounds.Width, cellBounds.Height);

            p.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override Type ValueType
        {
            get
            {
                return typeof(SettingItem);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return new SettingItem();
            }
        }

        public override Type FormattedValueType
        {
            get
            {
                return typeof(SettingItem); 
            }
        }

        /// <summary>
        /// Walks the BindingSource up to rowIndex, so painting a row costs time in proportion to
        /// its index. The grid's DataSource must be a BindingSource, or the cast throws.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            BindingSource bs = (BindingSource)this.DataGridView.DataSource;
            int i = 0;
            foreach (object o in bs)
            {
                if (i++ == rowIndex)
                {
                    return o;
                }
            }
            return null;
        }

        private object _value;
        /// <summary>
        /// The value is stored, but GetValue returns null, so painting never depends on the grid's
        /// own cell value.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            _value = value;
            return true;
        }

        protected override object GetValue(int rowIndex)
        {
            return null;
        }
    }
}
