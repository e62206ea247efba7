namespace Solrovan.AirSchedule
{
    /// <summary>
    /// How a block ends, kept as the int value "RetrChanEnd" of the block's container (0 by
    /// default). Callers only cast it to and from int, so no member is named.
    /// </summary>
    public enum RetrBlockEnds
    {
    }
}
