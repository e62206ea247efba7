/*
 * Media plan state stored as a short and numbered 1 to 7 from New to Closed, with localized names,
 * and written by Json.NET as the member name rather than its number.
 */
using System.ComponentModel;
using Solrovan.Helpers;
using MediaIntegration.Properties;
using MediaIntegration.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MediaIntegration.BL.Models.Enums
{
    /// <summary>
    /// Состояния заявки
    /// </summary>
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MediaPlanStatus : short
    { 
        /// <summary>
        /// Numbering starts at 1, so default(MediaPlanStatus) is 0 and matches no member; each
        /// later member adds one, so Closed is 7.
        /// </summary>
        [LocalizedDescription(nameof(Resources.New), typeof(Resources))]
        New = 1,
        [LocalizedDescription(nameof(Resources.Agreed), typeof(Resources))]
        Agreed,
        [LocalizedDescription(nameof(Resources.Reserved), typeof(Resources))]
        Reserved,
        [LocalizedDescription(nameof(Resources.Approved), typeof(Resources))]
        Approved,
        [LocalizedDescription(nameof(Resources.OnAir), typeof(Resources))]
        OnAir,
        [LocalizedDescription(nameof(Resources.Blocked), typeof(Resources))]
        Blocked,
        [LocalizedDescription(nameof(Resources.Closed), typeof(Resources))]
        Closed

    };
}
