using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommonUtils.ModelProviders;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Types;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Common;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    /// <summary>
    /// Video mixer tab. Items is the live PluginConfig.Mixers collection; the selected mixer's
    /// inputs are added and deleted here.
    /// </summary>
    public class MixersSettingTabViewModel : BaseNamedModelTabEditorDialogViewModel<MixerConfig>,
        IModelCollectionViewModel<MixerConfig>
    {
        private readonly ModelIdProvider _idProvider;

        private MixerConfig _selectedItem;

        private VideoSourceConfig _selectedSource;

        public MixersSettingTabViewModel(string tab_header, PluginConfig config, ModelIdProvider id_provider) :
            base(tab_header)
        {
            _idProvider = id_provider;
            Items = config.Mixers;

            AddItemClickCommand = new RelayCommand(AddItemClick);
            DeleteItemClickCommand = new RelayCommand(DeleteItemClick, () => SelectedItem != null);
            AddSourceClickCommand = new RelayCommand(AddSourceClick, () => SelectedItem != null);
            DeleteSourceClickCommand = new RelayCommand(DeleteSourceClick, () => SelectedSource != null);
        }

        public List<MixerType> MixerTypes { get; } = Enum.GetValues(typeof(MixerType)).Cast<MixerType>().ToList();

        public ICommand AddSourceClickCommand { get; }

        public ICommand DeleteSourceClickCommand { get; }

        public override MixerConfig SelectedItem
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

        public VideoSourceConfig SelectedSource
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
            var cfg = new MixerConfig { Name = Resources.NewMixer, MixerType = MixerType.Vmix };
            cfg.Id = _idProvider.GenerateId(cfg);
            Items.Add(cfg);
            SelectedItem = cfg;
            HasChanges = true;
        }

        private void DeleteItemClick()
        {
            var config = SelectedItem;
            if (config is null || !Items.Contains(config)) return;

            MessageBoxHelper.AskToExecuteAction(Resources.DeleteMixerQuestion,
                () =>
                {
                    Items.Remove(config);
                    SelectedFirstItem();
                    HasChanges = true;
                });
        }

        private void AddSourceClick()
        {
            var source = new VideoSourceConfig();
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
