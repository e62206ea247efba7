namespace Solrovan
{
    /// <summary>
    /// Picture format of a video media item (IMediaElem.VideoFmt).
    /// </summary>
    public class VideoFormat
    {
        public int Width;
        public int Height;
        public double FrameRate;
    }
}
