using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Number range filter drop-down: two whole-number boxes with OK and Cancel. The column keeps
    /// the rows whose value lies between them, both included.
    /// </summary>
    public class FilterRangeControl : IGridPopupControl
    {
        private readonly Panel panel = new Panel();
        private readonly NumericUpDown beginBox = new NumericUpDown();
        private readonly NumericUpDown endBox = new NumericUpDown();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public event EventHandler Hidden;

        public event EventHandler Applied;

        public FilterRangeControl()
        {
            foreach (var box in new[] { beginBox, endBox })
            {
                box.Minimum = int.MinValue;
                box.Maximum = int.MaxValue;
                box.ThousandsSeparator = true;
            }
            beginBox.SetBounds(4, 4, 172, 20);
            endBox.SetBounds(4, 30, 172, 20);
            okButton.SetBounds(20, 58, 75, 23);
            cancelButton.SetBounds(101, 58, 75, 23);
            okButton.Text = "OK";
            cancelButton.Text = "Cancel";
            okButton.Click += (s, e) => Applied?.Invoke(this, EventArgs.Empty);
            cancelButton.Click += (s, e) => Hidden?.Invoke(this, EventArgs.Empty);
            panel.Controls.AddRange(new Control[] { beginBox, endBox, okButton, cancelButton });
        }

        public Control Control => panel;

        public Size GetPreferredSize(Size proposedSize)
        {
            return new Size(180, 86);
        }

        public void Clear()
        {
        }

        /// <summary>Shows the column's range filter, or else the smallest and largest value in the column.</summary>
        public void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all)
        {
            var filter = grid.GetFilterValue(prop) as IEnumerable<object>;
            if (filter != null)
                foreach (object value in filter)
                    if (value is RangeFilter)
                    {
                        beginBox.Value = ((RangeFilter)value).beginGap;
                        endBox.Value = ((RangeFilter)value).endGap;
                        return;
                    }
            decimal? min = null, max = null;
            foreach (object value in values)
            {
                if (!(value is IConvertible) || value is string || value is DateTime)
                    continue;
                decimal number = Convert.ToDecimal(value);
                if (min == null || number < min) min = number;
                if (max == null || number > max) max = number;
            }
            beginBox.Value = Math.Max(beginBox.Minimum, Math.Floor(min ?? 0));
            endBox.Value = Math.Min(endBox.Maximum, Math.Ceiling(max ?? 0));
        }

        public void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell)
        {
            grid.SetFilter(cell.OwningColumn.DataPropertyName, new RangeFilter((int)beginBox.Value, (int)endBox.Value));
        }

        public void Dispose()
        {
            panel.Dispose();
        }
    }
}
