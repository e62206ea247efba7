namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// Whether the media item of a history group is still in the database; Unknown until asked.
    /// </summary>
    public enum PhStateInDB
    {
        Unknown,
        Undefined = Unknown,
        Exists,
        Deleted,
    }
}
