/*
 * Publishing hosts shown through their Description text. StrEnumYoutube shares YouTube's value, so
 * both convert to "YouTube".
 */
using System.ComponentModel;
using PodCasts.Infrastructure.Converters;

namespace PodCasts.Infrastructure.Domain
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum HostingType
    {
        [Description("YouTube")] YouTube,
        [Description("VK")] Vk,
        [Description("Facebook")] Facebook,

        // Name 051 uses
        [Description("YouTube")] StrEnumYoutube = YouTube
    }
}
