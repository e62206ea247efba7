/*
 * Immutable result of resolving one imported cell to a grid position, a block and a phonogram. It
 * keeps the cell's address, date, time and symbol only to build error messages. A column or row of
 * -1, or a null block or phonogram, marks a failed lookup.
 */
using System;
using MediaPlanner.Properties;
using JetBrains.Annotations;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.ImportExcel
{
    public readonly struct PhonogramRefData
    {

        private readonly string _columnName;
        private readonly int _rowIndex;
        private readonly DateTime _date;
        private readonly TimeSpan _timeOfDay;
        private readonly string _symbol;

        public int Column { get; }
        public int Row { get; }
        public GridBlock GridBlock { get; }
        public Phonogram Phonogram { get; }

        /// <summary>
        /// True when any of the three lookups failed.
        /// </summary>
        public bool HasError => DateNotFound || GridBlockNotFound || PhonogramNotFound;

        public ErrorInfo ErrorInfo
        {
            // Reports only the first failure, checked in the order date, block, phonogram. A
            // column of -1 therefore yields the date message even when the block and phonogram are
            // also missing. With no failure the message is empty.
            get
            {
                if (DateNotFound)
                {
                    return new ErrorInfo(Cell, DateNotFoundError);
                }
                if (GridBlockNotFound)
                {
                    return new ErrorInfo(Cell, GridBlockNotFoundError);
                }
                if (PhonogramNotFound)
                {
                    return new ErrorInfo(Cell, PhonogramNotFoundError);
                }
                return new ErrorInfo(Cell, string.Empty);
            }
        }

        [NotNull]
        private string Cell => $"{_columnName}{_rowIndex}";

        private bool DateNotFound => Column == -1;

        [NotNull]
        private string DateNotFoundError => string.Format(Resources.Str_DateNotFound, _date);

        /// <summary>
        /// A valid row alone is not enough; the block must also be present.
        /// </summary>
        private bool GridBlockNotFound => Row == -1 || GridBlock == null;

        [NotNull]
        private string GridBlockNotFoundError => string.Format(Resources.Str_BlockWithStartTimeToDateNotFound, _timeOfDay, _date);

        private bool PhonogramNotFound => Phonogram == null;

        [NotNull]
        private string PhonogramNotFoundError => string.Format(Resources.Str_ElementWithIdentifierNotFound, _symbol);

        /// <summary>
        /// The defaults, row -1 and null block and phonogram, let a value be built from the date
        /// lookup alone; such a value reports the block as not found.
        /// </summary>
        public PhonogramRefData(
            [NotNull] string column_name, int row_index, DateTime date, int column,
            TimeSpan time_of_day, int row = -1, [CanBeNull] GridBlock grid_block = null, [NotNull] string symbol = "", [CanBeNull] Phonogram phonogram = null)
        {
            _columnName = column_name;
            _rowIndex = row_index;
            _date = date;
            _timeOfDay = time_of_day;
            _symbol = symbol;
            Column = column;
            Row = row;
            GridBlock = grid_block;
            Phonogram = phonogram;
        }

    }
}
