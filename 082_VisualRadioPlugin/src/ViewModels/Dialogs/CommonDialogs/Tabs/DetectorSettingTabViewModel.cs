/*
 * Edits the plugin's detector list as one tab of the settings dialog. The item list is taken from
 * the config's detectors. Adding gives a new detector a generated id and selects it. Deleting
 * first warns about scenes that refer to the detector, then asks for confirmation. Any property
 * change on the selected detector marks the tab as changed.
 */
using System.ComponentModel;
using System.Linq;
using CommonUtils.ModelProviders;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Common;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    public class DetectorSettingTabViewModel : BaseNamedModelTabEditorDialogViewModel<DetectorConfig>,
        IModelCollectionViewModel<DetectorConfig>
    {
        private readonly PluginConfig _config;
        private readonly ModelIdProvider _idProvider;

        private DetectorConfig _selectedItem;
        
        /// <summary>
        /// The handler moves from the old item to the new one, so only the detector now selected
        /// can raise HasChanges and no item is subscribed twice; the Equals guard skips this when
        /// the same item is set again.
        /// </summary>
        public override DetectorConfig SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem)) return;
                if (_selectedItem != null)
                {
                    _selectedItem.PropertyChanged -= SelectedItemOnPropertyChanged;
                }

                _selectedItem = value;

                if (_selectedItem != null)
                {
                    _selectedItem.PropertyChanged += SelectedItemOnPropertyChanged;
                }
                OnPropertyChanged();
            }
        }

        private void SelectedItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HasChanges = true;
        }


        public DetectorSettingTabViewModel(string tab_header, PluginConfig config, ModelIdProvider id_provider) :
            base(tab_header)
        {
            _config = config;
            _idProvider = id_provider;

            Items = _config.Detectors;

            AddItemClickCommand = new RelayCommand(AddItemClick);
            DeleteItemClickCommand = new RelayCommand(DeleteItemClick, () => SelectedItem != null);
        }


        private void AddItemClick()
        {
            // The id is generated after the name is set, because the whole config object is passed
            // to the provider.
            DetectorConfig cfg = new DetectorConfig {Name = Properties.Resources.NewDetector};
            cfg.Id = _idProvider.GenerateId(cfg);

            Items.Add(cfg);
            SelectedItem = cfg;

            HasChanges = true;
        }

        private void DeleteItemClick()
        {
            var config = SelectedItem;
            if (config is null || !Items.Contains(config)) return;

            // Returns early when the check on the scenes that use this detector returns false.
            if (!MessageBoxHelper.AskToContinueIfErrors(Properties.Resources.ThisDetectorIsUsedInScenesDD,
                _config.GetRelationScenes(config)))
                return;


            // Removal, reselection and the change flag all run inside the action passed to the
            // prompt, so nothing changes unless that action runs.
            MessageBoxHelper.AskToExecuteAction(Properties.Resources.DeleteDetectorQuestion,
                () =>
                {
                    Items.Remove(config);
                    SelectedFirstItem();
                    HasChanges = true;
                });
        }
    }
}
