/*
 * Wraps a PhHistoryItem as an expanded tree view node; the item may be null, which the default
 * argument allows.
 */
using ICSharpCode.TreeView;
using MdbHistoryBrowser.Models;

namespace MdbHistoryBrowser.ViewModels
{
    public class PhItemTreeNode : SharpTreeNode
    {
        public PhItemTreeNode(PhHistoryItem node = null)
        {
            Current = node;
            IsExpanded = true;
        }

        #region Properties

        public PhHistoryItem Current { get; private set; }

        #endregion
    }
}
