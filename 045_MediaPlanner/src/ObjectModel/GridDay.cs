/*
 * Template day record with ids and an optional week day, month and month day. Week is stored
 * through PeriodWeek, and null is saved as zero.
 */
using D23API.Broadcasts.Models;

namespace MediaPlanner.ObjectModel
{
    public class GridDay : ITemplateDay
    {
        #region ITemplateDay реализация

        public GridDay()
        {
            Id = 0;
            GridId = 0;
            WeekDay = null;
            MonthNum = null;
            MonthDay = null;
        }

        public int Id { get; set; }

        public int GridId { get; set; }
        
        public int? WeekDay { get; set; }
        
        public int? MonthNum { get; set; }
        
        public int? MonthDay { get; set; }
        
        /// <summary>
        /// The getter casts PeriodWeek, so it never returns null, even after null was set.
        /// </summary>
        public int? Week
        {
            get { return (int)PeriodWeek; }
            set
            {
                PeriodWeek = (PeriodicWeeks)(value.HasValue ? (int)value : 0);
            }
        }

        public PeriodicWeeks PeriodWeek { get; set; }
        #endregion
    }
}
