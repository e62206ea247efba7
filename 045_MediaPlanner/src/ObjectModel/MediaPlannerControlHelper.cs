using System.Collections.Generic;
using System.Linq;
using MediaPlanner.Utilities;

namespace MediaPlanner.ObjectModel
{
    public static class MediaPlannerControlHelper
    {
        /// <summary>
        /// Возвращает значение длительности ролика по умолчанию
        /// </summary>
        public static int GetDefaultSpotDuration(this IMediaPlannerComponent control, SpotType spot_type)
        {
            switch (spot_type)
            {
                case SpotType.SponsoringSpot: return control.Settings.DefaultInnerPhonogramDuration;
                case SpotType.DirectInclusionSpot: return control.Settings.DefaultDirectInclusionDuration;
                default: return control.Settings.DefaultPhonogramDuration;
            }
        }

        /// <summary>
        /// A multilocal plan's "Local" section must start with a federal schedule; the root
        /// schedule is put first only when none is present.
        /// </summary>
        public static void PrepareRootScheduleForMultilocal(this List<Schedule> schedules, Schedule schedule)
        {
            // секция "Локальные" начинается с федерального расписания
            // если в мультилокальном медиаплане есть федеральное расписание, то его добавлять не нужно

            if (schedules.Any(x => x.IsFederalSchedule)) return; // федеральное есть

            // федерального не оказалось - вставляем "корневое" в начало
            schedules.Insert(0, schedule);
        }
    }
}
