/*
 * Edits the broadcasts of one network and their template positions in a dialog, loading them
 * through a model manager taken from BroadcastModelManagerBuilder. On construction it fills the
 * network list, picks the first network, loads its broadcasts together with every broadcast named
 * by its template positions, and selects the first one not marked Delete. Selecting a broadcast
 * refills BroadcastTemplates from the full _templates list, and _templates is what gets saved.
 * Adds and deletes only change lists in memory or ModelState markers. Nothing is written until
 * ViewModelToModel hands both collections to the manager, after CheckViewModel requires a
 * non-blank name on every broadcast.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using static BroadcastBL.Model.AppModel;
using BroadcastBL.Model.Helpers;
using BroadcastBL.Model.Managers;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.Model.Models;
using BroadcastBL.Model.Models.Positions;
using BroadcastBL.UI.ViewModels.Dialogs.BroadcastReleases;
using BroadcastBL.UI.ViewModels.Dialogs.BroadcastTemplates;
using CommonUtils.Collections;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Notifiers;

namespace BroadcastBL.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastExtendedEditorViewModel : BaseEditorDialogViewModel
    {
        private readonly IBroadcastModelManager _modelManager;
        private IBroadcast _selectedBroadcast;
        private BroadcastTemplatePosition _selectedTemplate;

        private int _selectedNetworkId;
        /// <summary>
        /// Holds every template position loaded for the network plus those added here, while
        /// BroadcastTemplates shows only the selected broadcast's share. It stays null if nothing
        /// loads; AddTemplate creates it on demand and saving substitutes an empty list.
        /// </summary>
        private List<BroadcastTemplatePosition> _templates;

        public override string WindowTitle { get; set; }

        public ICommand AddBroadcastCommand { get; private set; }
        public ICommand DeleteBroadcastCommand { get; private set; }

        public ICommand AddTemplateCommand { get; private set; }
        public ICommand EditTemplateCommand { get; private set; }
        public ICommand DeleteTemplateCommand { get; private set; }

        public ICommand ShowReleasesCommand { get; private set; }

        public int SelectedNetworkId
        {
            get { return _selectedNetworkId; }
            set
            {
                if (value == _selectedNetworkId) return;
                _selectedNetworkId = value;
                OnPropertyChanged("SelectedNetworkId");
            }
        }

        public IBroadcast SelectedBroadcast
        {
            get { return _selectedBroadcast; }
            set
            {
                // Setting null clears the selection but leaves BroadcastTemplates untouched, since
                // the refill below runs only for a non-null broadcast.
                if (Equals(value, _selectedBroadcast)) return;
                _selectedBroadcast = value;
                if (_selectedBroadcast != null)
                {
                    UpdateBroadcastTemplates();
                }
                OnPropertyChanged("SelectedBroadcast");
            }
        }

        private void UpdateBroadcastTemplates()
        {
            BroadcastTemplates.Clear();
            if (SelectedBroadcast == null || _templates == null) return;
            // The visible list is cleared first so switching broadcasts never piles up rows;
            // templates are matched to the broadcast by Id, not by reference.
            _templates.Where(x => x.Broadcast.Id == SelectedBroadcast.Id).ToList().ForEach(BroadcastTemplates.Add);
        }

        public BroadcastTemplatePosition SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                if (Equals(value, _selectedTemplate)) return;
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");
            }
        }

        /// <summary>
        /// Each entry pairs a network id (Key, used as SelectedNetworkId) with its display text.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> Networks { get; } = new ObservableCollection<KeyValuePair<int, string>>();
        public TrulyObservableCollection<IBroadcast> Broadcasts { get; } = new TrulyObservableCollection<IBroadcast>();
        public TrulyObservableCollection<BroadcastTemplatePosition> BroadcastTemplates { get; } = new TrulyObservableCollection<BroadcastTemplatePosition>();

        public BroadcastExtendedEditorViewModel()
        {
            _modelManager = BroadcastModelManagerBuilder.Invoke();
            Initialize();
        }

        private void Initialize()
        {
            
            WindowTitle = Properties.Resources.str_BroadcastEditViewTitle;

            AddBroadcastCommand = new RelayCommand(AddBroadcast);
            DeleteBroadcastCommand = new RelayCommand(DeleteBroadcast, CanDeleteBroadcast);
            ShowReleasesCommand = new RelayCommand(ShowReleases);

            AddTemplateCommand = new RelayCommand(AddTemplate);
            EditTemplateCommand = new RelayCommand(EditTemplate, CanEditTemplate);
            DeleteTemplateCommand = new RelayCommand(DeleteTemplate, CanDeleteTemplate);

            // If the manager returns no networks, or an empty set, Initialize stops here with all
            // lists empty and _templates null.
            Networks.Clear();
            Broadcasts.Clear();
            BroadcastTemplates.Clear();

            var networks = _modelManager.GetNetworks();
            if (networks == null) return;
            networks.ToList().ForEach(Networks.Add);

            if (!Networks.Any()) return;

            SelectedNetworkId = Networks.First().Key;

            // A null result from the manager becomes an empty list so the template broadcasts can
            // still be appended.
            var broadcast = _modelManager.GetBroadcasts(SelectedNetworkId, false)?.ToList() ?? new List<IBroadcast>();
            _templates = _modelManager.GetTemplatePositions(SelectedNetworkId)?.ToList();
            // Broadcasts that are known only through a template are merged in so every template's
            // broadcast is listed; Distinct then drops entries that occur in both sources.
            if(_templates != null) broadcast.AddRange(_templates.Select(x => x.Broadcast));
            broadcast.Distinct().ToList().ForEach(Broadcasts.Add);
            // Null when every loaded broadcast is marked Delete or none were loaded.
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);

        }

        private void AddBroadcast()
        {
            var broadcast_name = "New broadcast";
            //Если существует такое название, то добавили номер в конце
            if (Broadcasts.Any(x => x.Name == broadcast_name))
            {
                var base_name = broadcast_name;
                var i = 1;
                do
                {
                    // For example, if "New broadcast" and "New broadcast 1" exist, i = 1 is taken,
                    // so the loop moves on to "New broadcast 2".
                    broadcast_name = $"{base_name} {i++}";
                } while (Broadcasts.Any(x => x.Name == broadcast_name));
            }

            var broadcast = new Broadcast
            {
                Name = broadcast_name,
                NetworkId = SelectedNetworkId,
                DurationDefault = TimeSpan.FromMinutes(10)
            };
            // The Create marker tells DeleteBroadcast it can drop this broadcast outright, and
            // tells the manager to insert it on save.
            broadcast.ModelState = ModelStateEnum.Create;

            Broadcasts.Add(broadcast);
            SelectedBroadcast = broadcast;
        }

        private void DeleteBroadcast()
        {
            if (SelectedBroadcast == null) return;
            // A broadcast created in this session has nothing stored yet, so it is removed from
            // the list with its templates; a stored one is only marked Delete and stays listed
            // until saved.
            if (SelectedBroadcast.ModelState == ModelStateEnum.Create)
            {
                _templates?.RemoveAll(x => x.Broadcast == SelectedBroadcast);
                Broadcasts.Remove(SelectedBroadcast);
            }
            else
            {
                SelectedBroadcast?.SetModelState(ModelStateEnum.Delete);
            }
            // A broadcast marked Delete stays in Broadcasts and is still passed to
            // UpdateBroadcasts, but is skipped when a new selection is chosen.
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);
        }

        private void ShowReleases()
        {
            // The releases dialog needs the concrete Broadcast type; for any other IBroadcast this
            // does nothing.
            var broadcast = SelectedBroadcast as Broadcast;
            if (broadcast == null) return;
            BroadcastDialogManager.ShowDialog(new BroadcastReleaseEditorViewModel(broadcast), CurrentWindow, false);
        }

        private bool CanDeleteBroadcast() { return SelectedBroadcast != null; }

        private void AddTemplate()
        {
            if (SelectedBroadcast == null) return;

            // Both BroadcastId and the Broadcast reference are set, so the Id filter in
            // UpdateBroadcastTemplates and the reference match in DeleteBroadcast both find it. It
            // starts today and has no end date.
            var template = new BroadcastTemplatePosition
            {
                BroadcastId = SelectedBroadcast.Id,
                Broadcast = SelectedBroadcast,
                StartDate = DateTime.Now.Date,
                EndDate = null,
                Duration = TimeSpan.FromMinutes(10)
            };

            var result = BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(template), CurrentWindow, true);
            // ShowDialog yields a nullable bool; on anything but true the new template is
            // discarded and neither list changes.
            if (result != true) return;

            // It is marked Create and added both to the list that is saved and to the list that is
            // shown.
            template.SetModelState(ModelStateEnum.Create);
            (_templates ?? (_templates = new List<BroadcastTemplatePosition>())).Add(template);
            BroadcastTemplates.Add(template);
            SelectedTemplate = template;
        }

        private void EditTemplate()
        {
            if (SelectedTemplate == null) return;

            // A copy of the selected template is taken first because the dialog edits the selected
            // object itself.
            var template_clone = new BroadcastTemplatePosition().UpdateModel(SelectedTemplate);

            var result = !BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(SelectedTemplate), CurrentWindow, true);
            if (result != true) return;

            SelectedTemplate.UpdateModel(template_clone);
        }

        private bool CanEditTemplate() { return SelectedTemplate != null; }

        private void DeleteTemplate()
        {
            // The deleted template stays in both lists with the Delete marker so the manager
            // receives it; the selection moves to the first visible template not marked Delete.
            SelectedTemplate?.SetModelState(ModelStateEnum.Delete);
            SelectedTemplate = BroadcastTemplates.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);
        }

        private bool CanDeleteTemplate() { return SelectedTemplate != null; }

        /// <summary>
        /// Left empty because all loading happens in Initialize, called from the constructor.
        /// </summary>
        protected override void ModelToViewModel()
        {
            
        }

        protected override bool CheckViewModel()
        {
            // Broadcasts marked Delete are checked too, so every listed broadcast needs a
            // non-blank name.
            return Broadcasts.ToList().All(CheckBroadcast);
        }

        private bool CheckBroadcast(IBroadcast broadcast)
        {
            return !string.IsNullOrWhiteSpace(broadcast.Name);
        }

        protected override bool ViewModelToModel()
        {
            // Because && short-circuits, template positions are saved only when UpdateBroadcasts
            // returns true.
            return _modelManager.UpdateBroadcasts(Broadcasts) && _modelManager.UpdateTemplatePositions(_templates ?? new List<BroadcastTemplatePosition>());
        }
    }
}
