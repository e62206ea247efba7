namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Gain step (Up, Down) or mode (Auto, Manual).
    /// </summary>
    public enum CameraGainType
    {
        Up,
        Down,
        Auto,
        Manual
    }
}
