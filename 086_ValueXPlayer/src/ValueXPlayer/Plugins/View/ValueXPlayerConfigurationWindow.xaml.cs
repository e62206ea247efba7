/*
 * Code-behind for two WPF windows, the configuration editor and the configurator window, each
 * implementing IDialogWindow and IView by forwarding to the matching Window members. ShowDialog
 * accepts any owner object and runs the window modally. The explicit interface members route Show,
 * Close, Closed and DataContext to the base Window, so view-models can drive the window through
 * the interfaces alone. The configurator window also turns a double-click on its grid into its
 * view-model's edit command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solrovan.Practices.Prism.Extender.View;
using ValueXPlayer.Plugins.ViewModel;

namespace ValueXPlayer.Plugins.View
{
    /// <summary>
    /// Interaction logic for ValueXPlayerConfigurationWindow.xaml
    /// </summary>
    public partial class ValueXPlayerConfigurationWindow : Window, IDialogWindow, IView
    {
        public ValueXPlayerConfigurationWindow()
        {
            InitializeComponent();

        }

        public void ShowDialog(object owner)
        {
            // An owner that is not a Window leaves the dialog without an owner instead of
            // throwing.
            Owner = owner as Window;
            base.ShowDialog();
        }

        void Solrovan.Practices.Prism.Extender.View.IDialogWindow.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Handlers added through the interface are attached to Window.Closed, so a view-model
        /// subscribing via IDialogWindow is told of the real close.
        /// </summary>
        event EventHandler Solrovan.Practices.Prism.Extender.View.IDialogWindow.Closed
        {
            add
            {
                base.Closed += value;
            }
            remove
            {
                base.Closed -= value;
            }
        }

        void Solrovan.Practices.Prism.Extender.View.IDialogWindow.Close()
        {
            base.Close();
        }

        object Solrovan.Practices.Prism.Extender.View.IView.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }
    }

    /// <summary>
    /// Interaction logic for ValueXPlayerWindow.xaml
    /// </summary>
    public partial class ValueXPlayerWindow : Window, IDialogWindow, IView
    {
        public ValueXPlayerWindow()
        {
            InitializeComponent();
        }

        private void _dgConfiguration_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The view-model is looked up from this window on each double-click. Without one, or
            // while the command cannot execute, the click does nothing.
            var model = Solrovan.Practices.Prism.Extender.ViewModel.DialogViewHelper.GetViewModel<ValueXPlayerWindowViewModel>(this);
            if (model == null)
                return;

            if (model.EditConfigurationCommand.CanExecute())
                model.EditConfigurationCommand.Execute();
        }


        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            base.ShowDialog();
        }

        void Solrovan.Practices.Prism.Extender.View.IDialogWindow.Show()
        {
            base.Show();
        }

        event EventHandler Solrovan.Practices.Prism.Extender.View.IDialogWindow.Closed
        {
            add
            {
                base.Closed += value;
            }
            remove
            {
                base.Closed -= value;
            }
        }

        void Solrovan.Practices.Prism.Extender.View.IDialogWindow.Close()
        {
            base.Close();
        }

        object Solrovan.Practices.Prism.Extender.View.IView.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }
    }
}
