/*
 * Media plan states as a flag set: each state has its own bit so several can be combined into one
 * value, and each member has a description, shown as "-" or localized text through
 * EnumToDescriptionConverter.
 */
using System.ComponentModel;
using Solrovan.Helpers;
using MediaIntegration.Properties;
using MediaIntegration.Utils;

namespace MediaIntegration.BL.Models.Enums
{
    /// <summary>
    /// Состояния заявки
    /// </summary>
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    [System.Flags]
    public enum MediaPlanPermission
    {
        [Description("-")]
        None = 0,
        /// <summary>
        /// Bits start at 2, and each flag equals 1 shifted left by the MediaPlanStatus value of the
        /// same name, for example Approved: 1 &lt;&lt; 4 = 16; New | Approved is 18.
        /// </summary>
        [LocalizedDescription(nameof(Resources.New), typeof(Resources))]
        New = 2,
        [LocalizedDescription(nameof(Resources.Agreed), typeof(Resources))]
        Agreed = 4,
        [LocalizedDescription(nameof(Resources.Reserved), typeof(Resources))]
        Reserved = 8,
        [LocalizedDescription(nameof(Resources.Approved), typeof(Resources))]
        Approved = 16,
        [LocalizedDescription(nameof(Resources.OnAir), typeof(Resources))]
        OnAir = 32,
        [LocalizedDescription(nameof(Resources.Blocked), typeof(Resources))]
        Blocked = 64,
        [LocalizedDescription(nameof(Resources.Closed), typeof(Resources))]
        Closed = 128
    };
}
