// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 and 089 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
namespace Microsoft.Office.Interop.Excel
{
    public class Sheets : System.Collections.IEnumerable
    {
        internal readonly System.Collections.Generic.List<Worksheet> List = new System.Collections.Generic.List<Worksheet>();

        internal Sheets(Application application)
        {
            List.Add(new Worksheet(application));
        }

        /// <summary>
        /// The sheet by its number from 1 (a new workbook has one).
        /// </summary>
        public object this[object index] => List[System.Convert.ToInt32(index) - 1];

        /// <summary>
        /// A new sheet before the others.
        /// </summary>
        public object Add(object before, object after, object count, object type)
        {
            var sheet = new Worksheet(List[0].Application);
            List.Insert(0, sheet);
            return sheet;
        }

        public System.Collections.IEnumerator GetEnumerator() => List.GetEnumerator();
    }
}
