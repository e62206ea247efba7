using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// The content of a header cell's filter drop-down: filled from the column's values by Update,
    /// written back to the grid's filters by Fill.
    /// </summary>
    public interface IGridPopupControl : IDisposable
    {
        Control Control { get; }

        Size GetPreferredSize(Size proposedSize);

        void Clear();

        void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all);

        void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell);

        /// <summary>The user closed the drop-down without a choice.</summary>
        event EventHandler Hidden;

        /// <summary>The user made a choice; the header cell then calls Fill.</summary>
        event EventHandler Applied;
    }
}
