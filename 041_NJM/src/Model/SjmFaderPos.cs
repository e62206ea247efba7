/*
 * Names three fader positions on a scale where center is 0.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model {

    /// <summary>
    /// Left and right sit at -1000 and 1000, and 0 is center, so default(SjmFaderPos) is the center
    /// position.
    /// </summary>
    public enum SjmFaderPos
    {
        [EnumDisplayName("SJM_FADER_POS_CENTER", typeof(Resources))]
        SJM_FADER_POS_CENTER = 0,
        [EnumDisplayName("SJM_FADER_POS_LEFT", typeof(Resources))]
        SJM_FADER_POS_LEFT = -1000,
        [EnumDisplayName("SJM_FADER_POS_RIGHT", typeof(Resources))]
        SJM_FADER_POS_RIGHT = 1000
    }

}
