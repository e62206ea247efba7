/*
 * Manages the plugin-wide list of action sequences. It reuses the base list commands but brings
 * its own editor dialog and its own clone rules. Items is PluginConfig.ActionSequences itself, so
 * every add, edit, clone or delete changes the plugin configuration directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.Utils.EventManagers;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using System.Windows.Input;
using CommonUtils;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels.Dialogs;
using WpfUtils.Notifiers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels
{
    public sealed class ExternalActionConfigViewModel : BaseConfigViewModel<ActionSequenceConfig>
    {
        public ICommand CopyCommand { get; }

        private readonly PluginConfig _pluginConfig;
        private readonly ILocalEventManager _eventManager;
        private readonly Func<System.Windows.Window> _getCurrentWindow;

        public override ObservableCollection<ActionSequenceConfig> Items => _pluginConfig.ActionSequences;

        public ExternalActionConfigViewModel(PluginConfig plugin_config,
            ILocalEventManager event_manager, ModelIdProvider id_provider, Func<System.Windows.Window> get_current_window) : base(id_provider)
        {
            _pluginConfig = plugin_config;
            _eventManager = event_manager;
            _getCurrentWindow = get_current_window;
            CopyCommand = new RelayCommand(Copy, CanCopy);
            SelectedItem = Items.FirstOrDefault();
        }


        protected override void Edit()
        {
            // The base edit writes accepted changes into the existing sequence instance. Raising a
            // change for SimpleActions afterwards makes views bound to its action list refresh.
            // This notification is raised whether or not the dialog was accepted.
            base.Edit();
            SelectedItem.ManualFirePropertyChanged(nameof(ActionSequenceConfig.SimpleActions));
        }

        protected override ActionSequenceConfig UpdateModel(ActionSequenceConfig dst, ActionSequenceConfig src)
        {
            return ExternalActionConfigExtension.UpdateFrom(dst, src);
        }

        protected override bool ShowEditorDialog(ActionSequenceConfig model, EditorDialogMode mode)
        {
            // The editor dialog also receives the plugin configuration and the local event
            // manager.
            return VisualRadioDialogManager.ShowDialog(new ExternalActionEditorDialogViewModel(mode, model, 
                _pluginConfig, 
                _eventManager), 
                _getCurrentWindow(), false) == true;
        }

        protected override void Clone()
        {
            var item = SelectedItem;
            if (item == null) return;
            // This clone always appends the copy suffix to the name. Unlike the base clone, it
            // also renumbers the simple actions from 1 by position, so a clone of a sequence with
            // three actions gets action ids 1, 2 and 3 whatever ids the source used.
            var item_json = JsonConvert.DeserializeObject<ActionSequenceConfig>(JsonConvert.SerializeObject(item));
            item_json.Id = ModelIDProvider.GenerateId(item_json);
            item_json.Name = $"{item_json.Name} {Resources.TheCopy}";
            for (int i = 0; i < item_json.SimpleActions.Count; i++)
            {
                item_json.SimpleActions[i].Id = i +1;
            }

            Items.Add(item_json);
            SelectedItem = item_json;
            HasChanges = true;
        }

        private void Copy()
        {

        }

        /// <summary>
        /// Copy is enabled whenever a sequence is selected.
        /// </summary>
        private bool CanCopy()
        {
            return SelectedItem != null;
        }
    }
}
