namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    /// <summary>
    /// Direction of a Panasonic speed command: below 50 (Left), 50 (Stop) or above 50 (Right).
    /// </summary>
    public enum SpeedType
    {
        Left,
        Stop,
        Right
    }
}
