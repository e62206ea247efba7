using System;
using System.Windows;
using System.Windows.Interop;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BroadcastBL.UI.ViewModels.Dialogs
{
    /// <summary>
    /// Shows a BroadcastBL dialog view model in a window titled by it, owned by a host window
    /// (by handle) or by another dialog; the view model's closing closes the window with its
    /// result.
    /// </summary>
    public static class BroadcastDialogManager
    {
        public static bool? ShowDialog(BaseDialogViewModel view_model, IntPtr owner_window)
        {
            var window = CreateWindow(view_model);
            new WindowInteropHelper(window).Owner = owner_window;
            view_model.CloseRequest += (s, e) => window.DialogResult = view_model.DialogResult;
            return window.ShowDialog();
        }

        /// <summary>
        /// A modal dialog gives its result; one that is not modal is shown and gives null.
        /// </summary>
        public static bool? ShowDialog(BaseDialogViewModel view_model, Window owner_window, bool modal)
        {
            var window = CreateWindow(view_model);
            window.Owner = owner_window;
            if (!modal)
            {
                view_model.CloseRequest += (s, e) => window.Close();
                window.Show();
                return null;
            }
            view_model.CloseRequest += (s, e) => window.DialogResult = view_model.DialogResult;
            return window.ShowDialog();
        }

        private static Window CreateWindow(BaseDialogViewModel view_model)
        {
            var window = new Window
            {
                Title = view_model.WindowTitle,
                DataContext = view_model,
                Content = view_model,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            view_model.CurrentWindow = window;
            return window;
        }
    }
}
