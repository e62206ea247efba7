/*
 * Choices for how an offset is measured, in seconds or in percents. Seconds is 0, so it is the
 * default.
 */
using Solrovan.Helpers;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
    public enum OffsetType
    {
        [LocalizedDescription("Seconds", typeof(Properties.Resources))]
        Seconds = 0,

        [LocalizedDescription("Percents", typeof(Properties.Resources))]
        Percents = 1
    }
}
