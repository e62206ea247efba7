// Stand-in for ICSharpCode.TreeView's SharpTreeView: the list control that shows a tree of
// SharpTreeNode items. The program only places it and handles its selection (ListView members).
using System.Windows.Controls;

namespace ICSharpCode.TreeView
{
    public class SharpTreeView : ListView
    {
    }
}
