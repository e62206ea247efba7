// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056 and 089 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The borders of a range: their line style and weight, and each edge by its index.
    /// </summary>
    public class Borders
    {
        private readonly System.Collections.Generic.Dictionary<XlBordersIndex, Border> _edges = new System.Collections.Generic.Dictionary<XlBordersIndex, Border>();

        public object LineStyle { get; set; }
        public object Weight { get; set; }

        public Border this[XlBordersIndex index]
        {
            get
            {
                Border border;
                if (!_edges.TryGetValue(index, out border))
                    _edges[index] = border = new Border();
                return border;
            }
        }
    }
}
