/*
 * Turns a double-click on a selected tree item into the view model's node-edit command, but only
 * when the tree's DataContext is a MatrixConfigViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using MatrixConfigurator.View.TreeListView;
using MatrixConfigurator.ViewModel;

namespace MatrixConfigurator.View
{
    public partial class AxiaNodeTreeView : UserControl
    {
        public AxiaNodeTreeView()
        {
            InitializeComponent();

            _treeListView.MouseDoubleClick += (sender, ea) =>
            {
                var tlv = (MatrixConfigurator.View.TreeListView.TreeListView) sender;

                if (tlv.SelectedItem != null)
                {
                    var vm = _treeListView.DataContext as MatrixConfigViewModel;
                    if (vm != null)
                    {
                        // Marking the event handled stops the double-click bubbling further once
                        // the edit command has run.
                        ea.Handled = true;
                        vm.EditNodeCommand.Execute();
                    }
                }
            };
        }
    }
}
