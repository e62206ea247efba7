using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Text filter drop-down: the column keeps the rows whose value matches the typed text
    /// anywhere ("*text*"; the user may type more * wildcards). The grid is filtered as the user
    /// types (TextChangedEvent); in the PopupForm Enter applies and closes, Escape closes.
    /// </summary>
    public class FilterSelectionControl : IGridPopupControl
    {
        private readonly TextBox textBox = new TextBox();
        private bool ignoreTextChanged;

        public event EventHandler TextChangedEvent;

        public event EventHandler Hidden;

        public event EventHandler Applied;

        public FilterSelectionControl()
        {
            textBox.TextChanged += (s, e) =>
            {
                if (!ignoreTextChanged)
                    TextChangedEvent?.Invoke(this, EventArgs.Empty);
            };
        }

        public Control Control => textBox;

        public Size GetPreferredSize(Size proposedSize)
        {
            return new Size(180, textBox.PreferredHeight);
        }

        /// <summary>The typed text stays while the drop-down is reopened.</summary>
        public void Clear()
        {
        }

        public void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all)
        {
            string text = string.Empty;
            if (!all)
            {
                var filter = grid.GetFilterValue(prop) as IEnumerable<object>;
                if (filter != null)
                    foreach (object value in filter)
                        if (value is string)
                        {
                            text = ((string)value).Trim('*');
                            break;
                        }
            }
            ignoreTextChanged = true;
            textBox.Text = text;
            ignoreTextChanged = false;
        }

        public void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell)
        {
            string prop = cell.OwningColumn.DataPropertyName;
            if (textBox.Text.Length == 0)
                grid.RemoveFilters(prop);
            else
                grid.SetFilter(prop, "*" + textBox.Text + "*");
        }

        public void Dispose()
        {
            textBox.Dispose();
        }
    }
}
