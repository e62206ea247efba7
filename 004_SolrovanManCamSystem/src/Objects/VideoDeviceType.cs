namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Kind of a schedule's video device, stored as its number (type).
    /// </summary>
    public enum VideoDeviceType
    {
        Camera,
        Player,
        ExternalSource,
        CameraControl
    }
}
