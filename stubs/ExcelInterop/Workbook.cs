// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056, 089 and 052 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook : _Workbook
    {
        private string _path;

        public Workbook()
            : this(new Application())
        {
        }

        internal Workbook(Application application)
        {
            Sheets = new Sheets(application);
        }

        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;

        public object ActiveSheet => Sheets[1];

        /// <summary>
        /// The sheets' cells as text, whatever the format asked for.
        /// </summary>
        public void SaveAs(object filename, object fileFormat)
        {
            _path = (string)filename;
            Save();
        }

        public void SaveAs(object filename, object fileFormat, object password, object write_res_password, object read_only_recommended, object create_backup,
            XlSaveAsAccessMode access_mode, object conflict_resolution, object add_to_mru, object text_codepage = null, object text_visual_layout = null, object local = null)
        {
            SaveAs(filename, fileFormat);
        }

        /// <summary>
        /// Writes the workbook where SaveAs last put it.
        /// </summary>
        public void Save()
        {
            File.WriteAllLines(_path, Sheets.List.SelectMany((sheet, i) => (i == 0 ? new string[0] : new[] { "" }).Concat(Lines(sheet))));
        }

        private static System.Collections.Generic.IEnumerable<string> Lines(Worksheet sheet)
        {
            var cells = sheet.Cells.Cells;
            var rows = cells.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
            var cols = cells.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
            return Enumerable.Range(1, rows).Select(r =>
                string.Join("\t", Enumerable.Range(1, cols).Select(c =>
                {
                    Range cell;
                    return cells.TryGetValue(System.Tuple.Create(r, c), out cell) ? System.Convert.ToString(cell.Value2) : "";
                })));
        }

        public void Activate()
        {
        }

        public void Close()
        {
        }

        public void Close(object save_changes, object filename, object route_workbook)
        {
        }
    }
}
