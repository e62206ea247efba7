/*
 * Video privacy choices whose display text is read from the same-named Resources strings on each
 * conversion, so it follows the current UI culture.
 */
using System.ComponentModel;
using PodCasts.Infrastructure.Converters;

namespace PodCasts.Infrastructure.YouTube
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum PrivacyStatus
    {
        [LocalizedDescription("Private", typeof(Properties.Resources))]
        Private,

        [LocalizedDescription("Unlisted", typeof(Properties.Resources))]
        Unlisted,

        [LocalizedDescription("Public", typeof(Properties.Resources))]
        Public
    }
}
