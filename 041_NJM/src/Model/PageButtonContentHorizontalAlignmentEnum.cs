/*
 * Lists left, center and right alignment for button content, each shown by a localized name.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// Left is 0, so it is the default value.
    /// </summary>
    public enum PageButtonContentHorizontalAlignmentEnum
    {
        [EnumDisplayName("HorizontalAlignmentEnum_Left", typeof(Resources))] Left,
        [EnumDisplayName("HorizontalAlignmentEnum_Center", typeof(Resources))] Center,
        [EnumDisplayName("HorizontalAlignmentEnum_Right", typeof(Resources))] Right,
    }
}
