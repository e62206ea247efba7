using System;

namespace storm.controls
{
    /// <summary>
    /// A grid column whose header cell (DataGridViewHeaderCellEx) offers a filter drop-down.
    /// </summary>
    public interface IFilterColumn
    {
        FilterType FilterType { get; }

        /// <summary>Raised when FilterType changes, so the header cell builds another drop-down.</summary>
        event EventHandler FilterChanged;
    }
}
