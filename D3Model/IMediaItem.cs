namespace D3Model
{
    /// <summary>
    /// A media item: its database row, its file and its media info.
    /// </summary>
    public interface IMediaItem
    {
        IDbItem DbItem { get; set; }
        IFileLocation Location { get; set; }
        IMediaInfo MediaInfo { get; }
    }
}
