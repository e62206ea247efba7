/*
 * Event data naming one cell by row and column, both fixed at construction.
 */
using System;

namespace storm.controls.planningGrid
{
    public class CellEventArgs : EventArgs
    {
        public readonly int Row;
        public readonly int Column;
        public CellEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }
    }
}
