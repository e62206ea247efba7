namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// A camera engine whose speed or value a driver sets and reports.
    /// </summary>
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
        WhiteBalance
    }
}
