namespace D3Model
{
    /// <summary>
    /// Where a media item's file is: its full path.
    /// </summary>
    public interface IFileLocation
    {
        string LocationPath { get; set; }
    }
}
