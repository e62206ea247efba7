using System;
using System.Collections.Generic;
using System.Windows;
using MediaIntegration.ViewModels.ApiUsers;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViews;
using WpfUtils.Windows.Utils;

namespace MediaIntegration.ViewModels.Dialogs
{
    /// <summary>
    /// Shows the media integration dialogs. Their layouts are not in the tree: each dialog shows a
    /// plain view with its buttons.
    /// </summary>
    public static class MediaIntegrationDialogManager
    {
        public static bool? ShowDialog<T>(T dialog_view_model, Window parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        public static bool? ShowDialog<T>(T dialog_view_model, IntPtr parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        private static readonly Lazy<DialogManager> _instance = new Lazy<DialogManager>(() => new DialogManager());

        private class DialogManager : BaseDialogManager
        {
            public override Dictionary<Type, DialogInfo> ViewInfoDictionary { get; } = new Dictionary<Type, DialogInfo>
            {
                { typeof(ApiUsersViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), true, true) },
                { typeof(ApiUserScheduleEditorDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), false, false) },
                { typeof(SelectAllowedBlocksDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), true, true) }
            };
        }
    }
}
