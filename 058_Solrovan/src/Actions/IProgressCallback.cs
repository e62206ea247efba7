namespace Solrovan.Actions
{
    /// <summary>
    /// Progress of a long operation: texts, a position between From and To, and the way to cancel it.
    /// </summary>
    public interface IProgressCallback
    {
        string Status { get; set; }
        string Title { get; set; }
        string Text { get; set; }
        double From { get; set; }
        double To { get; set; }
        double Position { get; set; }
        double Progress { get; }
        ICancellable Cancellable { get; set; }
    }
}
