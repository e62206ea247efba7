namespace D3Model
{
    /// <summary>
    /// Technical data of a media item's file. No caller reads any of it (NDB.MediaItem gives null).
    /// </summary>
    public interface IMediaInfo
    {
    }
}
