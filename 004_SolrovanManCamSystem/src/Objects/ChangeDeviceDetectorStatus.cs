namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A detector's signal state changed.
    /// </summary>
    public delegate void ChangeDeviceDetectorStatus(DeviceDetector detector);
}
