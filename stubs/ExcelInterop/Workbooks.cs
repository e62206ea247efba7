// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 and 089 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application _application;

        internal Workbooks(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// A workbook of one empty sheet; the file (a template) is not read.
        /// </summary>
        public Workbook Open(string filename)
        {
            return new Workbook(_application);
        }

        /// <summary>
        /// A new workbook of one empty sheet.
        /// </summary>
        public Workbook Add(object template)
        {
            return new Workbook(_application);
        }

        public void Close()
        {
        }
    }
}
