// Stand-in for ICSharpCode.TreeView's SharpTreeNodeCollection: the observable children of a node,
// which set and clear each child's Parent.
using System.Collections.ObjectModel;

namespace ICSharpCode.TreeView
{
    public class SharpTreeNodeCollection : ObservableCollection<SharpTreeNode>
    {
        private readonly SharpTreeNode _parent;

        public SharpTreeNodeCollection(SharpTreeNode parent)
        {
            _parent = parent;
        }

        protected override void InsertItem(int index, SharpTreeNode item)
        {
            item.Parent = _parent;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, SharpTreeNode item)
        {
            this[index].Parent = null;
            item.Parent = _parent;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                item.Parent = null;
            base.ClearItems();
        }
    }
}
