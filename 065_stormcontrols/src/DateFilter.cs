using System;

namespace storm.controls
{
    /// <summary>
    /// Filter value of a date column: rows from beginDate through endDate, both included.
    /// Serializable, as the grid saves its filters with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class DateFilter
    {
        public DateTime beginDate;
        public DateTime endDate;

        public DateFilter(DateTime beginDate, DateTime endDate)
        {
            this.beginDate = beginDate;
            this.endDate = endDate;
        }
    }
}
