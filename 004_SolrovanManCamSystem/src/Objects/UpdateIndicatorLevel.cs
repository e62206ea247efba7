namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A detector's level for its indicator.
    /// </summary>
    public delegate void UpdateIndicatorLevel(DeviceDetector detector, int value);
}
