using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels
{
    /// <summary>
    /// Editor for the external conditions. A condition's fields are edited in place in the tab;
    /// the action sequences of the selected condition have their own editor.
    /// </summary>
    public sealed class ExternalConditionConfigViewModel : BaseConfigViewModel<ExternalConditionConfig>
    {
        private readonly PluginConfig _pluginConfig;
        private readonly Func<System.Windows.Window> _getCurrentWindow;
        private ActionSequenceConfigViewModel _sequences;

        public ExternalConditionConfigViewModel(PluginConfig plugin_config, ModelIdProvider id_provider,
            Func<System.Windows.Window> get_current_window) : base(id_provider)
        {
            _pluginConfig = plugin_config;
            _getCurrentWindow = get_current_window;
            SelectedItem = Items.FirstOrDefault();
        }

        public override ObservableCollection<ExternalConditionConfig> Items => _pluginConfig.ExternalConditions;

        public List<ExternalConditionType> ConditionTypes { get; } = Enum.GetValues(typeof(ExternalConditionType)).Cast<ExternalConditionType>().ToList();

        public List<BlockMediaType> BlockMediaTypes { get; } = Enum.GetValues(typeof(BlockMediaType)).Cast<BlockMediaType>().ToList();

        public List<MediaType> MediaTypes { get; } = Enum.GetValues(typeof(MediaType)).Cast<MediaType>().ToList();

        /// <summary>
        /// The sequences of the selected condition, null with none selected.
        /// </summary>
        public ActionSequenceConfigViewModel Sequences
        {
            get => _sequences;
            private set
            {
                _sequences = value;
                OnPropertyChanged();
            }
        }

        public override ExternalConditionConfig SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                base.SelectedItem = value;
                Sequences = value == null ? null : new ActionSequenceConfigViewModel(value, _pluginConfig, ModelIDProvider, _getCurrentWindow);
            }
        }

        protected override ExternalConditionConfig UpdateModel(ExternalConditionConfig dst, ExternalConditionConfig src)
        {
            dst.Id = src.Id;
            dst.Name = src.Name;
            dst.Type = src.Type;
            dst.Group = src.Group;
            dst.Priority = src.Priority;
            dst.BlockMediaType = src.BlockMediaType;
            dst.BlockAttribute = src.BlockAttribute;
            dst.ElementMediaType = src.ElementMediaType;
            dst.ElementAttribute = src.ElementAttribute;
            dst.SequenceConfigs = src.SequenceConfigs;
            return dst;
        }

        /// <summary>
        /// A condition has no dialog of its own: a new one is named and then edited in the tab.
        /// </summary>
        protected override bool ShowEditorDialog(ExternalConditionConfig model, EditorDialogMode mode)
        {
            if (mode == EditorDialogMode.Add)
                model.Name = Resources.NewCondition;
            return true;
        }
    }
}
