using System;
using System.Collections.Generic;

namespace storm.controls.planningGrid
{
    /// <summary>The selected cells of a grid (see GridSelection).</summary>
    public interface IGridSelection
    {
        void SelectRect(CellLocation first, CellLocation second);
        void Clear();
        bool HasSelection { get; }
        bool HasRectSelection { get; }
        IEnumerable<CellLocation> Cells { get; }
        bool HasCell(CellLocation loc);
        void ApplyRectSelection();
        void CancelRectSelection();
        void SetRectSelection(CellLocation first, CellLocation second);
        event EventHandler Changed;
    }
}
