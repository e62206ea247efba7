namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Raised when the switch logic cuts from one device map to another (the old one may be null).
    /// </summary>
    public delegate void SwitchView(DeviceMap oldActiveDevice, DeviceMap freshActiveDevice);
}
