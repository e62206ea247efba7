/*
 * Video codec choice; Avc shares H264's value and description.
 */
using System.ComponentModel;

namespace PodCasts.Infrastructure.Domain
{
    public enum VideoCodec
    {
        [Description("MPEG4/AVC")] H264,

        // Name 051 uses
        [Description("MPEG4/AVC")] Avc = H264
    }
}
