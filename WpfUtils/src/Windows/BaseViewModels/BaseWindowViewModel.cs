using System;
using System.Windows;
using CommonUtils;

namespace WpfUtils.Windows.BaseViewModels
{
    /// <summary>
    /// View model of a window: its title, the window showing it and the native window that owns
    /// that window.
    /// </summary>
    public abstract class BaseWindowViewModel : BaseNotifier, IDisposable
    {
        public abstract string WindowTitle { get; set; }

        // Declared before CurrentWindow: Mono finds the base method of an override by reading the
        // base's methods in order, and reading CurrentWindow's fails where WPF is absent.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        // Kept as object: a field of WPF's Window type stops the class from loading where WPF is
        // absent (Mono), and with it every view model.
        private object _currentWindow;

        public virtual Window CurrentWindow
        {
            get { return (Window)_currentWindow; }
            set { _currentWindow = value; }
        }

        public IntPtr ParentWindow { get; set; }
    }
}
