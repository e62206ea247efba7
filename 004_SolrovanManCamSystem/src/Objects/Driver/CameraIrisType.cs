namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Iris step (Up, Down) or mode (Auto, Manual).
    /// </summary>
    public enum CameraIrisType
    {
        Up,
        Down,
        Auto,
        Manual
    }
}
