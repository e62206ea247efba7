/*
 * Encoding settings read by the cut-list builder and the renderer command line. Only Resolution,
 * FrameRate and AudioBitRate can be set; the rest are read-only.
 */
namespace PodCasts.Infrastructure.Domain
{
    public interface IVideoEncodingTemplate
    {
        VideoResolution Resolution { get; set; }

        uint Width { get; }

        uint Height { get; }

        double FrameRate { get; set; }

        VideoCodec VideoCodec { get; }

        VideoBitRate VideoBitRate { get; }

        AudioCodec AudioCodec { get; }

        AudioBitRate AudioBitRate { get; set; }

        Solrovan.AspectRatio AspectRatio { get; }

        uint Rate { get; }

        int AudioChannels { get; }

        string Description { get; }
    }
}
