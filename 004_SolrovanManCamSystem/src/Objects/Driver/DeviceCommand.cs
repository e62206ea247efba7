namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The command a driver reports a result for; Undefined when a reply names none.
    /// </summary>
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
        Home,
        RefreshCameraList,
        RefreshPresetsList
    }
}
