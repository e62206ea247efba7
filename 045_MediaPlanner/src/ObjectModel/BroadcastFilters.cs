using System;
using System.Collections.Generic;
using System.Linq;

namespace MediaPlanner.ObjectModel
{
    public class BroadcastFilters
    {
        public BroadcastFilters()
        {
            BroadcastItems = new List<BroadcastFilter>();
        }

        public List<BroadcastFilter> BroadcastItems { get; set; }

        /// <summary>
        /// Проверка накладок кадров с имеющимися трансляциями в фильтре
        /// </summary>
        /// <param name="start_time">Время кадра</param>
        /// <param name="duration">Длительность кадра в миллисекундах</param>
        /// <returns>Результат теста</returns>
        public bool CheckBroadcastByTime(DateTime start_time, int duration)
        {
            if (BroadcastItems.Count == 0)
                return true;

            var start_time_of_day = new TimeSpan(start_time.Hour, start_time.Minute, start_time.Second);
            // A frame running past midnight gives an end above 24 hours, which never overlaps a
            // next-day position.
            var end_time_of_day = start_time_of_day.Add(TimeSpan.FromMilliseconds(duration));

            foreach (var item in BroadcastItems)
            {
                if (item.Description.Any(x => IsIntersectionByTime(start_time_of_day, end_time_of_day, x.TimeStart, x.TimeStart.Add(x.Duration))))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when any broadcast has a position on the same calendar day, or when the filter is
        /// empty.
        /// </summary>
        public bool CheckBroadcastByDate(DateTime date)
        {
            if (BroadcastItems.Count == 0)
                return true;

            foreach (var item in BroadcastItems)
            {

                if (item.Description.Any(x => x.Date.Date == date.Date))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the other checks, an empty filter returns false here.
        /// </summary>
        public bool CheckBroadcastById(int broadcast_id)
        {
            return BroadcastItems.Any(x => x.Id == broadcast_id);
        }

        /// <summary>
        /// Boundaries that only touch do not count.
        /// </summary>
        private static bool IsIntersectionByTime(TimeSpan beg_time1, TimeSpan end_time1, TimeSpan beg_time2, TimeSpan end_time2)
        {
            //  1-й начинается в момент существования второго исключительно
            if (beg_time2 <= beg_time1 && beg_time1 < end_time2)
                return true;

            //  1-й заканчивается в момент существования второго исключительно
            if (beg_time2 < end_time1 && end_time1 < end_time2)
                return true;

            //  2-й начинается в момент существования первого исключительно
            if (beg_time1 < beg_time2 && beg_time2 < end_time1)
                return true;

            return false;
        }
    }
}
