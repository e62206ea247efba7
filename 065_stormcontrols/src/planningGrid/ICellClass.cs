using System.Drawing;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// How one kind of grid cell is drawn, measured and clicked. The cell's data comes from the
    /// ICellSource.
    /// </summary>
    public interface ICellClass
    {
        /// <summary>Draws the cell at the origin of graphics, clipped to size.</summary>
        void DrawCell(Graphics graphics, object data, Size size);

        int GetPreferredWidth(Graphics graphics, object data);

        /// <summary>Returns true when the cell used the click. Row and column count every grid row and column.</summary>
        bool HandleMouseClick(ICellSource source, int row, int column, object data, MouseClickInfo clickInfo);

        /// <summary>Whether the cell can be the active cell and be selected.</summary>
        bool Selectable { get; }
    }
}
