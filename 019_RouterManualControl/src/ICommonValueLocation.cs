namespace RouterManualControl
{
    /// <summary>
    /// The location (kind) of a value the matrix stores for its clients.
    /// </summary>
    public interface ICommonValueLocation
    {
        string LocationId { get; }
    }
}
