using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels.Dialogs
{
    /// <summary>
    /// Edits an action sequence in place (the caller hands in a copy): its name, whether it is on
    /// the main screen, and its simple actions, each a type and its parameters as JSON. With an
    /// event manager the sequence can be run from the dialog.
    /// </summary>
    public class ExternalActionEditorDialogViewModel : BaseEditorDialogViewModel
    {
        private readonly ILocalEventManager _eventManager;

        private SimpleActionConfig _selectedAction;

        public ExternalActionEditorDialogViewModel(EditorDialogMode mode, ActionSequenceConfig model, PluginConfig plugin_config,
            ILocalEventManager event_manager)
        {
            Model = model;
            PluginConfig = plugin_config;
            _eventManager = event_manager;
            WindowTitle = mode == EditorDialogMode.Add ? Resources.ExternalActions : $"{Resources.ExternalActions}: {model.Name}";

            AddActionCommand = new RelayCommand(AddAction);
            DeleteActionCommand = new RelayCommand(DeleteAction, () => SelectedAction != null);
            ExecuteCommand = new RelayCommand(Execute, () => _eventManager != null && CheckViewModel());
            SelectedAction = Model.SimpleActions.FirstOrDefault();
        }

        public sealed override string WindowTitle { get; set; }

        public ActionSequenceConfig Model { get; }

        public PluginConfig PluginConfig { get; }

        /// <summary>
        /// The condition's sequences also say when they run against the element.
        /// </summary>
        public virtual bool HasTiming => false;

        public List<SimpleActionType> SimpleActionTypes { get; } = Enum.GetValues(typeof(SimpleActionType)).Cast<SimpleActionType>().ToList();

        public ICommand AddActionCommand { get; }

        public ICommand DeleteActionCommand { get; }

        public ICommand ExecuteCommand { get; }

        public SimpleActionConfig SelectedAction
        {
            get => _selectedAction;
            set
            {
                if (Equals(value, _selectedAction)) return;
                _selectedAction = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ActionType));
                OnPropertyChanged(nameof(ActionParamsJson));
            }
        }

        /// <summary>
        /// A new type starts with empty parameters.
        /// </summary>
        public SimpleActionType ActionType
        {
            get => SelectedAction?.Type ?? default(SimpleActionType);
            set
            {
                if (SelectedAction == null || value == SelectedAction.Type) return;
                SelectedAction.Type = value;
                ActionParamsJson = "{}";
                OnPropertyChanged();
            }
        }

        public string ActionParamsJson
        {
            get => SelectedAction?.ActionParamsJson;
            set
            {
                if (SelectedAction == null) return;
                SelectedAction.ActionParamsJson = value;
                SelectedAction.ActionParams = null;
                OnPropertyChanged();
            }
        }

        private void AddAction()
        {
            var action = new SimpleActionConfig { Id = Model.SimpleActions.Select(x => x.Id).DefaultIfEmpty().Max() + 1, ActionParamsJson = "{}" };
            Model.SimpleActions.Add(action);
            SelectedAction = action;
        }

        private void DeleteAction()
        {
            Model.SimpleActions.Remove(SelectedAction);
            SelectedAction = Model.SimpleActions.FirstOrDefault();
        }

        private void Execute()
        {
            _eventManager.FireEvent(new ExecuteSpecificActionSequenceEvent(this, LocalEventType.Request, Model, null, Guid.NewGuid()));
        }

        protected override void ModelToViewModel()
        {
        }

        /// <summary>
        /// A name, and parameters that read as their action type's.
        /// </summary>
        protected override bool CheckViewModel()
        {
            if (string.IsNullOrWhiteSpace(Model.Name))
                return false;

            try
            {
                foreach (var action in Model.SimpleActions)
                    action.DeserializeActionParams();
            }
            catch (Exception)
            {
                return false;
            }

            return Model.SimpleActions.All(x => x.ActionParams != null);
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
