using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Date range filter drop-down: two date pickers with OK and Cancel. The column keeps the rows
    /// from the first day through the end of the last day.
    /// </summary>
    public class DateSelectionControl : IGridPopupControl
    {
        private readonly Panel panel = new Panel();
        private readonly DateTimePicker beginPicker = new DateTimePicker();
        private readonly DateTimePicker endPicker = new DateTimePicker();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public event EventHandler Hidden;

        public event EventHandler Applied;

        public DateSelectionControl()
        {
            beginPicker.Format = DateTimePickerFormat.Short;
            endPicker.Format = DateTimePickerFormat.Short;
            beginPicker.SetBounds(4, 4, 172, 20);
            endPicker.SetBounds(4, 30, 172, 20);
            okButton.SetBounds(20, 58, 75, 23);
            cancelButton.SetBounds(101, 58, 75, 23);
            okButton.Text = "OK";
            cancelButton.Text = "Cancel";
            okButton.Click += (s, e) => Applied?.Invoke(this, EventArgs.Empty);
            cancelButton.Click += (s, e) => Hidden?.Invoke(this, EventArgs.Empty);
            // The calendar of a picker is a window of its own: while it is open the pop-up form
            // loses activation, and the header cell must not close it then.
            foreach (var picker in new[] { beginPicker, endPicker })
            {
                picker.DropDown += (s, e) => IsSelectValueProcess = true;
                picker.CloseUp += (s, e) => IsSelectValueProcess = false;
            }
            panel.Controls.AddRange(new Control[] { beginPicker, endPicker, okButton, cancelButton });
        }

        /// <summary>True while the calendar of one of the pickers is open.</summary>
        public bool IsSelectValueProcess { get; private set; }

        public Control Control => panel;

        public Size GetPreferredSize(Size proposedSize)
        {
            return new Size(180, 86);
        }

        public void Clear()
        {
        }

        /// <summary>Shows the column's date filter, or else the first and last date in the column.</summary>
        public void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all)
        {
            var filter = grid.GetFilterValue(prop) as IEnumerable<object>;
            if (filter != null)
                foreach (object value in filter)
                    if (value is DateFilter)
                    {
                        beginPicker.Value = ((DateFilter)value).beginDate.Date;
                        endPicker.Value = ((DateFilter)value).endDate.Date;
                        return;
                    }
            DateTime? first = null, last = null;
            foreach (object value in values)
                if (value is DateTime)
                {
                    var date = (DateTime)value;
                    if (first == null || date < first) first = date;
                    if (last == null || date > last) last = date;
                }
            beginPicker.Value = (first ?? DateTime.Today).Date;
            endPicker.Value = (last ?? DateTime.Today).Date;
        }

        public void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell)
        {
            DateTime begin = beginPicker.Value.Date;
            DateTime end = endPicker.Value.Date.AddDays(1).AddSeconds(-1);
            grid.SetFilter(cell.OwningColumn.DataPropertyName, new DateFilter(begin, end));
        }

        public void Dispose()
        {
            panel.Dispose();
        }
    }
}
