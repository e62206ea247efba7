// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 calls. A workbook is a grid of cell values in memory;
// SaveAs writes it as text, a row a line, cells separated by tabs. The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        /// <summary>
        /// A workbook of one empty sheet; the file (a template) is not read.
        /// </summary>
        public Workbook Open(string filename)
        {
            return new Workbook();
        }

        public void Close()
        {
        }
    }
}
