// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 calls. A workbook is a grid of cell values in memory;
// SaveAs writes it as text, a row a line, cells separated by tabs. The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook : _Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        /// <summary>
        /// The first sheet's cells as text, whatever the format asked for.
        /// </summary>
        public void SaveAs(object filename, object fileFormat)
        {
            var cells = ((Worksheet)Sheets[1]).Cells.Cells;
            var rows = cells.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
            var cols = cells.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
            File.WriteAllLines((string)filename, Enumerable.Range(1, rows).Select(r =>
                string.Join("\t", Enumerable.Range(1, cols).Select(c =>
                {
                    Range cell;
                    return cells.TryGetValue(System.Tuple.Create(r, c), out cell) ? System.Convert.ToString(cell.Value2) : "";
                }))));
        }

        public void Close()
        {
        }
    }
}
