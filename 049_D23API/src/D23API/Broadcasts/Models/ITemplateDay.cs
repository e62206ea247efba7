/*
 * Template day rule: a weekday with a week pattern, or a month and day.
 */
namespace D23API.Broadcasts.Models
{
    public interface ITemplateDay
    {
        int? WeekDay { get; set; }

        int? MonthNum { get; set; }

        int? MonthDay { get; set; }

        int? Week { get; set; }
    }
}
