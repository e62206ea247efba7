using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.Entity;

/// <summary>
/// Namespace of all broadcast model methods and functions
/// </summary>
namespace RENRIBEX.Broadcasts.Models
{
    /// <summary>
    /// Day interface
    /// </summary>
    public interface IDay
    {
        /// <summary>
        /// Property for day of week used by Broadcasts
        /// </summary>
        int? WeekDay { get; set; }

        /// <summary>
        /// Property of number of month used by Broadcasts
        /// </summary>
        int? MonthNum { get; set; }

        /// <summary>
        /// Property of month used by Broadcasts
        /// </summary>
        int? MonthDay { get; set; }

        /// <summary>
        /// Property of Week used by Broadcasts
        /// </summary>
        int? Week { get; set; }
    }
}
