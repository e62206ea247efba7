namespace Solrovan.Actions
{
    /// <summary>
    /// Identity and texts of an action.
    /// </summary>
    public interface IActionDescription
    {
        string UID { get; }
        string Title { get; }
        string Description { get; }
    }
}
