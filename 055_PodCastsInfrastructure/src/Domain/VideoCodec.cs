using System.ComponentModel;

namespace PodCasts.Infrastructure.Domain
{
    /// <summary>
    /// Only H.264 is offered for video.
    /// </summary>
    public enum VideoCodec
    {
        [Description("MPEG4/AVC")] H264
    }
}
