/*
 * Specialises the PTZ camera settings for Panasonic cameras. Presets are created and edited
 * through a dialog that sets a name and a playback speed. Refreshing the state mode also refreshes
 * iris, gain and white balance, and refreshing iris also refreshes the shutter. Choosing Auto or
 * Manual iris switches the shutter's auto flag to match, so the two controls move together.
 */
using System;
using System.Linq;
using System.Windows;
using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Panasonic;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.ViewModels.Dialogs.Configs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
    public class PanasonicCameraDriverViewModel : BasePtzCameraDriverViewModel
    {
        private readonly ModelIdProvider _idProvider;
        private readonly Func<Window> _getCurrentWindowFunc;

        public PanasonicCameraDriverViewModel(PluginConfig plugin_config, DeviceConfig device_config,
            ModelIdProvider id_provider, Func<Window> get_current_window_func) : base(plugin_config, device_config, id_provider, get_current_window_func)
        {
            _idProvider = id_provider;
            _getCurrentWindowFunc = get_current_window_func;
        }

        protected override void AddPreset()
        {
            // The dialog starts with the first available preset speed, or 0 when the speed list is
            // missing or empty. The default name is the current date and time in the general
            // format.
            var vm = new PresetEditDialogViewModel(Resources.AddCameraPreset, PresetSpeedList, PresetSpeedList?.FirstOrDefault() ?? 0, DateTime.Now.ToString("G"));
            
            if (VisualRadioDialogManager.ShowDialog(vm, _getCurrentWindowFunc(), false) != true)
                return;

            // The new preset config gets a fresh id. Its preset is built by the factory from the
            // device config and cast to the Panasonic type. The driver saves the preset before the
            // name and speed from the dialog are written to it.
            DevicePresetConfig presetConfig = new DevicePresetConfig();
            presetConfig.Id = _idProvider.GenerateId(presetConfig);
            PanasonicCameraPreset preset = (PanasonicCameraPreset)DevicePresetFactory.Build(DeviceConfig);
            presetConfig.Preset = preset;
            DeviceDriver.SavePreset(presetConfig.Preset);
            preset.Name = vm.Name;
            preset.PlaybackSpeed = vm.SelectedSpeed;

            // The preset is added to the device's list and then selected, so the view shows the
            // new entry.
            DeviceConfig.Presets.Add(presetConfig);
            SelectedPreset = presetConfig;
        }

        protected override void EditPreset()
        {
            // The dialog opens with the preset's current speed and name. On acceptance both values
            // are written into the same preset object.
            var preset = (PanasonicCameraPreset)SelectedPreset.Preset;
            var vm = new PresetEditDialogViewModel(Resources.EditCameraPreset, PresetSpeedList, preset.PlaybackSpeed, preset.Name)
            {
                WindowTitle = Resources.EditCameraPreset,
            };
            if (VisualRadioDialogManager.ShowDialog(vm, _getCurrentWindowFunc(), false) != true)
                return;

            preset.PlaybackSpeed = vm.SelectedSpeed;
            preset.Name = vm.Name;

            //Нужно обновить отображаемое имя
            SelectedPreset.ManualFirePropertyChanged(nameof(BL.Models.Configs.DeviceConfigs.DevicePresetConfig.NameView));
        }

        protected override void ExecuteSetIris(CameraIrisType type)
        {
            // The base handling runs first. Auto and Manual then set IsShutterAutoMode to match,
            // Up and Down change no flags, and any other value throws.
            base.ExecuteSetIris(type);
            switch (type)
            {
                case CameraIrisType.Auto:
                    IsShutterAutoMode = true;
                    break;
                case CameraIrisType.Manual:
                    IsShutterAutoMode = false;
                    break;
                case CameraIrisType.Up:
                case CameraIrisType.Down:
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        protected override void UpdateStateMode()
        {
            // After the base refresh, iris, gain and white balance are refreshed too. The iris
            // refresh also refreshes the shutter through the override below.
            base.UpdateStateMode();
            UpdateIrisState();
            UpdateGainState();
            UpdateWhiteBalanceState();
        }

        protected override void UpdateIrisState()
        {
            base.UpdateIrisState();
            UpdateShutterState();
        }
    }
}
