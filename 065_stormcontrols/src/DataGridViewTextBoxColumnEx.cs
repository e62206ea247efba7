using System;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Text column of a DataGridViewEx whose header (DataGridViewHeaderCellEx) offers the filter
    /// drop-down chosen by FilterType.
    /// </summary>
    public class DataGridViewTextBoxColumnEx : DataGridViewTextBoxColumn, IFilterColumn
    {
        private FilterType filterType = FilterType.None;

        public DataGridViewTextBoxColumnEx()
        {
            HeaderCell = new DataGridViewHeaderCellEx();
        }

        public FilterType FilterType
        {
            get { return filterType; }
            set
            {
                if (filterType == value)
                    return;
                filterType = value;
                FilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler FilterChanged;

        /// <summary>Raised after the user changed or cleared this column's filter.</summary>
        public event EventHandler FilterUsed
        {
            add { ((DataGridViewHeaderCellEx)HeaderCell).FilterUsed += value; }
            remove { ((DataGridViewHeaderCellEx)HeaderCell).FilterUsed -= value; }
        }

        /// <summary>True while the grid filters on this column.</summary>
        public bool IsFilter
        {
            get
            {
                var grid = DataGridView as DataGridViewEx;
                return grid != null && grid.HasFilters(DataPropertyName);
            }
        }

        public void ClearFilter()
        {
            ((DataGridViewHeaderCellEx)HeaderCell).ClearFilters();
        }

        public override object Clone()
        {
            var column = (DataGridViewTextBoxColumnEx)base.Clone();
            column.filterType = filterType;
            return column;
        }
    }
}
