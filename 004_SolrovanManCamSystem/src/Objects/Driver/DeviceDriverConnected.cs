namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The proxy (re)connected to the camera-control service.
    /// </summary>
    public delegate void DeviceDriverConnected();
}
