using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.BaseViews;

namespace WpfUtils.Windows.Utils
{
    /// <summary>
    /// Shows a view model as a modal dialog: the view that ViewInfoDictionary gives for its type, in
    /// a window with the dialog's buttons, owned by a WPF window or a native window handle.
    /// </summary>
    public abstract class BaseDialogManager
    {
        private readonly Dictionary<Type, Rect> _positions = new Dictionary<Type, Rect>();

        public abstract Dictionary<Type, DialogInfo> ViewInfoDictionary { get; }

        public bool? ShowDialog<T>(T dialog_view_model, IntPtr parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            var window = CreateWindow(dialog_view_model, restore_window_position);
            dialog_view_model.ParentWindow = parent_window;
            if (parent_window != IntPtr.Zero)
                new WindowInteropHelper(window).Owner = parent_window;
            return ShowWindow(dialog_view_model, window, restore_window_position);
        }

        public bool? ShowDialog<T>(T dialog_view_model, Window parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            var window = CreateWindow(dialog_view_model, restore_window_position);
            window.Owner = parent_window;
            return ShowWindow(dialog_view_model, window, restore_window_position);
        }

        private Window CreateWindow(BaseWindowViewModel view_model, bool restore_window_position)
        {
            var info = ViewInfoDictionary[view_model.GetType()];
            var view = info.ViewFactory();

            var window = new Window
            {
                Title = view_model.WindowTitle,
                DataContext = view_model,
                SizeToContent = info.Resizable ? SizeToContent.Manual : SizeToContent.WidthAndHeight,
                ResizeMode = info.Resizable ? ResizeMode.CanResize : ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (view.IconUri != null)
                window.Icon = BitmapFrame.Create(view.IconUri);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            var editor = view_model as BaseEditorDialogViewModel;
            if (editor != null)
            {
                buttons.Children.Add(new Button { Content = "OK", Command = editor.OkCommand, IsDefault = view.CanFireOkCommandOnEnterKey, MinWidth = 75 });
                if (info.DialogType == DialogType.OkCancel)
                    buttons.Children.Add(new Button { Content = "Cancel", Command = editor.CancelCommand, IsCancel = true, MinWidth = 75 });
            }

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(view);
            window.Content = panel;

            Rect position;
            if (info.SavePosition && restore_window_position && _positions.TryGetValue(view_model.GetType(), out position))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = position.Left;
                window.Top = position.Top;
                window.Width = position.Width;
                window.Height = position.Height;
            }

            view_model.CurrentWindow = window;
            return window;
        }

        private bool? ShowWindow(BaseWindowViewModel view_model, Window window, bool restore_window_position)
        {
            var info = ViewInfoDictionary[view_model.GetType()];
            var editor = view_model as BaseEditorDialogViewModel;
            if (editor != null)
                window.Closing += (s, e) => e.Cancel = !editor.CanCloseWindow;
            if (info.SavePosition)
                window.Closing += (s, e) => _positions[view_model.GetType()] = new Rect(window.Left, window.Top, window.Width, window.Height);
            return window.ShowDialog();
        }
    }
}
