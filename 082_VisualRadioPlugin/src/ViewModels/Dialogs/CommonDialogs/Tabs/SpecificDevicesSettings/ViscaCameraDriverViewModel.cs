/*
 * Adapts the PTZ camera settings to Visca cameras by adding a full-manual flag beside the base
 * class's auto flags. Commands for state mode, iris, shutter and gain go to the driver on a
 * background task without waiting. The UI flags are set at once from the requested mode, not from
 * any reply from the camera. Every refresh of state mode, iris or shutter goes through one routine
 * that refreshes all three plus gain and then works out the full-manual flag.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
    public class ViscaCameraDriverViewModel : BasePtzCameraDriverViewModel
    {
        private bool _isFullManualMode;

        public ViscaCameraDriverViewModel(PluginConfig plugin_config, DeviceConfig device_config,
            ModelIdProvider id_provider, Func<Window> get_current_window_func) : base(plugin_config, device_config, id_provider,get_current_window_func)
        {
            // Full manual starts off until a state mode command or a refresh sets it.
            _isFullManualMode = false;
        }

        public bool IsFullManualMode
        {
            get => _isFullManualMode;
            set
            {
                if (value == _isFullManualMode)
                    return;
                _isFullManualMode = value;
                OnPropertyChanged();
            }
        }

        protected override void ExecuteCameraStateMode(StateMode state_mode)
        {
            // The driver call is started with Task.Run and not awaited, so the flags below change
            // without waiting for the camera.
            Task.Run(()=>DeviceDriver.SetStateMode(state_mode));

            switch (state_mode)
            {
                // Auto turns on full auto and both the iris and shutter auto flags. Manual turns
                // full auto off and full manual on while iris and shutter stay auto, which is the
                // same combination the refresh below reads as full manual. None changes no flags,
                // and any other value throws.
                case StateMode.Auto:
                    IsFullAutoMode = true;
                    IsFullManualMode = false;
                    IsIrisAutoMode = true;
                    IsShutterAutoMode = true;
                    break;
                case StateMode.Manual:
                    IsFullAutoMode = false;
                    IsFullManualMode = true;
                    IsIrisAutoMode = true;
                    IsShutterAutoMode = true;
                    break;
                case StateMode.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state_mode), state_mode, null);
            }
        }

        protected override void ExecuteSetIris(CameraIrisType type)
        {
            Task.Run(() => DeviceDriver.SetIris(type));

            switch (type)
            {
                case CameraIrisType.Up:
                case CameraIrisType.Auto:
                case CameraIrisType.Down:
                    break;
                case CameraIrisType.Manual:
                    // A manual iris leaves only the shutter in auto, so neither full mode applies.
                    // Up, Auto and Down change no flags here.
                    IsFullAutoMode = false;
                    IsFullManualMode = false;
                    IsIrisAutoMode = false;
                    IsShutterAutoMode = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        protected override void ExecuteSetShutter(CameraShutterType type)
        {
            Task.Run(() => DeviceDriver.SetShutter(type));

            switch (type)
            {
                case CameraShutterType.Up:
                case CameraShutterType.Auto:
                case CameraShutterType.Down:
                    break;
                case CameraShutterType.Manual:
                    // This mirrors the iris case: a manual shutter leaves only the iris in auto,
                    // so both full modes are turned off.
                    IsFullAutoMode = false;
                    IsFullManualMode = false;
                    IsIrisAutoMode = true;
                    IsShutterAutoMode = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        protected override void ExecuteSetGain(CameraGainType type)
        {
            // Gain commands change none of the mode flags.
            Task.Run(() => DeviceDriver.SetGain(type));
        }

        protected override void UpdateStateMode()
        {
            UpdateStateWithManualMode();
        }

        protected override void UpdateIrisState()
        {
            UpdateStateWithManualMode();
        }

        protected override void UpdateShutterState()
        {
            UpdateStateWithManualMode();
        }

        private void UpdateStateWithManualMode()
        {
            // The base refresh methods are called directly because the overrides of
            // UpdateStateMode, UpdateIrisState and UpdateShutterState all lead back into this
            // method. Calling them through the overrides would loop.
            base.UpdateStateMode();
            base.UpdateIrisState();
            base.UpdateShutterState();
            UpdateGainState();
            // Full manual is derived from the refreshed flags. For example, full auto off with
            // iris and shutter both auto gives true, while a manual iris or a manual shutter gives
            // false.
            IsFullManualMode = !IsFullAutoMode && IsIrisAutoMode && IsShutterAutoMode;
        }
    }
}
