/*
 * Mixer kinds; the single member is 0 and carries a Description.
 */
using System.ComponentModel;

namespace VisualRadioPlugin.BL.Models.Types
{
    public enum MixerType
    {
        [Description("vMix")]
        Vmix = 0,
    }
}
