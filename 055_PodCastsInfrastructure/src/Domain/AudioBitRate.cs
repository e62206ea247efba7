/*
 * Audio bit rates whose numbers are the kbps figures, written as integers to the renderer's
 * bit-rate argument.
 */
using System.ComponentModel;
using PodCasts.Infrastructure.Converters;

namespace PodCasts.Infrastructure.Domain
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum AudioBitRate
    {
        [Description("Undefined")] None = 0,
        [Description("128kbps")] K128 = 128,
        [Description("192kbps")] K192 = 192,
        [Description("256kbps")] K256 = 256,
        [Description("320kbps")] K320 = 320,
        [Description("384kbps")] K384 = 384,

        // Names 051 uses
        [Description("Undefined")] Copy = None,
        /// <summary>
        /// Each alias repeats its target's value and text, so any name gives the same output.
        /// </summary>
        [Description("256kbps")] Mb_256 = K256
    }
}
