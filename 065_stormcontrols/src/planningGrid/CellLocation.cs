/*
 * Immutable row and column pair compared by value, with Empty (-1, -1) marking that there is no
 * cell.
 */
using System;

namespace storm.controls.planningGrid
{
    public struct CellLocation
    {
        private static bool emptyCreated;
        public static CellLocation Empty;
        public readonly int Row;
        public readonly int Column;
        /// <summary>
        /// Builds Empty before setting the flag, so this is the only place a pair with both
        /// coordinates negative can be created; afterwards the constructor throws for such pairs,
        /// while one negative coordinate, e.g. (-1, 3), is still allowed. default(CellLocation) is
        /// (0, 0), not Empty.
        /// </summary>
        static CellLocation()
        {
            Empty = new CellLocation(-1, -1);
            emptyCreated = true;
        }
        public CellLocation(int row, int column)
        {
            if (emptyCreated && row < 0 && column < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            Row = row;
            Column = column;
        }
        public static bool operator ==(CellLocation a, CellLocation b)
        {
            return (a.Row == b.Row) && (a.Column == b.Column);
        }
        public static bool operator !=(CellLocation a, CellLocation b)
        {
            return !(a == b);
        }
        public override bool Equals(object obj)
        {
            if (!(obj is CellLocation))
            {
                return false;
            }
            return this == (CellLocation)obj;
        }
        public override int GetHashCode()
        {
            // XOR of the two parts: (1, 2) and (2, 1) share a hash, which is allowed since
            // equality still compares both fields.
            return Row.GetHashCode() ^ Column.GetHashCode();
        }
    }
}
