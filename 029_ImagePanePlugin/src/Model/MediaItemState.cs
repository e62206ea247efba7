namespace ImagePane.Plugin.Model
{
    /// <summary>
    /// Pending change of a picture in the image pane: added in this session (Inserted), removed
    /// (Deleted), stored and waiting to be relinked (Updated), failed to store (Faulted).
    /// </summary>
    public enum MediaItemState
    {
        NotChanged,
        Inserted,
        Deleted,
        Updated,
        Faulted
    }
}
