/*
 * Settings tab that hosts two child view models, one for external actions and one for external
 * conditions. Both use the same plugin config, id provider and lazy window accessor; only the
 * action view model also gets the event manager. The tab's own load, check and save steps do
 * nothing, and its change state comes from the children.
 */
using JetBrains.Annotations;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    public class ExternalActionSettingTabViewModel : BaseTabEditorDialogViewModel
    {
        public override string WindowTitle { get; set; }

        public ExternalActionConfigViewModel ExternalActionConfigViewModel { get; }
        public ExternalConditionConfigViewModel ExternalConditionConfigViewModel { get; }
        public ExternalActionSettingTabViewModel(string tab_header, [NotNull] PluginConfig plugin_config,
            ILocalEventManager event_manager, [NotNull] ModelIdProvider id_provider) :
            base(tab_header)
        {
            // The window is given as a lambda, so each child reads the tab's current window when
            // it needs it.
            ExternalActionConfigViewModel =
                new ExternalActionConfigViewModel(plugin_config, event_manager, id_provider, () => CurrentWindow);
            ExternalConditionConfigViewModel =
                new ExternalConditionConfigViewModel(plugin_config, id_provider, () => CurrentWindow);
        }
       

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
        /// <summary>
        /// Only the getter is overridden, so the tab reports changes whenever either child has
        /// them, whatever value the base flag holds.
        /// </summary>
        public override bool HasChanges => 
            ExternalActionConfigViewModel.HasChanges || 
            ExternalConditionConfigViewModel.HasChanges;
    }
}
