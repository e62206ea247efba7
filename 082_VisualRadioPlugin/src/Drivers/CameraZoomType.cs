namespace VisualRadioPlugin.Drivers
{
    /// <summary>
    /// In is zero, so a default zoom value reads as In.
    /// </summary>
    public enum CameraZoomType
    {
        In,
        Out,
        Stop,

        // The emulation camera's names of zooming in and out.
        Increment = In,
        Decrement = Out
    }
}
