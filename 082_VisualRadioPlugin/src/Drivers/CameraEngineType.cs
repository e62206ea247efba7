/*
 * Camera settings named by IDeviceDriver's SetSpeed, GetEngineValue and GetCustomValue. No values
 * are explicit, so the order sets the numbers: Pan is 0 and BlueGainValue is 21.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum CameraEngineType
    {
        Pan,
        Tilt,
        Zoom,
        Focus,
        StateMode,
        Iris,
        Shutter,
        Gain,
        Power,
        ZoomSpeed,
        ZoomValue,
        FocusSpeed,
        FocusValue,
        IrisValue,
        ApertureValue,
        WhiteBalance,
        ShutterValue,
        GainValue,
        WhiteBalanceValue,
        PresetSpeed,
        RedGainValue,
        BlueGainValue,
    }
}
