// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 and 089 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A sheet's cells (indexed [row, column] from 1), one cell, or the block between two cells
    /// (indexed [cell, cell]; its value is its first cell's). Formats are kept, not shown.
    /// </summary>
    public class Range
    {
        internal readonly Dictionary<Tuple<int, int>, Range> Cells = new Dictionary<Tuple<int, int>, Range>();

        private Range _first;
        private object _value2;

        public object Value2
        {
            get { return _first != null ? _first.Value2 : _value2; }
            set
            {
                if (_first != null)
                    _first.Value2 = value;
                else
                    _value2 = value;
            }
        }

        public object NumberFormat { get; set; }
        public object ColumnWidth { get; set; }
        public object RowHeight { get; set; }
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public object Style { get; set; }
        public bool MergeCells { get; private set; }
        private Range _entireColumn, _entireRow;
        private Borders _borders;
        private Font _font;
        private Interior _interior;

        public Range EntireColumn => _entireColumn ?? (_entireColumn = new Range());
        public Range EntireRow => _entireRow ?? (_entireRow = new Range());
        public Borders Borders => _borders ?? (_borders = new Borders());
        public Font Font => _font ?? (_font = new Font());
        public Interior Interior => _interior ?? (_interior = new Interior());

        public void Merge(object across)
        {
            MergeCells = true;
        }

        public object Select()
        {
            return true;
        }

        /// <summary>
        /// The cell; setting it sets the cell's value.
        /// </summary>
        public dynamic this[object row, object column]
        {
            get { return Cell(row, column); }
            set
            {
                object v = value;
                Cell(row, column).Value2 = v is Range ? ((Range)v).Value2 : v;
            }
        }

        private Range Cell(object row, object column)
        {
            if (row is Range && column is Range)
                return new Range { _first = (Range)row };
            var key = Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column));
            Range cell;
            if (!Cells.TryGetValue(key, out cell))
                Cells[key] = cell = new Range();
            return cell;
        }
    }
}
