/*
 * White balance choices for IDeviceDriver's SetWhiteBalance and GetWhiteBalance.
 * EnumToDescriptionConverter is attached to the type, and each member carries a description
 * attribute.
 */
using System.ComponentModel;
using VisualRadioPlugin.Converters;
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.Drivers
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum CameraWhiteBalanceType
    {
        [Description("High")]
        High,

        [Description("Low")]
        Low,

        [Description("Indoor")]
        Indoor,

        [Description("Outdoor")]
        Outdoor,

        /// <summary>
        /// Auto, Manual and ColorTemperature take localized text from Resources, while the other
        /// members keep fixed English text.
        /// </summary>
        [LocalizedDescription("Auto", typeof(Resources))]
        Auto,

        [LocalizedDescription("Manual", typeof(Resources))]
        Manual,

        [LocalizedDescription("ColorTemperature", typeof(Resources))]
        ColorTemperature,

        /// <summary>
        /// The gain steps begin at RGainUp, value 7, counting from High at 0.
        /// </summary>
        [Description("R Gain Up")]
        RGainUp,

        [Description("R Gain Down")]
        RGainDown,

        [Description("B Gain Up")]
        BGainUp,

        [Description("B Gain Down")]
        BGainDown
    }
}
