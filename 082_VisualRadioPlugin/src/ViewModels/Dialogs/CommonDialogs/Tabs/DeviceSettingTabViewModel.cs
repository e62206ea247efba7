/*
 * Settings tab for camera devices. It wraps each device config in a driver view model built by the
 * factory. Add and edit go through a connection dialog and write straight into the plugin config's
 * device list, which is why the save step has nothing left to do. Selecting an item starts a
 * background connect if the driver is missing or off. Scene requests that change the active
 * source, received through the local event manager, refresh which devices are in the current scene
 * and which is active. Disposing releases every driver and the event subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using JetBrains.Annotations;
using CommonUtils;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings;
using VisualRadioPlugin.ViewModels.Dialogs.Configs;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    public class DeviceSettingTabViewModel : BaseTabEditorDialogViewModel, ILocalEventSubscriber
    {
        /// <summary>
        /// The plugin config is changed in place: its Devices list is edited directly by add, edit
        /// and delete.
        /// </summary>
        private readonly PluginConfig _pluginConfig;
        private readonly ModelIdProvider _idProvider;
        private readonly ILocalEventManager _eventManager;
        private BasePtzCameraDriverViewModel _selectedItem;
        public override string WindowTitle { get; set; }

        public ICommand AddItemClickCommand { get; }

        public ICommand DeleteItemClickCommand { get; }
        public ICommand ShowConnectionSettingsCommand { get; set; }


        public ObservableCollection<BasePtzCameraDriverViewModel> Items { get; }

        /// <summary>
        /// Selecting an item also runs ActualizeDriver, so each selection change can start a
        /// connection for the new item.
        /// </summary>
        public BasePtzCameraDriverViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem)) return;

                if (_selectedItem?.DeviceConfig != null)
                {
                    _selectedItem.DeviceConfig.PropertyChanged -= SelectedItemOnPropertyChanged;
                }


                _selectedItem = value;

                if (_selectedItem?.DeviceConfig != null)
                {
                    _selectedItem.DeviceConfig.PropertyChanged += SelectedItemOnPropertyChanged;
                }

                ActualizeDriver();
                OnPropertyChanged();
            }
        }

        private void SelectedItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HasChanges = true;
        }

        /// <summary>
        /// Connect runs on the thread pool, so the UI thread is not blocked; nothing happens if the
        /// driver exists and is already on.
        /// </summary>
        private void ActualizeDriver()
        {
            if (SelectedItem == null) return;

            if (SelectedItem.DeviceDriver == null || !SelectedItem.IsOn)
            {
                Task.Run(() => SelectedItem.Connect());
            }
        }

        public DevicePresetConfig SelectedPreset { get; set; }

        /// <summary>
        /// Scene state taken once from the state component in the constructor; it is read again on
        /// every update, so later scene changes are seen.
        /// </summary>
        private readonly SceneState _sceneState;


        public string LocalSubscriberName => nameof(DeviceSettingTabViewModel);


        public void OnLocalEvent(ILocalEvent incoming)
        {
            // Events of any other type are ignored; the scene update is moved off the calling
            // thread.
            if (!(incoming is SceneActionEvent evt)) return;
            Task.Run(() => OnSceneAction(evt));
        }

        private void OnSceneAction(SceneActionEvent evt)
        {
            // Only requests to change the active source refresh the items; responses and other
            // actions are skipped.
            if (evt.Action != SceneRequestActionType.ChangeActiveSource ||
                evt.Type != LocalEventType.Request)
                return;
            UpdateItemsFromSceneState();
        }

        private void UpdateItemsFromSceneState()
        {
            var sceneSources = _sceneState?.SceneConfig?.Sources;
            // With no scene, or a scene without sources, every item is cleared to not-in-scene and
            // inactive.
            if (sceneSources is null || sceneSources.Count == 0)
            {
                foreach (var item in Items)
                {
                    item.ContainsInScene = false;
                    item.IsActive = false;
                }

                return;
            }


            // Sources without a device id model are skipped. For example, sources with device ids
            // 3 and 5 and an active source on device 5 give item 3 ContainsInScene true and
            // IsActive false, item 5 both true, and every other item both false.
            var deviceIds = sceneSources.Select(x => x.DeviceIdModel)
                .Where(x => x != null)
                .Select(x => x.Id)
                .ToList();
            // Falls back to 0 when no source matches the active source id or that source has no
            // device.
            var activeDeviceId = sceneSources.FirstOrDefault(x => x.Id == _sceneState.ActiveSourceId)
                ?.DeviceIdModel?.Id ?? 0;

            foreach (var basePtzCameraDriverViewModel in Items)
            {
                var deviceId = basePtzCameraDriverViewModel.DeviceConfig.Id;
                basePtzCameraDriverViewModel.ContainsInScene = deviceIds.Contains(deviceId);
                basePtzCameraDriverViewModel.IsActive = activeDeviceId == deviceId;
            }
        }

        public DeviceSettingTabViewModel([NotNull] string tab_header,
            [NotNull] PluginConfig plugin_config,
            [NotNull] ModelIdProvider id_provider,
            [NotNull] StateComponent state_component,
            [NotNull] ILocalEventManager event_manager) : base(tab_header)
        {
            _pluginConfig = plugin_config;
            _idProvider = id_provider;
            _eventManager = event_manager;
            _sceneState = state_component.SceneState;

            // One driver view model is built for each existing device config, in the config's
            // order.
            Items = new ObservableCollection<BasePtzCameraDriverViewModel>(_pluginConfig.Devices
                .Select(BuildBasePtzCameraDriverViewModel));

            // Selection comes before the scene update, and the subscription comes last, so scene
            // events arrive only after Items is filled.
            SelectedFirstItem();
            UpdateItemsFromSceneState();

            AddItemClickCommand = new RelayCommand(AddItem);

            DeleteItemClickCommand = new RelayCommand(DeleteItem, () => SelectedItem != null);

            ShowConnectionSettingsCommand = new RelayCommand(ShowEditItemDialog, () => SelectedItem != null);
            _eventManager.Subscribe(this);
        }


        private void AddItem()
        {
            // A null config lets the dialog create a new device; cancelling or closing it leaves
            // everything unchanged.
            var dialog = new DeviceConnectionEditDialogViewModel(_pluginConfig.Devices, null);
            if (VisualRadioDialogManager.ShowDialog(dialog, CurrentWindow) != true) return;

            var cfg = dialog.DeviceConfigModel;
            // The id is generated before the config is added to the device list or wrapped in a
            // driver.
            cfg.Id = _idProvider.GenerateId(cfg);
            _pluginConfig.Devices.Add(cfg);
            var model = BuildBasePtzCameraDriverViewModel(cfg);
            Items.Add(model);

            // Selecting the new model also starts its connection through ActualizeDriver.
            SelectedItem = model;
            HasChanges = true;
        }

        [NotNull]
        private BasePtzCameraDriverViewModel BuildBasePtzCameraDriverViewModel(
            [NotNull] DeviceConfig config)
        {
            // The window is passed as a lambda, so the driver reads CurrentWindow each time it
            // needs it, not when it is built.
            return PtzCameraDriverViewModelFactory.Build(_pluginConfig, config, _idProvider, () => CurrentWindow);
        }

        private void DeleteItem()
        {
            var config = SelectedItem?.DeviceConfig;
            // Returns if nothing is selected or the config is no longer in the plugin's device
            // list.
            if (config is null || !_pluginConfig.Devices.Contains(config)) return;
            // Two checks run in order: scenes that use the device, then external actions; either
            // one can stop the delete.
            if (!MessageBoxHelper.AskToContinueIfErrors(Properties.Resources.ThisDeviceIsUsedInScenesDD,
                _pluginConfig.GetRelationScenes(config)))
                return;
            if (!MessageBoxHelper.AskToContinueIfErrors(Properties.Resources.ThisDeviceIsUsedInExternalActionsDD,
                _pluginConfig.GetRelationExternalActions(config)))
                return;


            MessageBoxHelper.AskToExecuteAction(Properties.Resources.DeleteDeviceQuestion,
                () =>
                {
                    _pluginConfig.Devices.Remove(config);
                    // The driver is disposed while SelectedItem still points to it; after removal,
                    // SelectedFirstItem picks a remaining item so the deleted one cannot stay
                    // selected.
                    SelectedItem.Dispose();
                    Items.Remove(SelectedItem);
                    SelectedFirstItem();
                    HasChanges = true;
                });
        }

        private void ShowEditItemDialog()
        {
            var oldConfig = SelectedItem.DeviceConfig;
            // The dialog works on a clone, so cancelling leaves the live config and its driver
            // untouched.
            var editingConfig = oldConfig.CloneConfig();

            var dialog = new DeviceConnectionEditDialogViewModel(_pluginConfig.Devices, editingConfig);
            if (VisualRadioDialogManager.ShowDialog(dialog, CurrentWindow) != true) return;

            // An unchanged result returns early, which avoids dropping and rebuilding a working
            // driver.
            if (oldConfig.EqualConfig(editingConfig)) return;

            // A changed device is replaced, not updated in place: the old driver is disposed and a
            // new one is built. The config keeps its id, so scenes and external actions still
            // refer to it.
            _pluginConfig.Devices.Remove(oldConfig);
            SelectedItem.Dispose();
            Items.Remove(SelectedItem);
            editingConfig.Id = oldConfig.Id;
            
            // Built after the id is restored, so the new driver gets the device's original id.
            var newItem = BuildBasePtzCameraDriverViewModel(editingConfig);

            _pluginConfig.Devices.Add(editingConfig);
            Items.Add(newItem);


            SelectedItem = newItem;
            HasChanges = true;
        }


        /// <summary>
        /// Loading only resets the selection, since Items already reflects the plugin config.
        /// </summary>
        protected override void ModelToViewModel()
        {
            SelectedFirstItem();
        }

        /// <summary>
        /// No validation is done here; the connection dialog has already accepted each config
        /// before it was stored.
        /// </summary>
        protected override bool CheckViewModel()
        {
            return true;
        }

        /// <summary>
        /// Nothing to write: add, edit and delete have already updated the plugin config.
        /// </summary>
        protected override bool ViewModelToModel()
        {
            return true;
        }


        protected override void Dispose(bool disposing)
        {
            // Drivers and the event subscription are released only on an explicit Dispose, not
            // from a finalizer.
            base.Dispose(disposing);
            if (!disposing) return;
            foreach (var item in Items)
            {
                item.Dispose();
            }

            _eventManager.Unsubscribe(this);
        }

        private void SelectedFirstItem()
        {
            // Picks the first device by name, e.g. "Cam A" before "Cam B"; with no items it sets
            // null, which drops the property handler on the old item.
            SelectedItem = Items.OrderBy(x => x.DeviceConfig.Name).FirstOrDefault();
        }
    }
}
