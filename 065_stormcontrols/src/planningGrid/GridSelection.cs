/*
 * Tracks selected cells in two layers: committed rows, each a run-length bool array keyed by row
 * in a sorted list, and a pending rectangle held as two normalized corners. SetRectSelection moves
 * the pending rectangle, and ApplyRectSelection folds it into the rows through SelectRect, which
 * toggles every cell it covers. Queries combine both layers, and the mutators raise Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PowerCollections;

namespace storm.controls.planningGrid
{
    public class GridSelection : IGridSelection
    {
        private const int maxSize = 2147483646;
        private readonly System.Collections.Generic.SortedList<int, RleArray<bool>> hasSelection =
            new System.Collections.Generic.SortedList<int, RleArray<bool>>();
        private CellLocation first = CellLocation.Empty;
        private CellLocation second = CellLocation.Empty;
        public GridSelection()
        {
        }
        /// <summary>
        /// Normalizes the corners, then toggles each covered cell: an existing row flips its
        /// columns, so selected cells become deselected, and a missing row is created with the
        /// range set. Example: row 3 holds columns 2 to 4; a rectangle over columns 3 to 5 leaves
        /// columns 2 and 5. The range end is one past the right column so that column is included.
        /// </summary>
        public void SelectRect(CellLocation first, CellLocation second)
        {
            CellLocation topLeft = new CellLocation(Math.Min(first.Row, second.Row), Math.Min(first.Column, second.Column));
            CellLocation bottomRight = new CellLocation(Math.Max(first.Row, second.Row), Math.Max(first.Column, second.Column));
            for (int i = topLeft.Row; i <= bottomRight.Row; i++)
            {
                if (hasSelection.ContainsKey(i))
                {
                    RleArray<bool> values = hasSelection[i];
                    foreach (int column in ListRange.Make(topLeft.Column, bottomRight.Column + 1))
                    {
                        values[column] = !values[column];
                    }
                    // A row whose array IsPlain reports true with column 0 unselected is dropped,
                    // so empty rows don't linger.
                    if (values.IsPlain() && !values[0])
                    {
                        hasSelection.Remove(i);
                    }
                }
                else
                {
                    RleArray<bool> values = new RleArray<bool>(0, maxSize);
                    values.Fill(true, ListRange.Make(topLeft.Column, bottomRight.Column + 1));
                    hasSelection.Add(i, values);
                }
            }
            OnChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Only the committed rows are cleared; a pending rectangle stays, so HasSelection can
        /// still be true afterwards.
        /// </summary>
        public void Clear()
        {
            if (!HasSelection)
            {
                return;
            }
            hasSelection.Clear();
            OnChanged(EventArgs.Empty);
        }
        public bool HasSelection
        {
            get
            {
                return HasRectSelection || hasSelection.Count > 0;
            }
        }
        public bool HasRectSelection
        {
            get
            {
                return !(first == CellLocation.Empty) || !(second == CellLocation.Empty);
            }
        }
        /// <summary>
        /// Relies on first being top-left and second bottom-right, as SetRectSelection stores them.
        /// </summary>
        private bool IsInRectSelection(CellLocation loc)
        {
            if (!HasRectSelection)
            {
                return false;
            }
            return loc.Column >= first.Column
                && loc.Column <= second.Column
                    && (loc.Row >= first.Row
                    && loc.Row <= second.Row);
        }
        /// <summary>
        /// Lazy: committed cells come first, skipping those inside the rectangle so no cell is
        /// returned twice, then each rectangle cell row by row. Changing the rows during
        /// enumeration makes SortedList throw InvalidOperationException.
        /// </summary>
        public IEnumerable<CellLocation> Cells
        {
            get
            {
                foreach (CellLocation loc in CellsPrivate)
                {
                    if (!IsInRectSelection(loc))
                    {
                        yield return loc;
                    }
                }
                if (HasRectSelection)
                {
                    for (int row = first.Row; row <= second.Row; row++)
                    {
                        for (int column = first.Column; column <= second.Column; column++)
                        {
                            CellLocation loc = new CellLocation(row, column);
                            yield return loc;
                        }
                    }
                }
            }
        }
        private IEnumerable<CellLocation> CellsPrivate
        {
            get
            {
                foreach (int rowKey in hasSelection.Keys)
                {
                    foreach (int colKey in hasSelection[rowKey].IndicesOf(true))
                    {
                        CellLocation loc = new CellLocation(
                            rowKey,
                            colKey);
                        yield return loc;
                    }
                }
            }
        }
        public bool HasCell(CellLocation loc)
        {
            return HasCellPrivate(loc) || IsInRectSelection(loc);
        }
        private bool HasCellPrivate(CellLocation loc)
        {
            return hasSelection.ContainsKey(loc.Row) && hasSelection[loc.Row][loc.Column];
        }
        public event EventHandler Changed;
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
        /// <summary>
        /// Clears the corners before SelectRect so the single Changed it raises already sees no
        /// pending rectangle; committed cells inside the rectangle get deselected by the toggle.
        /// </summary>
        public void ApplyRectSelection()
        {
            if (HasRectSelection)
            {
                CellLocation topLeft = first;
                CellLocation bottomRight = second;
                first = CellLocation.Empty;
                second = CellLocation.Empty;
                SelectRect(topLeft, bottomRight);
            }
        }
        public void CancelRectSelection()
        {
            if (!HasRectSelection)
            {
                return;
            }
            first = CellLocation.Empty;
            second = CellLocation.Empty;
            OnChanged(EventArgs.Empty);
        }
        /// <summary>
        /// The early return compares the arguments as given with the stored normalized corners, so
        /// the same rectangle passed in another corner order still raises Changed.
        /// </summary>
        public void SetRectSelection(CellLocation first, CellLocation second)
        {
            if (this.first == first && this.second == second)
            {
                return;
            }
            this.first = new CellLocation(Math.Min(first.Row, second.Row), Math.Min(first.Column, second.Column));
            this.second = new CellLocation(Math.Max(first.Row, second.Row), Math.Max(first.Column, second.Column));
            OnChanged(EventArgs.Empty);
        }
    }
}
