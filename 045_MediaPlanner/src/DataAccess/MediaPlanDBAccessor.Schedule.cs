/*
 * GetSchedule turns a negative id into a root schedule from MediaPlannerEntityHelper, and
 * otherwise reads the row by id. GetSchedules passes all rows through CheckAvailableSchedules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        #region Schedule

        public Schedule GetSchedule(int id)
        {
            if (id < 0)
            {
                return MediaPlannerEntityHelper.CreateRootSchedule(0);
            }
            DataTable table = Select(@"SELECT * FROM schedules WHERE id = " + id);
            // An id with no row makes Rows[0] throw.
            return RowToSchedule(table.Rows[0]);
        }

        public List<Schedule> GetSchedules()
        {
            return CheckAvailableSchedules(GetAllRows(SchedulesTable, RowToSchedule));
        }

        #endregion
    }
}
