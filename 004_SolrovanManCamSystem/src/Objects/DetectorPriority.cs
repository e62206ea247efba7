namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Priority of a device map, stored as its number; a higher value wins.
    /// </summary>
    public enum DetectorPriority
    {
        Low,
        BelowMiddle,
        Middle,
        AboveMiddle,
        High
    }
}
