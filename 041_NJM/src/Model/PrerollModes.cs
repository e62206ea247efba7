/*
 * Lists preroll modes with explicit numbers 0 to 3 and localized names.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model {

    /// <summary>
    /// The numbers are fixed explicitly, so reordering the members does not change their values.
    /// </summary>
    public enum PrerollModes{
        [EnumDisplayName("PREROLL_MODE_COMPLETE", typeof(Resources))]
        PREROLL_MODE_COMPLETE = 0,
        [EnumDisplayName("PREROLL_MODE_CAN_COMPLETE", typeof(Resources))]
        PREROLL_MODE_CAN_COMPLETE = 1,
        [EnumDisplayName("PREROLL_MODE_NO_PREV", typeof(Resources))]
        PREROLL_MODE_NO_PREV = 2,
        [EnumDisplayName("PREROLL_MODE_NEVER", typeof(Resources))]
        PREROLL_MODE_NEVER = 3
    }

}
