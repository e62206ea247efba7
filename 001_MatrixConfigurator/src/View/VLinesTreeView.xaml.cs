/*
 * Keeps the view model's selected virtual line in step with the tree's selection, and opens the
 * virtual-line editor on double-click when that command allows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MatrixConfigurator.View.TreeListView;
using MatrixConfigurator.ViewModel;

namespace MatrixConfigurator.View
{
    public partial class VLinesTreeView : UserControl
    {
        /// <summary>
        /// Hard cast: a DataContext of another type throws here, while a null DataContext yields
        /// null and the handlers do nothing.
        /// </summary>
        private MatrixConfigViewModel _viewModel
        {
            get { return (MatrixConfigViewModel)DataContext; }
        }

        public VLinesTreeView()
        {
            InitializeComponent();

            _treeListVline.MouseDoubleClick += TreeListViewMouseDoubleClickHandler;
            _treeListVline.MouseUp += TreeListViewMouseUpHandler;
        }

        private void TreeListViewMouseUpHandler(object sender, MouseButtonEventArgs ea)
        {
            var tlv = (TreeListView.TreeListView) sender;
            if (_viewModel != null)
                _viewModel.SelectedVirtualLine = tlv.SelectedItem;
        }

        private void TreeListViewMouseDoubleClickHandler(object sender, MouseButtonEventArgs ea)
        {
            var tlv = (TreeListView.TreeListView) sender;
            if (_viewModel != null)
            {
                ea.Handled = true;
                // The selection is set again before editing so the command acts on the item just
                // double-clicked, not one left over from an earlier click.
                _viewModel.SelectedVirtualLine = tlv.SelectedItem;
                if (_viewModel.EditVirtualLine.CanExecute())
                    _viewModel.EditVirtualLine.Execute();
            }
        }
    }
}
