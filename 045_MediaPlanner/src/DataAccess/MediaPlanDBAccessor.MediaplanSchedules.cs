/*
 * Keeps the link rows between a media plan and its local schedules, and each link stores the
 * schedule's tariff scale id. GetMediaplanSchedulesParams builds one dictionary per schedule for
 * ExecuteMultiInsertQuery. UpdateMediaPlanSchedules compares the stored links with the plan's
 * non-federal ScheduleItems by schedule id, deletes the links that were removed and inserts the
 * new ones. Reads join schedules with the link table and map each row through
 * RowToMediaPlanSchedule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;
using System.Linq;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        #region MediaplanSchedule

        public int AddMediaPlanSchedule(MediaPlan plan)
        {
            // Inserts a link for every item in ScheduleItems, without the federal filter that
            // UpdateMediaPlanSchedules applies.
            return ExecuteMultiInsertQuery(MediaplanSchedulesTable, GetMediaplanSchedulesParams(plan, plan.ScheduleItems));
        }

        public int AddMediaPlanSchedule(MediaPlan plan, List<Schedule> schedules)
        {
            return ExecuteMultiInsertQuery(MediaplanSchedulesTable, GetMediaplanSchedulesParams(plan, schedules));
        }

        public void UpdateMediaPlanSchedules(MediaPlan plan)
        {
            var oldSchedules = GetMediaplanSchedules(plan.Id);
            // Federal schedules are left out of the target, so any stored link to one would be
            // deleted below.
            List<Schedule> targetSchedules = new List<Schedule>(from comp in plan.ScheduleItems
                                                                where !comp.IsFederalSchedule
                                                                select comp);
            var addSchedules = new List<Schedule>();
            var deleteSchedules = new List<Schedule>();
            foreach (var schedule in targetSchedules)
            {
                if (!oldSchedules.Exists(comp => comp.Id == schedule.Id))
                {
                    addSchedules.Add(schedule);
                }
            }
            // Schedules present on both sides are left as stored, including their
            // tariff_scales_id.
            foreach (var oldSchedule in oldSchedules)
            {
                if (!targetSchedules.Exists(comp => comp.Id == oldSchedule.Id))
                {
                    deleteSchedules.Add(oldSchedule);
                }
            }
            // Deletes run one query per removed schedule, before the inserts.
            foreach (var deleteSchedule in deleteSchedules)
            {
                DeleteMediaPlanSchedules(plan, deleteSchedule);
            }
            // With nothing to add, the multi-insert is skipped.
            if (addSchedules.Count == 0)
            {
                return;
            }

            ExecuteMultiInsertQuery(MediaplanSchedulesTable, GetMediaplanSchedulesParams(plan, addSchedules));
        }

        public void DeleteMediaPlanSchedules(MediaPlan mediaPlan)
        {
            ExecuteDeleteQuery(MediaplanSchedulesTable, "mediaplan_id = " + mediaPlan.Id);
        }

        public void DeleteMediaPlanSchedules(MediaPlan mediaPlan, Schedule schedule)
        {
            ExecuteDeleteQuery(MediaplanSchedulesTable, String.Format("mediaplan_id = {0} and schedule_id = {1}", mediaPlan.Id, schedule.Id));
        }

        private static List<Dictionary<string, object>> GetMediaplanSchedulesParams(MediaPlan mediaPlan, List<Schedule> schedules)
        {
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            foreach (Schedule schedule in schedules)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("mediaplan_id", mediaPlan.Id);
                parameters.Add("schedule_id", schedule.Id);
                parameters.Add("tariff_scales_id", schedule.TariffScaleId);
                result.Add(parameters);
            }
            return result;
        }

        public List<Schedule> GetMediaplanSchedules(int mediaplanId)
        {
            // Only schedules that have a link row for the plan are returned, and each carries the
            // link's tariff scale rather than one from the schedules table.
            string query = string.Format(@" select schedules.id as id, schedules.name as name, schedules.path as path, schedules.user_name as user_name, schedules.disabled as disabled, mp_mediaplan_scheds.tariff_scales_id as tariff_scales_id 
                                            from schedules inner join mp_mediaplan_scheds 
                                            on schedules.id = mp_mediaplan_scheds.schedule_id where mp_mediaplan_scheds.mediaplan_id={0}", mediaplanId);
            return GetAllRows(RowToMediaPlanSchedule, query);
        }

        private Schedule RowToMediaPlanSchedule(DataRow row)
        {
            int scheduleId = (int)row["id"];
            Schedule result = new Schedule(scheduleId);

            result.Name = (string)row["name"];
            result.Path = (string)row["path"];
            result.UserName = row.IsNull("user_name") ? string.Empty : (string)row["user_name"];
            // A null disabled value stays null.
            result.Disabled = !row.IsNull("disabled") ? ((int?)row["disabled"]) : null;
            // A null tariff scale becomes 0.
            result.TariffScaleId = row.IsNull("tariff_scales_id") ? 0 : ((int)row["tariff_scales_id"]);
            return result;
        }
        #endregion
    }
}
