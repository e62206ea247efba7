using System;
using System.Collections.Generic;
using System.Windows;
using BroadcastBL.UI.ViewModels.Dialogs.BroadcastReleases;
using BroadcastBL.UI.ViewModels.Dialogs.Broadcasts;
using BroadcastBL.UI.ViewModels.Dialogs.BroadcastTemplates;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViews;
using WpfUtils.Windows.Utils;

namespace BroadcastBL.UI.ViewModels.Dialogs
{
    /// <summary>
    /// Shows the BroadcastBL dialogs, owned by a host window (by handle) or by another dialog.
    /// Their layouts are not in the tree: each dialog shows a plain view with its buttons.
    /// </summary>
    public static class BroadcastDialogManager
    {
        public static bool? ShowDialog<T>(T dialog_view_model, IntPtr parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        public static bool? ShowDialog<T>(T dialog_view_model, Window parent_window, bool restore_window_position = true)
            where T : BaseWindowViewModel
        {
            return _instance.Value.ShowDialog(dialog_view_model, parent_window, restore_window_position);
        }

        private static readonly Lazy<DialogManager> _instance = new Lazy<DialogManager>(() => new DialogManager());

        private class DialogManager : BaseDialogManager
        {
            public override Dictionary<Type, DialogInfo> ViewInfoDictionary { get; } = new Dictionary<Type, DialogInfo>
            {
                { typeof(BroadcastExtendedEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), true, true) },
                { typeof(BroadcastSelectorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), true, true) },
                { typeof(BroadcastTemplateEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), false, true) },
                { typeof(BroadcastReleaseEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), true, true) }
            };
        }
    }
}
