/*
 * Shows modal settings dialogs chosen by view-model type. The two static ShowDialog overloads take
 * either a native window handle or a WPF window as the owner. Both forward to a single
 * DialogManager that is created on first use. Its table maps each of four view-model types to an
 * OK/Cancel dialog and to a factory that builds a new view on each call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PodCasts.Settings.ViewModels;
using PodCasts.Settings.ViewModels.YouTube;
using PodCasts.Settings.Views;
using PodCasts.Settings.Views.YouTube;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.BaseViews;
using WpfUtils.Windows.BaseViews.Dialogs;
using WpfUtils.Windows.Utils;

namespace PodCasts.Settings
{
    public static class SettingsDialogManager
    {
        public static Boolean? ShowDialog<T>(T dialog_view_model, IntPtr parent_window, Boolean restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        public static Boolean? ShowDialog<T>(T dialog_view_model, Window parent_window, Boolean restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        /// <summary>
        /// Lazy with default settings builds the manager only once, even when two threads call
        /// ShowDialog at the same time.
        /// </summary>
        private static readonly Lazy<DialogManager> _instance = new Lazy<DialogManager>(() => new DialogManager());

        private class DialogManager : BaseDialogManager
        {
            /// <summary>
            /// The main settings view is the only one created with CanFireOkCommandOnEnterKey set
            /// to false; the other three keep their defaults.
            /// </summary>
            public override Dictionary<Type, DialogInfo> ViewInfoDictionary { get; } = new Dictionary<Type, DialogInfo>
            {
                { typeof(MainSettingsViewModel),              new DialogInfo(DialogType.OkCancel, () => new MainSettingsView { CanFireOkCommandOnEnterKey = false }, true, true) },
                { typeof(AddYouTubePublishProfileViewModel),  new DialogInfo(DialogType.OkCancel, () => new AddYouTubePublishProfileView(), false, false) },
                { typeof(EditYouTubePublishProfileViewModel), new DialogInfo(DialogType.OkCancel, () => new EditYouTubePublishProfileView(), false, false) },
                { typeof(StringEditDialogViewModel),          new DialogInfo(DialogType.OkCancel, () => new StringEditDialogView(), false, false) }
            };
        }
    }
}
