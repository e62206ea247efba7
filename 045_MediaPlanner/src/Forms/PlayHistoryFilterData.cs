using System;
using System.Collections.Generic;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The period the play history is shown for: from the start of the current month to the start
    /// of the next, the one-month range the position query is meant for, until the user picks
    /// another.
    /// </summary>
    public class PlayHistoryFilterData
    {
        public PlayHistoryFilterData()
        {
            From = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            To = From.AddMonths(1);
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
