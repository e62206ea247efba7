using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using ValueXPlayer.Plugins.View;

namespace ValueXPlayer.Plugins.ViewModel
{
    /// <summary>
    /// Список X-плееров: the players of the ValueXPlayer factory (Constants.FactoryUID, reached
    /// through FactoryFarm) with their states. New and edited players come from
    /// ValueXPlayerConfigurationWindow; the factory does not tune a player, so an edited one is
    /// deleted and its edited copy created.
    /// </summary>
    public class ValueXPlayerWindowViewModel : DialogValidatableViewModelPosition
    {
        private readonly RemoteFactoryAdv<ValueXPlayerConfiguration, ValueXPlayerState, string, string> _factory;
        private ValueXPlayerConfiguration _selectedConfiguration;
        private DelegateCommand _addConfigurationCommand;
        private DelegateCommand _editConfigurationCommand;

        public ValueXPlayerWindowViewModel(IDialogWindow view, IValueContainer rootNode)
            : base(view, rootNode)
        {
            _factory = new RemoteFactoryAdv<ValueXPlayerConfiguration, ValueXPlayerState, string, string>();
            _factory.FactoryId = Constants.FactoryUID;
            _factory.ObjectChanged += ObjectChangedHandler;

            Configurations = new ObservableCollection<ValueXPlayerConfiguration>(_factory.GetObjects());
            foreach (var configuration in Configurations)
                configuration.ValueXPlayerState = _factory.GetObjState(configuration.UID);
        }

        public ObservableCollection<ValueXPlayerConfiguration> Configurations { get; private set; }

        public ValueXPlayerConfiguration SelectedConfiguration
        {
            get { return _selectedConfiguration; }
            set
            {
                if (SetProperty(ref _selectedConfiguration, value, () => SelectedConfiguration))
                    EditConfigurationCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand AddConfigurationCommand
        {
            get { return _addConfigurationCommand ?? (_addConfigurationCommand = new DelegateCommand(() => EditConfiguration(null))); }
        }

        public DelegateCommand EditConfigurationCommand
        {
            get
            {
                return _editConfigurationCommand ?? (_editConfigurationCommand = new DelegateCommand(
                    () => EditConfiguration(SelectedConfiguration), () => SelectedConfiguration != null));
            }
        }

        private void EditConfiguration(ValueXPlayerConfiguration configuration)
        {
            var dialog = new ValueXPlayerConfigurationWindowViewModel(new ValueXPlayerConfigurationWindow(), RootConfigurationNode, configuration, Configurations);
            if (!dialog.ShowDialog(ViewCore))
                return;

            if (configuration != null)
            {
                if (!_factory.DeleteObject(configuration.UID))
                    return;
                Configurations.Remove(configuration);
            }
            if (!string.IsNullOrEmpty(_factory.CreateObject(dialog.XPlayerConfiguration)))
                Configurations.Add(dialog.XPlayerConfiguration);
        }

        private void ObjectChangedHandler(string uid, ValueXPlayerState state)
        {
            var configuration = Configurations.FirstOrDefault(o => o.UID == uid);
            if (configuration != null)
                configuration.ValueXPlayerState = state;
        }

        public override void CloseWindow(bool DialogResult)
        {
            _factory.ObjectChanged -= ObjectChangedHandler;
            _factory.Dispose();
            base.CloseWindow(DialogResult);
        }
    }
}
