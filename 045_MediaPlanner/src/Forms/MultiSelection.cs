using System.Collections.Generic;
using System.Linq;
using MediaPlanner.ObjectModel;
using SourceGrid;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The spot cells selected in one row of a grid, the spots a drag takes along.
    /// </summary>
    public class MultiSelection
    {
        private readonly Grid grid;
        private readonly List<Position> positions = new List<Position>();

        public MultiSelection(Grid grid)
        {
            this.grid = grid;
        }

        public void Reset()
        {
            positions.Clear();
        }

        /// <summary>
        /// Adds a cell holding a spot. Cells no longer selected in the grid, or in another row, are
        /// dropped first.
        /// </summary>
        public bool TryAddSelectedPosition(Position position)
        {
            List<Position> selected = grid.Selection.GetSelectionRegion().GetCellsPositions();
            positions.RemoveAll(p => p.Row != position.Row || !selected.Contains(p));
            if (positions.Contains(position) || !(grid[position]?.Tag is ReferenceSet<Phonogram>.ReferenceItem))
            {
                return false;
            }
            positions.Add(position);
            return true;
        }

        /// <summary>
        /// The spots of the cells, from left to right.
        /// </summary>
        public List<ReferenceSet<Phonogram>.ReferenceItem> GetSpots()
        {
            return positions.OrderBy(p => p.Column).Select(p => grid[p]?.Tag).OfType<ReferenceSet<Phonogram>.ReferenceItem>().ToList();
        }
    }
}
