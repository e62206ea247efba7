/*
 * Lists top, center and bottom alignment for button content, each with a localized name.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// Top is 0, so it is the default value.
    /// </summary>
    public enum PageButtonContentVerticalAlignmentEnum
    {
        [EnumDisplayName("VerticalAlignmentEnum_Top", typeof(Resources))] Top,
        [EnumDisplayName("VerticalAlignmentEnum_Center", typeof(Resources))] Center,
        [EnumDisplayName("VerticalAlignmentEnum_Bottom", typeof(Resources))] Bottom,
    }
}
