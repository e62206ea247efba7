using System;
using MdbHistoryBrowser.ViewModels;
using Solrovan.Practices.Prism.Extender.View;
using Xunit;

namespace PrismExtender.Tests
{
    /// <summary>
    /// 046's dialog view model through a dialog of the program, 076's add-condition dialog, with a
    /// view of the test's own (its WPF window does not run under Mono).
    /// </summary>
    public class ViewModelTests
    {
        class FakeWindow : IDialogWindow
        {
            public object DataContext { get; set; }
            public event EventHandler Closed;
            public Action Shown;

            public void Show() { }
            public void ShowDialog(object owner) { Shown?.Invoke(); }

            public void Close()
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void OkIsRefusedWhileNoFieldIsChosenAndClosesWithTrueOnceOneIs()
        {
            var view = new FakeWindow();
            var vm = new AddFilterViewModel(view, new FilterTreeNode());
            Assert.False(vm.OkCommand.CanExecute());
            // Closing the window itself, or Cancel, gives false.
            view.Shown = () => view.Close();
            Assert.False(vm.ShowDialog(null));
            view.Shown = () => vm.CancelCommand.Execute();
            Assert.False(vm.ShowDialog(null));

            // The field the user picks in the dialog's list.
            vm.SelectedTreeNode = new MenuItemTreeNode(new MenuItemSelf<Type>("UserName"));
            Assert.True(vm.OkCommand.CanExecute());
            view.Shown = () => vm.OkCommand.Execute();
            Assert.True(vm.ShowDialog(null));
        }
    }
}
