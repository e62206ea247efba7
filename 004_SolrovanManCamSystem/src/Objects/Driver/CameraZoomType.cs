namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Zoom direction, or stop.
    /// </summary>
    public enum CameraZoomType
    {
        In,
        Out,
        Stop
    }
}
