/*
 * Chooses whether a button's title sits above its icon or below it.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// TitleAboveIcon is 0 and the default.
    /// </summary>
    public enum PageButtonIconTitlePositionEnum
    {
        [EnumDisplayName("ButtonIconTitlePositionEnum_TitleAboveIcon", typeof (Resources))]
        TitleAboveIcon,
        [EnumDisplayName("ButtonIconTitlePositionEnum_IconAboveTitle", typeof(Resources))]
        IconAboveTitle
    }
}
