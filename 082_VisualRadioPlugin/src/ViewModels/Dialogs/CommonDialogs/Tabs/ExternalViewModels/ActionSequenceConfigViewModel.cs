/*
 * Lists the action sequences that belong to one external condition and lets the user add, edit,
 * clone, delete and reorder them through the shared list logic of BaseConfigViewModel. The list is
 * the condition's own SequenceConfigs collection, so every change goes straight into that
 * condition. Add and edit open a modal sequence editor that also receives the plugin
 * configuration.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels.Dialogs;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels
{
    public sealed class ActionSequenceConfigViewModel : BaseConfigViewModel<ActionSequenceConfig>
    {
        private readonly ExternalConditionConfig _externalCondition;
        private readonly Func<System.Windows.Window> _getCurrentWindow;

        public PluginConfig PluginConfig { get; }

        public override ObservableCollection<ActionSequenceConfig> Items => _externalCondition.SequenceConfigs;

        public ActionSequenceConfigViewModel(ExternalConditionConfig external_condition, PluginConfig plugin_config,
                ModelIdProvider id_provider, 
                Func<System.Windows.Window> get_current_window) : base(id_provider)
        {
            PluginConfig = plugin_config;
            _externalCondition = external_condition;
            _getCurrentWindow = get_current_window;
            // Items can be read here because it uses the condition assigned just above. An empty
            // collection leaves nothing selected, which disables edit, clone and delete.
            SelectedItem = Items.FirstOrDefault();
        }

        protected override ActionSequenceConfig UpdateModel(ActionSequenceConfig dst, ActionSequenceConfig src)
        {
            return ActionSequenceConfigExtensions.UpdateFrom(dst, src);
        }

        protected override bool ShowEditorDialog(ActionSequenceConfig model, EditorDialogMode mode)
        {
            // Only an explicit true from the dialog counts as accepted. False or null make the
            // base add or edit discard the change.
            return VisualRadioDialogManager.ShowDialog(new ActionSequenceEditorDialogViewModel(mode, model, PluginConfig),
                       _getCurrentWindow(), false) == true;
        }
    }
}
