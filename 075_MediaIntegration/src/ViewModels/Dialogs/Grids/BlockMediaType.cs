/*
 * Media type of a grid block with localized display names; every value is zero or a single bit, so
 * values can be combined as a bit mask.
 */
using MediaIntegration.Properties;
using MediaIntegration.Utils;

using System.ComponentModel;
using Solrovan.Helpers;

namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum BlockMediaType
    {
        [LocalizedDescription("BlockMediaType_Undefined", typeof(Resources))]
        Undefined = 0,
        [LocalizedDescription("BlockMediaType_Commercials", typeof(Resources))]
        Commercials = 1,
        [LocalizedDescription("BlockMediaType_News", typeof(Resources))]
        News = 2,
        [LocalizedDescription("BlockMediaType_Program", typeof(Resources))]
        Program = 4,
        /// <summary>
        /// Music is 16; no member has the value 8.
        /// </summary>
        [LocalizedDescription("BlockMediaType_Music", typeof(Resources))]
        Music = 16,
        /// <summary>
        /// 1 &lt;&lt; 30 is 1073741824, the highest single bit that still gives a positive int.
        /// </summary>
        [LocalizedDescription("BlockMediaType_Block", typeof(Resources))]
        Block = 1 << 30
    }
}
