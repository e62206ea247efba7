using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Common;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    /// <summary>
    /// Scene tab. Items is the live PluginConfig.Scenes collection; the selected scene's sources
    /// (mixer input, camera and its default preset) are added and deleted here.
    /// </summary>
    public class ScenesSettingTabViewModel : BaseNamedModelTabEditorDialogViewModel<SceneConfig>,
        IModelCollectionViewModel<SceneConfig>
    {
        private readonly ModelIdProvider _idProvider;

        private SceneConfig _selectedItem;

        private SceneSourceConfig _selectedSource;

        public ScenesSettingTabViewModel(string tab_header, PluginConfig config, ModelIdProvider id_provider) :
            base(tab_header)
        {
            _idProvider = id_provider;
            Items = config.Scenes;
            Mixers = config.Mixers;
            Devices = config.Devices;

            AddItemClickCommand = new RelayCommand(AddItemClick);
            DeleteItemClickCommand = new RelayCommand(DeleteItemClick, () => SelectedItem != null);
            AddSourceClickCommand = new RelayCommand(AddSourceClick, () => SelectedItem != null);
            DeleteSourceClickCommand = new RelayCommand(DeleteSourceClick, () => SelectedSource != null);
        }

        public ObservableCollection<MixerConfig> Mixers { get; }

        public ObservableCollection<DeviceConfig> Devices { get; }

        public List<SceneSourceType> SourceTypes { get; } = Enum.GetValues(typeof(SceneSourceType)).Cast<SceneSourceType>().Distinct().ToList();

        public ICommand AddSourceClickCommand { get; }

        public ICommand DeleteSourceClickCommand { get; }

        public override SceneConfig SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem)) return;
                if (_selectedItem != null)
                    _selectedItem.PropertyChanged -= SelectedItemOnPropertyChanged;
                _selectedItem = value;
                if (_selectedItem != null)
                    _selectedItem.PropertyChanged += SelectedItemOnPropertyChanged;
                SelectedSource = null;
                OnPropertyChanged();
            }
        }

        public SceneSourceConfig SelectedSource
        {
            get => _selectedSource;
            set
            {
                if (Equals(value, _selectedSource)) return;
                _selectedSource = value;
                OnPropertyChanged();
            }
        }

        private void SelectedItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HasChanges = true;
        }

        private void AddItemClick()
        {
            var cfg = new SceneConfig { Name = Resources.NewScene, MixerId = Mixers.FirstOrDefault()?.Id ?? 0 };
            cfg.Id = _idProvider.GenerateId(cfg);
            Items.Add(cfg);
            SelectedItem = cfg;
            HasChanges = true;
        }

        private void DeleteItemClick()
        {
            var config = SelectedItem;
            if (config is null || !Items.Contains(config)) return;

            MessageBoxHelper.AskToExecuteAction(Resources.DeleteSceneQuestion,
                () =>
                {
                    Items.Remove(config);
                    SelectedFirstItem();
                    HasChanges = true;
                });
        }

        private void AddSourceClick()
        {
            var source = new SceneSourceConfig();
            source.Id = _idProvider.GenerateId(source);
            SelectedItem.Sources.Add(source);
            SelectedSource = source;
            HasChanges = true;
        }

        private void DeleteSourceClick()
        {
            SelectedItem.Sources.Remove(SelectedSource);
            SelectedSource = null;
            HasChanges = true;
        }
    }
}
