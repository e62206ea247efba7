/*
 * Maps database rows to media plans, base costs and report templates, and maps those objects back
 * to column/value dictionaries for writing. Reads go through Select or ExecuteQuery, and each row
 * is converted by a RowTo method. Writes build a dictionary with a Get…Params method and pass it
 * to ExecuteInsertQuery or ExecuteUpdateQuery, which match rows on their id. Every media plan row
 * that gets converted is stored in mediaPlansCache by id. GetMediaPlan serves a plan from that
 * cache unless the stored modify_date differs from the cached one. RowToMediaPlan starts from the
 * simple conversion, which gives related objects as id-only instances, and replaces them with
 * objects from the Get lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using MediaPlanner.Collections;
using MediaPlanner.ObjectModel;
using System.Linq;
using D23API.Base;
using D3API;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        #region Report Templates

        /// <summary>
        /// Takes the template from AvailableReports by the row's type and the application from
        /// Applications by app_type. It fills the application from the row and appends it to the
        /// template's ReportApplications, so the row must carry both template and application
        /// columns.
        /// </summary>
        private ReportTemplate RowToReportTemplate(DataRow row)
        {
            ReportTypes reportType = (ReportTypes)row["type"];
            ReportTemplate reportTemplate = AvailableReports.GetReportByType(reportType);

            ApplicationTypes applicationType = (ApplicationTypes)row["app_type"];
            ReportApplication reportApplication = Applications.GetApplicationByType(applicationType);

            reportApplication.Id = (int)row["id"];
            reportApplication.IsActive = (bool)row["is_used_app"];
            reportApplication.XmlTemplate = (string)row["xml"];
            reportApplication.XsltTemplate = (string)row["xslt"];

            if (!row.IsNull("external_processor_name"))
            {
                reportApplication.ExternalReportProcessor = (string)row["external_processor_name"];
            }

            int processorTypeInt = (int)row["processor_type"];
            // A stored number that is not a member of ReportProcessorType becomes Default instead
            // of an undefined enum value.
            reportApplication.ProcessorType = Enum.IsDefined(typeof(ReportProcessorType), processorTypeInt) ? (ReportProcessorType)processorTypeInt : ReportProcessorType.Default;

            // The row's name is used only when the template has no name yet, and a null name
            // column gives "CustomReport".
            if (string.IsNullOrEmpty(reportTemplate.Name))
            {
                reportTemplate.Name = !row.IsNull("name") ? (string)row["name"] : "CustomReport";
            }

            reportTemplate.ReportApplications.Add(reportApplication);

            return reportTemplate;
        }

        #endregion
        #region BaseCost

        public int AddBaseCost(BaseCost baseCost)
        {
            return ExecuteInsertQuery(BaseCostsTable, GetBaseCostParams(baseCost));
        }

        public void DeleteBaseCost(BaseCost baseCost)
        {
            // The delete matches on the id alone, and no other field of baseCost is consulted.
            ExecuteDeleteQuery(BaseCostsTable, "id = " + baseCost.Id);
        }

        public void UpdateBaseCost(BaseCost baseCost)
        {
            // Rewrites every column from GetBaseCostParams on the row with this id.
            ExecuteUpdateQuery(BaseCostsTable, "id = " + baseCost.Id, GetBaseCostParams(baseCost));
        }

        public List<BaseCost> GetBaseCosts(TariffScale tariffScale)
        {
            List<BaseCost> baseCosts = new List<BaseCost>();
            // The broadcast list is loaded once and shared by all rows, so RowToBaseCost resolves
            // each broadcast_id in memory.
            List<BroadcastFilter> broadcasts = BroadcastUtils.GetBroadcasts();
            // Only costs of the given scale are read, and a scale with no rows yields an empty
            // list.
            DataTable baseCostsTable = Select("SELECT * FROM mp_base_costs WHERE tariff_scales_id = " + tariffScale.Id);
            foreach (DataRow row in baseCostsTable.Rows)
            {
                BaseCost baseCost = RowToBaseCost(row, tariffScale, broadcasts);
                baseCosts.Add(baseCost);
            }
            return baseCosts;
        }

        /// <summary>
        /// Проверка что в шкале есть внесенные прайсы
        /// </summary>
        /// <param name="tariffScale"></param>
        /// <returns></returns>
        public bool ContainsTariffValues(TariffScale tariffScale)
        {
            // A null scale is answered as having no prices instead of throwing.
            if (tariffScale == null)
            {
                return false;
            }

            // Only rows with a positive cost are counted, so a scale whose costs are all zero
            // counts as having no prices.
            DataTable table = ExecuteQuery(string.Format(@"select count(*) as cnt from {0} where tariff_scales_id = {1} and cost > 0", BaseCostsTable, tariffScale.Id));

            if (table.Rows.Count == 0)
            {
                return false;
            }

            DataRow row = table.Rows[0];
            if (row == null)
            {
                return false;
            }

            int cnt = 0;

            // A cnt value that cannot be converted leaves cnt at 0, and the method then answers
            // false.
            try
            {
                cnt = Convert.ToInt32(row["cnt"]);
            }
            catch { }

            return cnt > 0;
        }
        /// <summary>
        /// Builds the column set used by both insert and update. TariffScale, Day, ShowType and
        /// TariffType are read without null checks, so they must be set.
        /// </summary>
        private static Dictionary<string, object> GetBaseCostParams(BaseCost baseCost)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("tariff_scales_id",  baseCost.TariffScale.Id);
            parameters.Add("day",               baseCost.Day.Value);
            parameters.Add("cost",              baseCost.Cost);
            parameters.Add("hour",              baseCost.Hour);
            // A day without a specific date stores the current time. RowToBaseCost reads the date
            // column back only for SpecificDayValue days.
            parameters.Add("date",              baseCost.Day.DateTime ?? DateTime.Now);
            parameters.Add("show_type",         baseCost.ShowType.ShowType);
            parameters.Add("tariff_type",       baseCost.TariffType.Value);
            parameters.Add("spot_duration",     baseCost.SpotDuration);

            // broadcast_id is written as null when there is no broadcast, so the insert or
            // update clears that column.
            parameters.Add("broadcast_id",      baseCost.Broadcast != null ? (int?)baseCost.Broadcast.Id : null);

            parameters.Add("holiday",           baseCost.Day.IsHoliday);
            return parameters;
        }
        /// <summary>
        /// Builds a BaseCost from one row, attaching the given scale and a broadcast taken from the
        /// preloaded list instead of querying.
        /// </summary>
        private BaseCost RowToBaseCost(DataRow row, TariffScale tariffScale, List<BroadcastFilter> broadcasts)
        {
            int id = (int)row["id"];
            BaseCost baseCost = new BaseCost(id);
            baseCost.Cost = (decimal)row["cost"];
            baseCost.Hour = (short)row["hour"];
            baseCost.TariffScale = tariffScale;
            baseCost.ShowType = SpotShowTypeExt.GetCustomSpotShowType(component.SpotShowTypes, Convert.ToInt32(row["show_type"]));
            baseCost.TariffType = TariffScaleType.FromValue((short)row["tariff_type"]);
            baseCost.SpotDuration = (int)row["spot_duration"];

            if (!row.IsNull("broadcast_id"))
            {
                int broadcast_id = (int)row["broadcast_id"];
                // A broadcast_id missing from broadcasts leaves Broadcast null, and a later
                // GetBaseCostParams would then write null into broadcast_id.
                baseCost.Broadcast = broadcasts.FirstOrDefault(x => x.Id == broadcast_id);
            }
            short day = (short)row["day"];
            // Only the SpecificDayValue marker makes the date column count. Any other day value is
            // turned into a Day by value, and the date is ignored.
            baseCost.Day = day == Day.SpecificDayValue ? Day.FromDate((DateTime)row["date"]) : Day.FromValue(day);
            // The holiday flag is applied after Day is assigned, because that assignment replaces
            // the Day object and would discard a flag set earlier.
            if (!row.IsNull("holiday"))
            {
                baseCost.Day.IsHoliday = (bool)row["holiday"];
            }
            return baseCost;
        }
        #endregion

        #region MediaPlan

        public int AddMediaPlan(MediaPlan plan)
        {
            Dictionary<string, object> parameters = GetMediaPlanParams(plan);
            // GetMediaPlanParams never adds creation_date, so the current time is always added
            // here. The date is set only on insert, and UpdateMediaPlan leaves it as first stored.
            if (!parameters.ContainsKey("creation_date"))
            {
                parameters.Add("creation_date", DateTime.Now);
            }
           
            return ExecuteInsertQuery(MediaPlansTable, parameters);
        }

        public void UpdateMediaPlan(MediaPlan plan)
        {
            ExecuteUpdateQuery(MediaPlansTable, "id = " + plan.Id, GetMediaPlanParams(plan));
        }
        /// <summary>
        /// Returns the cached instance when one exists and either the check is skipped or the
        /// stored modify_date equals the cached one. Otherwise it reads the row and builds a new
        /// instance.
        /// </summary>
        public MediaPlan GetMediaPlan(int id, bool check_was_modify = true)
        {
            // Negative ids throw, and zero goes on to the cache and the query.
            if( id < 0)
            {
                throw new Exception($"id = {id} , id должен быть >= 0");
            }

            // With check_was_modify false the cache is trusted without any database access.
            // Otherwise one query reads modify_date for the comparison.
            if (mediaPlansCache.TryGetValue(id, out var mp))
            {
                if( check_was_modify == false )
                {
                    return mp;
                }
                else if(IsMediaplanWasModify(mp) == false)
                {
                    // Also reached when the plan's row no longer exists, because
                    // IsMediaplanWasModify answers false for a missing row.
                    return mp;
                }
            }

            DataTable mediaPlansTable = Select("SELECT * FROM mp_mediaplans WHERE id = " + id);
            if (mediaPlansTable.Rows.Count == 0)
            {
                // Reached only for ids that are not cached, since a cached id whose row is gone
                // has already returned above.
                return null;
            }
            // A new instance replaces the cached one, so callers holding the previous instance
            // keep its old values.
            mp = RowToMediaPlan(mediaPlansTable.Rows[0]);
            mediaPlansCache[id] = mp;
            return mp;
        }
        /// <summary>
        /// The plan as GetMediaPlan gives it; includeBlocksAndSpots drops the spots it holds, so
        /// they are read anew (its blocks are read by the grid built on it).
        /// </summary>
        public MediaPlan GetMediaPlan(int id, bool includeBlocksAndSpots, bool check_was_modify = true)
        {
            var mp = GetMediaPlan(id, check_was_modify);
            // The reload applies to cached and freshly read plans alike.
            if (includeBlocksAndSpots && mp != null)
                mp.ReloadPhonograms();
            return mp;
        }

        public void RefreshMediaPlanDates(MediaPlan mp)
        {
            // MIN and MAX always return one row, with nulls when the plan has no positions, which
            // is why Rows[0] is read without checking the count.
            DataTable table = Select(string.Format("SELECT MIN(date) as begin_date, MAX(date) as end_date FROM mp_positions WHERE mediaplans_id={0}", mp.Id));
            if (!(table.Rows[0]["begin_date"] is DBNull))
            {
                DateTime firstDate = (DateTime)table.Rows[0]["begin_date"];
                DateTime lastDate = (DateTime)table.Rows[0]["end_date"];
                // With this setting the period becomes exactly the dates of the first and last
                // positions. Otherwise the period is only widened: a plan from the 10th to the
                // 20th with positions from the 5th to the 15th becomes the 5th to the 20th.
                if (component.Settings.MediaplanPeriodBySpotsPositions)
                {
                    mp.BeginDate = firstDate.Date;
                    mp.EndDate = lastDate.Date;
                    return;
                }
                
                if (mp.BeginDate > firstDate.Date)
                {
                    mp.BeginDate = firstDate.Date;
                }
                if (mp.EndDate < lastDate.Date)
                {
                    mp.EndDate = lastDate.Date;
                }
            }
            else
            {
                // With no positions the setting collapses the period to today, and otherwise the
                // stored dates are kept.
                if (component.Settings.MediaplanPeriodBySpotsPositions)
                {
                    mp.BeginDate = DateTime.Today;
                    mp.EndDate = mp.BeginDate;
                    return;
                }

                mp.BeginDate = mp.BeginDate;
                mp.EndDate = mp.EndDate;
            }
        }

        public int GetCountOfPositionsWithoutGridBlock()
        {
            // Counts positions whose grid_block_id is null, joined to their plans, before
            // AppendIgnoreByMediaPlanerFilter adjusts the query for the component's settings.
            string query =
            $@"
                SELECT count(*) FROM mp_positions
	                JOIN mp_mediaplans ON mp_mediaplans.id = mp_positions.mediaplans_id
                WHERE grid_block_id is NULL
            ";

            query = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(this.component, query);

            return (int)SelectScalar(query, null);
        }

        /// <summary>
        /// Returns the plans that have at least one position dated within begin and end, both
        /// inclusive. simple chooses RowToSimpleMediaPlan, which leaves related objects as id-only
        /// instances, over RowToMediaPlan, which loads them; both fill mediaPlansCache.
        /// </summary>
        public List<MediaPlan> GetMediaPlansBySpotPositionsRange(DateTime begin, DateTime end, bool simple)
        {
            var parameters = new Dictionary<string, object>();
            parameters["begin_date"] = begin;
            parameters["end_date"] = end;


            string query = $@"
                SELECT * FROM mp_mediaplans
                    WHERE id in (SELECT mediaplans_id FROM mp_positions WHERE date >= @begin_date and date <= @end_date)
            ";

            query = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(this.component, query);
            DataTable mediaplansTable = Select(query, parameters);

            if (simple)
            {
                return ConvertRows(mediaplansTable, RowToSimpleMediaPlan);
            }

            return ConvertRows(mediaplansTable, RowToMediaPlan);
        }

        public bool IsTariffScaleUsed(TariffScale tariffScale)
        {
            // A scale counts as used when any plan or any plan-schedule link references it. The
            // UNION covers both tables, and a single matching row is enough.
            DataTable table = Select(string.Format("SELECT id FROM {0} WHERE tariff_scales_id={1} UNION SELECT id FROM {2} WHERE tariff_scales_id={1}", MediaPlansTable, tariffScale.Id, MediaplanSchedulesTable));
            return table.Rows.Count > 0;
        }

        public List<MediaPlan> GetMediaPlans(Covenantee covenantee)
        {
            string filter = string.Format(@"covenantees_id = {0}", covenantee.Id);
            return GetMediaPlans(filter);
        }
        public List<MediaPlan> GetMediaPlans(Network network, Schedule schedule)
        {
            string filter = string.Format(@"network_id = {0} and schedules_id = {1}", network.Id, schedule.Id);
            return GetMediaPlans(filter);
        }
        /// <summary>
        /// Every filter passed here, including those of the two overloads above, goes through
        /// AppendIgnoreByMediaPlanerFilter before GetAllRows.
        /// </summary>
        public List<MediaPlan> GetMediaPlans(string filter)
        {
            filter = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(this.component, filter);
            return GetAllRows(MediaPlansTable, RowToMediaPlan, filter);
        }
        public List<MediaPlan> GetMediaPlans()
        {
            // When HideIgnoredMediaPlans is off, ignored plans are returned as well. When it is
            // on, only rows with ignoreByMediaPlaner = 0 are returned.
            if (!component.Settings.HideIgnoredMediaPlans)
            {
                return GetAllRows(MediaPlansTable, RowToMediaPlan);
            }

            return GetAllRows(MediaPlansTable, RowToMediaPlan, "mp_mediaplans.ignoreByMediaPlaner = 0");
        }

        public int GetMediaPlansCount(Covenantee covenantee)
        {
            var parameters = new Dictionary<string, object>();
            parameters["id"] = covenantee.Id;
            // Counts every plan of the covenantee without the ignore filter that
            // GetMediaPlans(Covenantee) applies.
            return Convert.ToInt32(SelectScalar($"SELECT Count(*) FROM {MediaPlansTable} where covenantees_id = @id", parameters));
        }

        public int GetApiUsersCount(Covenantee covenantee)
        {
            var parameters = new Dictionary<string, object>();
            parameters["id"] = covenantee.Id;
            // Only API users not marked deleted are counted.
            return Convert.ToInt32(SelectScalar($"SELECT Count(*) FROM {ApiUsers} WHERE covenanteeId = @id AND deleted = 0", parameters));
        }

        public void DeleteMediaPlan(MediaPlan mediaPlan)
        {
            ExecuteDeleteQuery(MediaPlansTable, "id = " + mediaPlan.Id);
        }

        /// <summary>
        /// Any difference in modify_date, earlier or later, counts as a modification, and a missing
        /// row counts as unmodified.
        /// </summary>
        private bool IsMediaplanWasModify(MediaPlan media_plan)
        {
            DataTable t = ExecuteQuery($"select modify_date from {MediaPlansTable} where id={media_plan.Id}");
            if (t.Rows.Count == 0)
            {
                return false;
            }

            return media_plan.ModifyDate.CompareTo((DateTime)t.Rows[0]["modify_date"]) != 0;
        }


        /// <summary>
        /// Covenantee, Schedule, TariffScale, UserCreator, Payment and Network are read without
        /// null checks. Organization may be null and is then written as null. The tariff scale id
        /// written here is read back into Schedule.TariffScaleId.
        /// </summary>
        private static Dictionary<string, object> GetMediaPlanParams(MediaPlan mediaPlan)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("name",              mediaPlan.Name);
            parameters.Add("begin_date",        mediaPlan.BeginDate);
            parameters.Add("end_date",          mediaPlan.EndDate);
            parameters.Add("modify_date",       mediaPlan.ModifyDate);
            parameters.Add("status",            mediaPlan.Status);
            parameters.Add("covenantees_id",    mediaPlan.Covenantee.Id);
            parameters.Add("schedules_id",      mediaPlan.Schedule.Id);
            parameters.Add("tariff_scales_id",  mediaPlan.TariffScale.Id);
            parameters.Add("users_id",          mediaPlan.UserCreator.Id);
            parameters.Add("cost",              mediaPlan.Cost);
            parameters.Add("releasedCost",      mediaPlan.ReleasedCost);
            parameters.Add("payment_way",       mediaPlan.Payment.Id);
            parameters.Add("reserv_term",       mediaPlan.ReservTerm);
            parameters.Add("reserv_from",       mediaPlan.ReservDateFrom);
            parameters.Add("prev_status",       mediaPlan.PrevStatus);
            parameters.Add("type",              (int)mediaPlan.PlanType);
            parameters.Add("network_id",        mediaPlan.Network.Id);
            parameters.Add("description",       mediaPlan.Description);
            // The settings are stored in serialized form, and RowToSimpleMediaPlan reads them back
            // as byte[] through DeSerializSettings.
            parameters.Add("settings",          MediaPlan.SerializSettings(mediaPlan.Settings));
            parameters.Add("organization_id",   mediaPlan.Organization != null ? (int?)mediaPlan.Organization.Id : null);
            parameters.Add("name_detailed",     mediaPlan.NameDetailed);
            parameters.Add("mode",              (int)mediaPlan.Mode);

        
            // The column is sent only when a time is set, so a null time leaves the stored value
            // unchanged on update.
            if (mediaPlan.LastPositionChangedTime != null)
            {
                parameters.Add("last_position_changed_time", mediaPlan.LastPositionChangedTime.Value);
            }
        
            parameters.Add("force_simplified_state_check_mode", mediaPlan.ForceSimplifiedStateCheckMode);
        
            return parameters;
        }

        /// <summary>
        /// Covenantee, Schedule, UserCreator, Network and a non-null Payment or Organization are
        /// replaced by the results of the Get calls. Used discounts are loaded for the plan.
        /// </summary>
        private MediaPlan RowToMediaPlan(DataRow row)
        {
            MediaPlan mediaPlan = RowToSimpleMediaPlan(row, true);

            mediaPlan.Covenantee    = GetCovenantee((int)row["covenantees_id"]);
            mediaPlan.Schedule      = GetSchedule((int)row["schedules_id"]);
            // GetSchedule builds the schedule from the schedules table alone, so the plan's tariff
            // scale id is set again on the replacement.
            mediaPlan.Schedule.TariffScaleId = (int)row["tariff_scales_id"];
            mediaPlan.UserCreator   = GetUser((int)row["users_id"]);
            mediaPlan.Network       = GetNetwork((int)row["network_id"]);
            mediaPlan.UsedDiscounts = GetUsedDiscounts(mediaPlan);
            if (!row.IsNull("payment_way"))
            {
                mediaPlan.Payment = GetPaymentType((short)row["payment_way"]);
            }

            if (!row.IsNull("organization_id"))
            {
                mediaPlan.Organization = GetOrganization(Convert.ToInt32(row["organization_id"]));
            }

            if (!row.IsNull("creation_date"))
            {
                mediaPlan.CreationDate = (DateTime)row["creation_date"];
            }

            // For MultiLocal plans the linked local schedules are read and the root schedule is
            // prepared with them. That list then becomes ScheduleItems.
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
            {
                List<Schedule> localSchedules = GetMediaplanSchedules(mediaPlan.Id);
                MediaPlannerControlHelper.PrepareRootScheduleForMultilocal(localSchedules, mediaPlan.Schedule);
                mediaPlan.ScheduleItems = localSchedules;
            }
            return mediaPlan;
        }

        private MediaPlan RowToSimpleMediaPlan(DataRow row)
        {
            return RowToSimpleMediaPlan(row, false);
        }

        private MediaPlan RowToSimpleMediaPlan(DataRow row, bool prepare_owners)
        {
            var id = (int)row["id"];
            MediaPlan mediaPlan = new MediaPlan(this, id, prepare_owners);
            // The plan is cached before its fields are filled, keyed only by id. A simple instance
            // cached here can therefore be returned later by GetMediaPlan when its modify_date
            // matches.
            mediaPlansCache[id] = mediaPlan;
            mediaPlan.Name = (string)row["name"];
            mediaPlan.BeginDate = (DateTime)row["begin_date"];
            mediaPlan.EndDate = (DateTime)row["end_date"];
            mediaPlan.ModifyDate = (DateTime)row["modify_date"];
            // status is stored as a short, so it is unboxed as short before the enum cast.
            mediaPlan.Status = (MediaPlanStatus)(short)row["status"];
            mediaPlan.Covenantee = new Covenantee((int)row["covenantees_id"]);
            mediaPlan.Schedule = new Schedule((int)row["schedules_id"]);
            mediaPlan.Schedule.TariffScaleId = (int)row["tariff_scales_id"];
            mediaPlan.UserCreator = new User((int)row["users_id"]);
            // Nullable columns are assigned only when present, and otherwise the MediaPlan's own
            // values stand.
            if (!row.IsNull("cost"))
            {
                mediaPlan.Cost = (decimal?)row["cost"];
            }
            if (!row.IsNull("releasedCost"))
            {
                mediaPlan.ReleasedCost = (decimal?)row["releasedCost"];
            }
            if (!row.IsNull("payment_way"))
            {
                mediaPlan.Payment = new PaymentType((short)row["payment_way"]);
            }
            if (!row.IsNull("reserv_term"))
            {
                mediaPlan.ReservTerm = (int?)row["reserv_term"];
            }
            if (!row.IsNull("reserv_from"))
            {
                mediaPlan.ReservDateFrom = (DateTime?)row["reserv_from"];
            }
            if (!row.IsNull("prev_status"))
            {
                mediaPlan.PrevStatus = (MediaPlanStatus?)((short?)row["prev_status"]);
            }

            if (!row.IsNull("settings"))
            {
                mediaPlan.Settings = MediaPlan.DeSerializSettings((byte[])row["settings"]);
            }

            mediaPlan.PlanType = (MediaPlanType)(int)row["type"];
            mediaPlan.Network = new Network((int)row["network_id"]);

            if (!row.IsNull("description"))
            {
                mediaPlan.Description = (string)row["description"];
            }

            if (!row.IsNull("organization_id"))
            {
                mediaPlan.Organization = new Organization((int)row["organization_id"]);
            }
            if (!row.IsNull("name_detailed"))
            {
                mediaPlan.NameDetailed = (string)row["name_detailed"];
            }
            if (!row.IsNull("ignoreByMediaPlaner"))
            {
                mediaPlan.IgnoreByMediaPlaner = (bool)row["ignoreByMediaPlaner"];
            }

            mediaPlan.Mode = (MediaPlanMode)(int)row["mode"];

            if (!row.IsNull("last_position_changed_time"))
            {
                mediaPlan.LastPositionChangedTime = (DateTime)row["last_position_changed_time"];
            }

            if (!row.IsNull("force_simplified_state_check_mode"))
            {
                mediaPlan.ForceSimplifiedStateCheckMode = (ForceSimplifiedStateCheck) row["force_simplified_state_check_mode"];
            }
            return mediaPlan;
        }

        #endregion
        #region PaymentType

        public bool IsPaymentTypeUsed(PaymentType paymentType)
        {
            // A payment type counts as used when any plan references it.
            DataTable table = Select(string.Format("SELECT id FROM {0} WHERE payment_way={1}", MediaPlansTable, paymentType.Id));
            return table.Rows.Count > 0;
        }

        #endregion

        #region Название плана

        /// <summary>
        ///  Проверка существования плана с таким названием в базе
        /// </summary>
        /// <param name="name"> проверяемое название</param>
        /// <returns></returns>
        public bool MediaplanNameExists(int mpId, string name)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", mpId);
            // Only the parameter is lowercased and trimmed, and stored names are compared as they
            // are. The plan with mpId is excluded, so a plan keeping its own name is not reported.
            parameters.Add("name", name.ToLower().Trim());
            DataTable table = Select(string.Format("SELECT id FROM {0} WHERE id <> @id and name = @name", MediaPlansTable), parameters);
            return (table.Rows.Count > 0);
        }
        #endregion

        public void UpdateMediaPlanLastPositionChangedTime(List<int> modified_mp)
        {
            // An empty list returns early, because the filter would otherwise become "id in ()",
            // which is not valid SQL. The list [3, 7] gives "id in (3,7)".
            if (modified_mp.Count == 0)
            {
                return;
            }

            // All listed plans receive the same current time in a single update.
            ExecuteUpdateQuery(MediaPlansTable, $"id in ({string.Join(",", modified_mp)})", new Dictionary<string, object>() { { "last_position_changed_time", DateTime.Now } });
        }
    }
}
