namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// White balance mode (Auto, Manual), colour temperature step (High, Low) or preset (3200K, 5600K).
    /// </summary>
    public enum CameraWhiteBalanceType
    {
        High,
        Low,
        Auto,
        Manual,
        P3200K,
        P5600K
    }
}
