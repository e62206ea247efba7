/*
 * Audio codecs; the member name is written to the renderer command line.
 */
using System.ComponentModel;

namespace PodCasts.Infrastructure.Domain
{
    public enum AudioCodec
    {
        [Description("AAC")] Aac
    }
}
