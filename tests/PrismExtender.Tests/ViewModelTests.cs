using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.Practices.Prism.Commands;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using Xunit;

namespace PrismExtender.Tests
{
    public class ViewModelTests
    {
        class FakeWindow : IDialogWindow
        {
            public object DataContext { get; set; }
            public event EventHandler Closed;
            public Action Shown;
            public bool IsClosed;

            public void Show() { }
            public void ShowDialog(object owner) { Shown?.Invoke(); }

            public void Close()
            {
                IsClosed = true;
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A dialog with one required field, whose OK is enabled as the program's dialogs enable
        /// theirs (081 DialogPropertyTreeNode, 086 ValueXPlayerConfigurationWindowViewModel).
        /// </summary>
        class NameDialog : DialogValidatableViewModel
        {
            private string _name;

            public NameDialog(IDialogWindow view) : base(view) { }

            [Required(ErrorMessage = "Name is required")]
            public string Name
            {
                get { return _name; }
                set { SetPropertyAndValidate(ref _name, value, () => Name); }
            }

            public override DelegateCommand OkCommand
            {
                get
                {
                    return _okCommand ?? (_okCommand = new DelegateCommand(() => CloseWindow(true), () => !HasError && Validate()));
                }
            }
        }

        [Fact]
        public void InvalidPropertyReportsErrorUntilFixed()
        {
            var view = new FakeWindow();
            var vm = new NameDialog(view) { Name = "x" };
            Assert.Same(vm, view.DataContext);

            vm.Name = "";
            Assert.Equal("Name is required", vm["Name"]);

            vm.Name = "Studio 1";
            Assert.Null(vm["Name"]);
        }

        [Fact]
        public void OkIsRefusedWhileInvalidAndClosesWithTrueOnceValid()
        {
            var view = new FakeWindow();
            var vm = new NameDialog(view);
            Assert.False(vm.OkCommand.CanExecute());

            vm.Name = "Studio 1";
            Assert.True(vm.OkCommand.CanExecute());
            view.Shown = () => vm.OkCommand.Execute();
            Assert.True(vm.ShowDialog(null));
            Assert.True(view.IsClosed);
        }

        [Fact]
        public void ClosingTheWindowItselfGivesFalse()
        {
            var view = new FakeWindow();
            var vm = new NameDialog(view) { Name = "Studio 1" };
            view.Shown = () => view.Close();

            Assert.False(vm.ShowDialog(null));
        }
    }
}
