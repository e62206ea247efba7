/*
 * Tree item container that knows its nesting depth and creates containers of its own type for its
 * children.
 */
using System.Windows;
using System.Windows.Controls;

namespace MatrixConfigurator.View.TreeListView
{
    public class TreeListViewItem : TreeViewItem
    {
        /// <summary>
        /// -1 means the level has not been computed yet.
        /// </summary>
        private int _level = -1;

        public int Level
        {
            get
            {
                // The depth is found on the first read and cached. An item directly under the
                // TreeListView gets 0, because its owner is not a TreeListViewItem, and its
                // children get 1.
                if (_level == -1)
                {
                    var parent = ItemsControlFromItemContainer(this) as TreeListViewItem;
                    _level = parent != null ? parent.Level + 1 : 0;
                }

                return _level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
    }
}
