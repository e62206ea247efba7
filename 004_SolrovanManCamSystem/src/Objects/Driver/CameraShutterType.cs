namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Shutter step (Up, Down) or mode (Auto, Manual).
    /// </summary>
    public enum CameraShutterType
    {
        Up,
        Down,
        Auto,
        Manual
    }
}
