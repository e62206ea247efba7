/*
 * Coordinates media plan instances through two tables: a running-plan table holding each active
 * plan's owner and last heartbeat time, and a sync event table of events queued per plan.
 * UpdateActiveState refreshes the caller's heartbeat, GenerateSyncEvent queues an event for every
 * other running plan, GetSyncEvents reads the caller's queue and ResetSyncEventsAppear clears it.
 * Table names are formatted into the SQL, while values are passed as named parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using MediaPlanner.Collections;
using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using Solrovan;
using Solrovan.Sys;
using MediaPlanner.Forms;
using MediaPlanner.Reports;
using MediaPlanner.ReportProcessors.Managers;
using CommonUtils;


namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable 
    {
        private static Solrovan.MediaType _lastSelectedMediaTypeInGetTrailersForm = MediaType.Radio;

        public bool UpdateActiveState(ActiveMediaplan activeMediaplan)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("mp_id", activeMediaplan.Id);
            parameters.Add("owner", activeMediaplan.Owner);
            parameters.Add("last_time_active", activeMediaplan.ActiveTime);

            // Before the upsert, rows whose last heartbeat is older than twice UpdateTimeOffset
            // seconds are deleted; an offset of 30 gives a TimeSpan of 00:01:00. The caller's own
            // row is then updated if present, or inserted.
            string query = string.Format(@"
                
                --check leak
                delete from {0} where (GETDATE() - last_time_active) > '{1}'

                if exists(select *from {0} where mp_id=@mp_id)
                begin
                    update {0} set last_time_active=@last_time_active, owner_name=@owner where mp_id=@mp_id
                end
                else
                begin
                    insert into {0} (mp_id, owner_name, last_time_active) values (@mp_id, @owner, @last_time_active)
                end
            ", RunningAppTable, new TimeSpan(0, 0, activeMediaplan.UpdateTimeOffset * 2));

            return SafeExecuteQuery(query, parameters) > 0;
        }

        public bool GenerateSyncEvent(ActiveMediaplan activeMediaplan, SyncEvent syncEvent)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("exclude_mp_id", activeMediaplan.Id);
            parameters.Add("sync_event_type", (int)syncEvent.SyncEventType);

            // Inserts one row per other running plan, so when no other plan is running nothing is
            // inserted.
            string query = string.Format(@"
                insert into {0} (mp_id, event_type, gen_evt_time) 
                select mp_id, @sync_event_type, GETDATE() as gen_evt_time from {1} where mp_id <> @exclude_mp_id
             ", SyncEventsTable, RunningAppTable);
                                      
            return SafeExecuteQuery(query, parameters) > 0;
        }

        public List<SyncEvent> GetSyncEvents(ActiveMediaplan activeMediaplan)
        {
            // The id is embedded in a filter string, so its single quotes are doubled to keep it a
            // single SQL literal.
            return GetAllRows<SyncEvent>(SyncEventsTable, RowToSyncEvent, string.Format("mp_id = '{0}'", Convert.ToString((object)activeMediaplan.Id).Replace("'", "''")));    
        }

        private SyncEvent RowToSyncEvent(DataRow row)
        {
            // An integer that matches no SyncEventType member still converts without error.
            var eventType = (SyncEventType) Convert.ToInt32(row["event_type"]);
            return new SyncEvent(eventType);
        }

        public bool ResetSyncEventsAppear(ActiveMediaplan activeMediaplan)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("mp_id", activeMediaplan.Id);

            string query = string.Format(@"delete from {0} where mp_id=@mp_id", SyncEventsTable);

            return SafeExecuteQuery(query, parameters) > 0;
        }


    }
}
