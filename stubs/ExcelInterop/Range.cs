// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 calls. A workbook is a grid of cell values in memory;
// SaveAs writes it as text, a row a line, cells separated by tabs. The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A sheet's cells (indexed [row, column] from 1) or one cell.
    /// </summary>
    public class Range
    {
        internal readonly Dictionary<Tuple<int, int>, Range> Cells = new Dictionary<Tuple<int, int>, Range>();

        public object Value2 { get; set; }
        public object NumberFormat { get; set; }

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
            var key = Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column));
            Range cell;
            if (!Cells.TryGetValue(key, out cell))
                Cells[key] = cell = new Range();
            return cell;
        }
    }
}
