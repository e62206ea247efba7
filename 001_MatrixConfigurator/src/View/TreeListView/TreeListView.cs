/*
 * Makes a WPF tree view whose item containers are TreeListViewItem at every depth, and mirrors the
 * tree's selected item into a property that bindings can use.
 */
using System.Windows;
using System.Windows.Controls;

namespace MatrixConfigurator.View.TreeListView
{
    public class TreeListView : TreeView
    {
        public static readonly DependencyProperty SelectedItemObjProperty =
            DependencyProperty.Register("SelectedItemObj", typeof(object), typeof(TreeListView));

        public TreeListView()
        {
            // TreeView.SelectedItem is read-only and cannot be bound, so each selection change is
            // copied into SelectedItemObj, which is a dependency property and can be bound.
            SelectedItemChanged += (sender, ea) => { SelectedItemObj = ea.NewValue; };
        }
        public object SelectedItemObj
        {
            get { return GetValue(SelectedItemObjProperty); }
            set { SetValue(SelectedItemObjProperty, value); }
        }
        /// <summary>
        /// Top-level items are wrapped in TreeListViewItem, which in turn wraps its own children
        /// the same way.
        /// </summary>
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
