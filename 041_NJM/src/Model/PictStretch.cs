/*
 * Lists the ways a background picture can be stretched, each with a localized name.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// Fill is 0, so it is the default when nothing else is set.
    /// </summary>
    public enum PictStretch
    {
        [EnumDisplayName("PictStretch_Fill", typeof(Resources))]
        Fill,
        [EnumDisplayName("PictStretch_None", typeof(Resources))]
        None,
        [EnumDisplayName("PictStretch_Uniform", typeof(Resources))]
        Uniform,
        [EnumDisplayName("PictStretch_UniformToFill", typeof(Resources))]
        UniformToFill
    }
}
