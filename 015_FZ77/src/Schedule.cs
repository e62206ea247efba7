/*
 * Wraps a host schedule folder and exposes its name and path, with ToString returning the name so
 * lists can display it. GetSchedules lists every folder and puts the default schedule first.
 */
using System.Collections.Generic;
using Solrovan;
using Solrovan.AirSchedule;

namespace FZ77
{
    public class Schedule
    {
        public IScheduleFolder ScheduleFolder { get; private set; }
        public string Name { get { return ScheduleFolder.Name; } }
        public string Path { get { return ScheduleFolder.Path; } }

        private Schedule(IScheduleFolder scheduleFolder)
        {
            ScheduleFolder = scheduleFolder;
        }

        public override string ToString()
        {
            return Name;
        }

        public static List<Schedule> GetSchedules()
        {
            var result = new List<Schedule>();
            var defaultSchedule = SolrovanEnvironment.ScheduleManagerImpl.GetDefaultSchedule();
            foreach (var sched in SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolders(true))
            {
                var schedule = new Schedule(sched);
                // Reference comparison with the default folder; a match is inserted at the front
                // of the list.
                if (sched == defaultSchedule)
                {
                    result.Insert(0,schedule);
                }
                else
                {
                    result.Add(schedule);
                }
            }
            return result;
        }
    }
}
