namespace storm.controls
{
    /// <summary>How ExternalStatusFilter joins its conditions.</summary>
    public enum SplitType
    {
        AND,
        OR
    }
}
