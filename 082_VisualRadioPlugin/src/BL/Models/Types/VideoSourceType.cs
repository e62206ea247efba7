/*
 * Video source kinds; None comes first, so it is the default value.
 */
namespace VisualRadioPlugin.BL.Models.Types
{
    public enum VideoSourceType
    {
        None,
        Vmix,
    }
}
