namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The connection to the switcher was lost.
    /// </summary>
    public delegate void DeviceDisconnectedEventHandler();
}
