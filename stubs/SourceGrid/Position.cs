// Stands in for the SourceGrid library (not served): a cell position, a range of cells and a region of ranges.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SourceGrid
{
    /// <summary>
    /// A cell's row and column; Empty (-1, -1) is no cell.
    /// </summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public static bool operator ==(Position a, Position b)
        {
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(Position a, Position b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Position && this == (Position)obj;
        }

        public override int GetHashCode()
        {
            return Row * 397 ^ Column;
        }
    }

    /// <summary>
    /// The cells from Start to End, both included, whichever corners they are given by.
    /// </summary>
    public struct Range
    {
        public Range(int startRow, int startColumn, int endRow, int endColumn)
        {
            Start = new Position(Math.Min(startRow, endRow), Math.Min(startColumn, endColumn));
            End = new Position(Math.Max(startRow, endRow), Math.Max(startColumn, endColumn));
        }

        public Range(Position start, Position end) : this(start.Row, start.Column, end.Row, end.Column)
        {
        }

        public Position Start { get; }

        public Position End { get; }

        internal bool Contains(Position position)
        {
            return position.Row >= Start.Row && position.Row <= End.Row && position.Column >= Start.Column && position.Column <= End.Column;
        }
    }

    /// <summary>
    /// Several ranges, such as a grid's selection.
    /// </summary>
    public class RangeRegion : IEnumerable<Range>
    {
        private readonly List<Range> ranges;

        internal RangeRegion(IEnumerable<Range> ranges)
        {
            this.ranges = new List<Range>(ranges);
        }

        /// <summary>Each cell of the region once, range by range, row by row.</summary>
        public List<Position> GetCellsPositions()
        {
            HashSet<Position> seen = new HashSet<Position>();
            List<Position> positions = new List<Position>();
            foreach (Range range in ranges)
                for (int row = range.Start.Row; row <= range.End.Row; row++)
                    for (int column = range.Start.Column; column <= range.End.Column; column++)
                        if (seen.Add(new Position(row, column)))
                            positions.Add(new Position(row, column));
            return positions;
        }

        public IEnumerator<Range> GetEnumerator()
        {
            return ranges.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
