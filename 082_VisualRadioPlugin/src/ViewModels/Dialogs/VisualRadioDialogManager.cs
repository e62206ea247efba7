using System;
using System.Collections.Generic;
using System.Windows;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels.Dialogs;
using VisualRadioPlugin.ViewModels.Dialogs.Configs;
using VisualRadioPlugin.Views;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.BaseViews.Dialogs;
using WpfUtils.Windows.Utils;

namespace VisualRadioPlugin.ViewModels.Dialogs
{
    /// <summary>
    /// Shows the plug-in's dialogs, owned by the host's window (by handle) or by another dialog.
    /// </summary>
    public static class VisualRadioDialogManager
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
            /// <summary>
            /// The settings dialog doesn't take Enter as OK, so that Enter in a tab's field doesn't
            /// close it.
            /// </summary>
            public override Dictionary<Type, DialogInfo> ViewInfoDictionary { get; } = new Dictionary<Type, DialogInfo>
            {
                { typeof(MainSettingsDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new MainSettingsDialogView { CanFireOkCommandOnEnterKey = false }, true, true) },
                { typeof(DeviceConnectionEditDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new DeviceConnectionEditDialogView(), false, false) },
                { typeof(PresetEditDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new PresetEditDialogView(), false, false) },
                { typeof(ActionSequenceEditorDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new ActionSequenceEditorDialogView(), true, true) },
                { typeof(ExternalActionEditorDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new ActionSequenceEditorDialogView(), true, true) },
                { typeof(StringEditDialogViewModel), new DialogInfo(DialogType.OkCancel, () => new StringEditDialogView(), false, false) }
            };
        }
    }
}
