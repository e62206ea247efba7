/*
 * Commands a device can be asked to run. Undefined is 0 and is the default, and each later member
 * counts up from 1 (Power) to 25 (BlueGain).
 */
namespace VisualRadioPlugin.Drivers
{
    public enum DeviceCommand
    {
        Undefined = 0,
        Power,
        Move,
        Zoom,
        StateMode,
        Iris,
        Shutter,
        Gain,
        Focus,
        WhiteBalance,
        BLC,
        SetCamera,
        SetPreset,
        StorePreset,
        InCtlA,
        InCtlB,
        PanSpeed,
        TiltSpeed,
        ZoomSpeed,
        FocusSpeed,
        PresetSpeed,
        Home,
        RefreshCameraList,
        RefreshPresetsList,
        RedGain,
        BlueGain
    }
}
