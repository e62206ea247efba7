/*
 * Adds text readouts of the emulated camera's pan, tilt, zoom and focus to the PTZ camera settings
 * view. All four readouts are filled when the camera values are initialised and when a full preset
 * is refreshed. After that, each driver callback refreshes only the readout that matches its
 * command. Pan and tilt are read from the active camera cast to EmulationCamera, while zoom and
 * focus come from the driver's engine values.
 */
using System;
using System.Windows;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Emulation;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
    public class EmulationCameraDriverViewModel : BasePtzCameraDriverViewModel
    {
        /// <summary>
        /// These fields hold the values already formatted as strings for display.
        /// </summary>
        private string _panValue;
        private string _tiltValue;
        private string _zoomValue;
        private string _focusValue;

        public EmulationCameraDriverViewModel(PluginConfig plugin_config, DeviceConfig device_config,
            ModelIdProvider id_provider, Func<Window> get_current_window_func) : base(plugin_config, device_config, id_provider, get_current_window_func)
        {
        }

        /// <summary>
        /// The cast throws if the driver's active camera is not an EmulationCamera.
        /// </summary>
        private EmulationCamera GetCamera => (EmulationCamera)DeviceDriver.GetActiveCamera();

        public string PanValue
        {
            get => _panValue;
            set
            {
                // An equal string raises no notification, so a callback that reports an unchanged
                // position does not update the bindings.
                if (value == _panValue)
                    return;
                _panValue = value;
                OnPropertyChanged();
            }
        }

        public string TiltValue
        {
            get => _tiltValue;
            set
            {
                if (value == _tiltValue)
                    return;
                _tiltValue = value;
                OnPropertyChanged();
            }
        }

        public string ZoomValue
        {
            get => _zoomValue;
            set
            {
                if (value == _zoomValue)
                    return;
                _zoomValue = value;
                OnPropertyChanged();
            }
        }

        public string FocusValue
        {
            get => _focusValue;
            set
            {
                if (value == _focusValue)
                    return;
                _focusValue = value;
                OnPropertyChanged();
            }
        }

        protected override void SetInitCameraValues()
        {
            // The base initialisation runs first, then the readouts are filled from the current
            // driver state.
            base.SetInitCameraValues();
            UpdateMoveValues();
            UpdateZoomValue();
            UpdateFocusValue();
        }

        protected override void UpdateFullPreset()
        {
            // A full preset refresh can move every axis, so all four readouts are read again after
            // the base refresh.
            base.UpdateFullPreset();
            UpdateMoveValues();
            UpdateZoomValue();
            UpdateFocusValue();
        }

        private void UpdateFocusValue()
        {
            // The Value of the engine value is shown as text through ToString.
            FocusValue = DeviceDriver.GetEngineValue(CameraEngineType.FocusValue).Value.ToString();
        }

        private void UpdateZoomValue()
        {
            ZoomValue = DeviceDriver.GetEngineValue(CameraEngineType.ZoomValue).Value.ToString();
        }

        private void UpdateMoveValues()
        {
            // Both axes are read again after any Move callback, because one move command can
            // change pan, tilt or both.
            PanValue = GetCamera.PanValue.Value.ToString();
            TiltValue = GetCamera.TiltValue.Value.ToString();
        }

        protected override void OnCallbackReceived(object sender, CmdResult e)
        {
            // The base handler runs first. Move, Zoom and Focus then each refresh their readout,
            // the other listed commands leave the readouts as they are, and a command value that
            // is not listed throws ArgumentOutOfRangeException.
            base.OnCallbackReceived(sender, e);

            switch (e.DeviceCommand)
            {
                case DeviceCommand.Move:
                    UpdateMoveValues();
                    return;
                case DeviceCommand.Zoom:
                    UpdateZoomValue();
                    return;
                case DeviceCommand.Focus:
                    UpdateFocusValue();
                    return;
                case DeviceCommand.Undefined:
                case DeviceCommand.Power:
                case DeviceCommand.StateMode:
                case DeviceCommand.Iris:
                case DeviceCommand.Shutter:
                case DeviceCommand.Gain:
                case DeviceCommand.WhiteBalance:
                case DeviceCommand.BLC:
                case DeviceCommand.SetCamera:
                case DeviceCommand.SetPreset:
                case DeviceCommand.StorePreset:
                case DeviceCommand.InCtlA:
                case DeviceCommand.InCtlB:
                case DeviceCommand.PanSpeed:
                case DeviceCommand.TiltSpeed:
                case DeviceCommand.ZoomSpeed:
                case DeviceCommand.FocusSpeed:
                case DeviceCommand.PresetSpeed:
                case DeviceCommand.Home:
                case DeviceCommand.RefreshCameraList:
                case DeviceCommand.RefreshPresetsList:
                case DeviceCommand.RedGain:
                case DeviceCommand.BlueGain:
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
