namespace RouterManualControl
{
    /// <summary>
    /// A stored value's full path: its location, a backslash and its id.
    /// </summary>
    public interface ICommonValueLocationPath : ICommonValueLocation
    {
        string LocationPath { get; }
    }
}
