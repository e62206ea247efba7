// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which is not
// to be had here: only the members 056, 089 and 052 call. A workbook is a grid of cell values in
// memory; SaveAs writes it as text, a row a line, cells separated by tabs (the sheets one after
// another, a blank line between). The objects are no COM
// objects, so Marshal.FinalReleaseComObject refuses them.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A sheet's pictures: the files added, in order (they are not drawn or saved).
    /// </summary>
    public class Shapes
    {
        internal readonly System.Collections.Generic.List<string> Pictures = new System.Collections.Generic.List<string>();

        public void AddPicture(string filename, MsoTriState link_to_file, MsoTriState save_with_document, float left, float top, float width, float height)
        {
            Pictures.Add(filename);
        }
    }
}
