using System;
using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels.Dialogs
{
    /// <summary>
    /// Edits a sequence of an external condition: what an external action has, and when it runs
    /// against the element (execute type, offset and its kind, early completion).
    /// </summary>
    public class ActionSequenceEditorDialogViewModel : ExternalActionEditorDialogViewModel
    {
        public ActionSequenceEditorDialogViewModel(EditorDialogMode mode, ActionSequenceConfig model, PluginConfig plugin_config)
            : base(mode, model, plugin_config, null)
        {
        }

        public override bool HasTiming => true;

        public List<ExecuteType> ExecuteTypes { get; } = Enum.GetValues(typeof(ExecuteType)).Cast<ExecuteType>().ToList();

        public List<OffsetType> OffsetTypes { get; } = Enum.GetValues(typeof(OffsetType)).Cast<OffsetType>().ToList();

        public List<EarlyCompletionType> EarlyCompletionTypes { get; } = Enum.GetValues(typeof(EarlyCompletionType)).Cast<EarlyCompletionType>().Distinct().ToList();
    }
}
