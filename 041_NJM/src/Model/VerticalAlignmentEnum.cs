/*
 * Lists vertical alignment with localized names, adding Stretch to top, center and bottom.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// The first three members reuse the same resource keys as
    /// PageButtonContentVerticalAlignmentEnum, and Stretch is 3.
    /// </summary>
    public enum VerticalAlignmentEnum
    {
        [EnumDisplayName("VerticalAlignmentEnum_Top", typeof(Resources))] Top,
        [EnumDisplayName("VerticalAlignmentEnum_Center", typeof(Resources))] Center,
        [EnumDisplayName("VerticalAlignmentEnum_Bottom", typeof(Resources))] Bottom,
        [EnumDisplayName("VerticalAlignmentEnum_Stretch", typeof(Resources))] Stretch
    }
}
