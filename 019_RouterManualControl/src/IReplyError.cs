namespace RouterManualControl
{
    /// <summary>
    /// An error the matrix answered a request with.
    /// </summary>
    public interface IReplyError
    {
        string Text { get; }
    }
}
