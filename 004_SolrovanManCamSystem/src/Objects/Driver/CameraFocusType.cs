namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Focus step (Up, Down, Stop) or mode (Auto, Manual).
    /// </summary>
    public enum CameraFocusType
    {
        None = 0,
        Up,
        Down,
        Auto,
        Manual,
        Stop
    }
}
