/*
 * Resolution choices shown through their Description labels via the enum converter. The Size
 * values run from 0 to 5 in order of size. Each alias shares its value and label with a Size
 * member, so either name converts to the same text.
 */
using System.ComponentModel;
using PodCasts.Infrastructure.Converters;

namespace PodCasts.Infrastructure.Domain
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum VideoResolution
    {
        [Description("360p")] Size360P,
        [Description("480p")] Size480P,
        [Description("720p")] Size720P,
        [Description("1080p")] Size1080P,
        [Description("1440p(2K)")] Size1440P,
        [Description("2160p(4K)")] Size2160P,

        // Names 051 uses
        [Description("360p")] LD = Size360P,
        [Description("480p")] VGA = Size480P,
        [Description("720p")] HD = Size720P,
        [Description("1080p")] FullHD = Size1080P,
        [Description("1440p(2K)")] QHD = Size1440P,
        [Description("2160p(4K)")] UHD = Size2160P
    }
}
