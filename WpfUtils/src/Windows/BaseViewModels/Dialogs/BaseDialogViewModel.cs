using System;
using System.Windows;
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Base of the dialog view models: the title, the window that shows the dialog, and its
    /// closing with a result (DialogResult; CloseRequest tells the window).
    /// </summary>
    public abstract class BaseDialogViewModel : BaseNotifier
    {
        private object _currentWindow;

        protected BaseDialogViewModel()
        {
            CancelCommand = new RelayCommand(() => Close(false));
        }

        public abstract string WindowTitle { get; set; }

        /// <summary>The window showing this dialog, set by whoever shows it.</summary>
        public virtual Window CurrentWindow
        {
            get { return (Window)_currentWindow; }
            set { _currentWindow = value; }
        }

        public ICommand CancelCommand { get; }

        public bool? DialogResult { get; private set; }

        public event EventHandler CloseRequest;

        protected void Close(bool? result)
        {
            DialogResult = result;
            CloseRequest?.Invoke(this, EventArgs.Empty);
        }
    }
}
