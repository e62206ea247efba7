namespace VisualRadioPlugin.Drivers
{
    /// <summary>
    /// In is zero, so a default zoom value reads as In.
    /// </summary>
    public enum CameraZoomType
    {
        In,
        Out,
        Stop
    }
}
