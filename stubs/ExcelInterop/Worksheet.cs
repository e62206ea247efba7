// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056, 089 and 052 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        public Worksheet()
            : this(new Application())
        {
        }

        internal Worksheet(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
        public string Name { get; set; }
        public Range Cells { get; } = new Range();
        public Shapes Shapes { get; } = new Shapes();

        /// <summary>
        /// The block between two cells: Range[cell, cell].
        /// </summary>
        public Range Range => Cells;
    }
}
