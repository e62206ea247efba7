/*
 * Maps planner objects to database rows and back. Small parameter builders turn an object into a
 * column-to-value dictionary, which the shared insert and update helpers write. Row converters
 * turn DataRows back into objects for the select helpers. The class also holds the connection
 * string and some int-keyed dictionaries, and opens and closes SqlConnections, reporting errors
 * through the component's callback table. Settings are stored as binary-serialized blobs. Several
 * methods chain lookups: loading a used discount also loads its discount value, and copying a
 * tariff scale inserts the scale before copying its children under the new id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;
using MediaPlanner.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        #region ReplacementSpot
        /// <summary>
        /// Builds the column map for a replacement-spot row. new_spot_id is read from the attached
        /// Spot, so Spot must be set here, unlike on load, where a zero or negative id leaves Spot
        /// unset.
        /// </summary>
        private Dictionary<string, object> GetReplacementSpotsParams(ReplacementSpot item)
        {
            var pars = new Dictionary<string, Object>();
            pars.Add("schedule_id", item.ScheduleId);
            pars.Add("spot_id", item.SpotId);
            pars.Add("new_spot_id", item.Spot.Id);
            pars.Add("used", item.LocalSpotUsed);

            return pars;
        }

        private List<ReplacementSpot> GetReplacementSpots(Phonogram spot)
        {
            List<ReplacementSpot> spots = new List<ReplacementSpot>();
            // Loads every replacement row whose spot_id equals the given phonogram's id.
            String sql = String.Format("SELECT *FROM {0} WHERE spot_id={1}", ReplacementPhTable, spot.Id);
            DataTable dt = Select(sql);
            foreach (DataRow row in dt.Rows)
            {

                ReplacementSpot rspot = new ReplacementSpot();
                rspot.Id = (int)row["id"];
                rspot.ScheduleId = (int)row["schedule_id"];
                rspot.SpotId = (int)row["spot_id"];
                int newSpotId = (int)row["new_spot_id"];
                // A new_spot_id of zero or less means no replacement spot was stored, so Spot
                // stays unset. Otherwise the loader is chosen by the original spot's template: a
                // sponsoring template loads the replacement through GetSponsoringSpot, and any
                // other template uses GetSimpleSpot.
                if (newSpotId > 0)
                {
                    rspot.Spot = (SpotType.SponsoringSpot == spot.Type.Template) ? GetSponsoringSpot(newSpotId) : GetSimpleSpot(newSpotId);
                }
                rspot.LocalSpotUsed = (bool)row["used"];
                spots.Add(rspot);
            }

            return spots;
        }

        #endregion

        #region ScheduleTariffScale
        /// <summary>
        /// Inserts the schedule-to-tariff-scale link and returns the insert helper's result, which
        /// elsewhere in this class is used as the new row id.
        /// </summary>
        public int AddScheduleTariffScale(ScheduleTariffScale scheduleTariffScale)
        {
            return ExecuteInsertQuery(ScheduleTariffScaleTable, GetScheduleTariffScaleParams(scheduleTariffScale));
        }

        public List<ScheduleTariffScale> GetScheduleTariffScale()
        {
            // Reads every row of the table with no filter, converting each through
            // RowToScheduleTariffScale.
            return GetAllRows(ScheduleTariffScaleTable, RowToScheduleTariffScale);
        }

        public void DeleteScheduleTariffScale(ScheduleTariffScale scheduleTariffScale)
        {
            ExecuteDeleteQuery(ScheduleTariffScaleTable, "id = " + scheduleTariffScale.Id);
        }

        public void UpdateScheduleTariffScale(ScheduleTariffScale scheduleTariffScale)
        {
            // Only schedule_id and tariff_scale_id are written; the row's id is used solely in the
            // where clause.
            ExecuteUpdateQuery(ScheduleTariffScaleTable, "id = " + scheduleTariffScale.Id, GetScheduleTariffScaleParams(scheduleTariffScale));
        }

        private ScheduleTariffScale RowToScheduleTariffScale(DataRow row)
        {
            return new ScheduleTariffScale()
            {
                Id = (Int32)row["id"],
                ScheduleId = (Int32)row["schedule_id"],
                TariffScaleId = (Int32)row["tariff_scale_id"]
            };
        }

        /// <summary>
        /// Id is left out of the column map, so insert and update can share it without touching the
        /// key.
        /// </summary>
        private static Dictionary<string, object> GetScheduleTariffScaleParams(ScheduleTariffScale scheduleTariffScale)
        {
            var pars = new Dictionary<string, object>();
            pars.Add("schedule_id", scheduleTariffScale.ScheduleId);
            pars.Add("tariff_scale_id", scheduleTariffScale.TariffScaleId);
            return pars;
        }
        #endregion

        #region Tariff Scales

        /// <summary>
        /// Copies a tariff scale through the object model. The template's column map is reused with
        /// name, network and dates overridden, then inserted. The returned id is used to build the
        /// new scale, and each of the template's discount values and base costs is rebound to it
        /// and inserted. The loaded child objects have their TariffScale reassigned before insert.
        /// </summary>
        public TariffScale CopyTariffScale(TariffScale template_tariff_scale, String name, Network network, DateTime begin_date, DateTime? end_date)
        {
            Dictionary<string, object> tariffScaleParams = GetTariffScaleParams(template_tariff_scale);
            tariffScaleParams["name"] = name;
            tariffScaleParams["network_id"] = network.Id;
            tariffScaleParams["begin_date"] = begin_date;
            tariffScaleParams["end_date"] = end_date;
            // A copy is never marked as the default scale, whatever the template had.
            tariffScaleParams["default_scale"] = 0;

            int scale_id = ExecuteInsertQuery(TariffScalesTable, tariffScaleParams);
            // The new scale object is built from the returned id and this accessor, so the copied
            // children point at the inserted row.
            TariffScale tariff_scale = new TariffScale(scale_id, this);
            List<DiscountValue> disc_values = GetDiscountValues(template_tariff_scale);
            foreach (DiscountValue disc_value in disc_values)
            {
                disc_value.TariffScale = tariff_scale;
                AddDiscountValue(disc_value);
            }
            List<BaseCost> base_costs = GetBaseCosts(template_tariff_scale);
            foreach (BaseCost base_cost in base_costs)
            {
                base_cost.TariffScale = tariff_scale;
                AddBaseCost(base_cost);
            }
            return tariff_scale;
        }

        /// <summary>
        /// Copies the scale in one SQL batch instead of object by object. It inserts the new scale
        /// from the old row and captures its id with SCOPE_IDENTITY. It then copies discount
        /// values, step-tariffing values and base costs with insert-select statements filtered by
        /// the old id.
        /// </summary>
        public Boolean CopyTariffScaleFast(TariffScale template_tariff_scale, String name, Network network, DateTime begin_date, DateTime? end_date)
        {
            // The order of the numbered steps matters: steps 2 to 4 use @scaleId, which only holds
            // a value after step 1's insert. The new scale always gets default_scale 0.
            var sql = @"
                  --1. создание новой тарифной сетки из старой
                    insert into mp_tariff_scales(schedules_id, begin_date, type, max_persent, exchange, network_id, name, end_date, default_scale, max_bonus_spots, default_payment_type_id)
                    select schedules_id, @begin_date, type, max_persent, exchange, @network_id, @name, @end_date, 0, max_bonus_spots, default_payment_type_id from mp_tariff_scales
                    where id=@oldScaleId

                    declare @scaleId int
                    set @scaleId = SCOPE_IDENTITY()

                    --2. копирование DiscountValue
                    insert into mp_discount_values(tariff_scales_id, default_value, min_value, max_value, apply_method, name, type_id, apply_type, combination_type, 
                    default_value_f, min_value_f, max_value_f, use_in_max_discount_calculation) select @scaleId, default_value, min_value, max_value, apply_method, name, type_id, apply_type, combination_type, 
                    default_value_f, min_value_f, max_value_f, use_in_max_discount_calculation from mp_discount_values where tariff_scales_id=@oldScaleId

                    --3. копирование StepValues
                    insert into mp_step_tariffing_values(tariff_scales_id, min_spot_duration, max_spot_duration, ratio)
                    select @scaleId, min_spot_duration, max_spot_duration, ratio from mp_step_tariffing_values where tariff_scales_id=@oldScaleId


                    --4. копирование BaseCost
                    insert into mp_base_costs(tariff_scales_id, date, day, cost, hour, show_type, tariff_type, spot_duration, broadcast_id)
                    select @scaleId, date, day, cost, hour, show_type, tariff_type, spot_duration, broadcast_id from mp_base_costs where tariff_scales_id=@oldScaleId
            ";
            var pars = new Dictionary<string, object>();
            pars.Add("oldScaleId", template_tariff_scale.Id);
            pars.Add("name", name);
            pars.Add("network_id", network.Id);
            pars.Add("begin_date", begin_date);
            pars.Add("end_date", end_date);
            // Success is judged only by SafeExecuteQuery returning a value above zero.
            return SafeExecuteQuery(sql, pars) > 0;

        }

        #endregion

        #region UsedDiscount
        public int AddUsedDiscount(UsedDiscount used_discount)
        {
            return ExecuteInsertQuery(USED_DISCOUNTS_TABLE, GetUsedDiscountParams(used_discount));
        }
        public void DeleteUsedDiscount(UsedDiscount discount)
        {
            ExecuteDeleteQuery(USED_DISCOUNTS_TABLE, "id = " + discount.Id);
        }
        public void UpdateUsedDiscount(UsedDiscount used_discount)
        {
            ExecuteUpdateQuery(USED_DISCOUNTS_TABLE, "id = " + used_discount.Id, GetUsedDiscountParams(used_discount));
        }

        /// <summary>
        /// Loads the used discounts of one plan and attaches the given plan object to each, so they
        /// share that instance instead of loading the plan again.
        /// </summary>
        private List<UsedDiscount> GetUsedDiscounts(MediaPlan plan)
        {
            return GetAllRows(USED_DISCOUNTS_TABLE, (row) =>
            {
                UsedDiscount realDisc = RowToUsedDiscount(row);
                realDisc.MediaPlan = plan;
                return realDisc;
            }, "mediaplans_id = " + plan.Id);
        }

        /// <summary>
        /// The value is written twice: cast to short into manager_value and in full into
        /// manager_value_f, the column read back on load. For example, 12.7 is stored as 12 and
        /// 12.7. MediaPlan and Discount must be set, since their ids are read here.
        /// </summary>
        private Dictionary<string, object> GetUsedDiscountParams(UsedDiscount used_discount)
        {
            var pars = new Dictionary<string, object>()
            {
                { "manager_value", (short)used_discount.Value},
                { "manager_value_f", used_discount.Value},
                { "discount_values_id",  used_discount.Discount.Id},
                { "mediaplans_id", used_discount.MediaPlan.Id },
                { "schedule_id", used_discount.ScheduleId },
                { "apply_type", used_discount.ApplyType },
                { "discount_enabled" , used_discount.Enabled},

            };
            return pars;
        }

        /// <summary>
        /// Builds a used discount from a row, loading its DiscountValue by id. Only MediaplanId is
        /// filled, not MediaPlan, so each caller that needs the plan attaches it itself.
        /// </summary>
        private UsedDiscount RowToUsedDiscount(DataRow row)
        {
            int id = (int)row["id"];
            UsedDiscount disc = new UsedDiscount(id);
            disc.Discount = GetDiscountValue((int)row["discount_values_id"]);
            disc.MediaplanId = (int)row["mediaplans_id"];
            disc.Value = (double)row["manager_value_f"];
            // schedule_id may be NULL, in which case ScheduleId keeps the value the constructor
            // gave it.
            if (!row.IsNull("schedule_id"))
            {
                disc.ScheduleId = (int)row["schedule_id"];
            }
            disc.Enabled = (bool)row["discount_enabled"];
            // The as-cast turns DBNull into null, leaving ApplyType at its default. A value boxed
            // as any type other than short also yields null.
            var at = row["apply_type"] as Nullable<short>;
            if (at != null){
                disc.ApplyType = (DiscountApplyType)at.Value;
			}
            return disc;
        }

        /// <summary>
        /// Finds every use of one discount value across plans. Each row makes its own GetMediaPlan
        /// call with the row's mediaplans_id and true as the second argument.
        /// </summary>
        public List<UsedDiscount> GetUsedDiscounts(DiscountValue value)
        {
            return GetAllRows(USED_DISCOUNTS_TABLE, (row) =>
            {
                UsedDiscount realDisc = RowToUsedDiscount(row);
                realDisc.MediaPlan = GetMediaPlan((int)row["mediaplans_id"], true);
                return realDisc;
            }, "discount_values_id = " + value.Id);
        }

        /// <summary>
        /// Returns all used discounts with MediaPlan left unset, since RowToUsedDiscount fills only
        /// MediaplanId.
        /// </summary>
        public List<UsedDiscount> GetUsedDiscounts()
        {
            return GetAllRows(USED_DISCOUNTS_TABLE, RowToUsedDiscount);
        }
        #endregion

        /// <summary>
        /// The component supplies the callback table through which connection errors and
        /// setting-load failures are reported.
        /// </summary>
        public IMediaPlannerComponent Component
        {
            get
            {
                return component;
            }
            set
            {
                component = value;
            }
        }

        /// <summary>
        /// Per-instance dictionaries keyed by int id, created empty with each accessor.
        /// </summary>
        private Dictionary<int, Covenantee> covenanteeCache = new Dictionary<int, Covenantee>();
        private Dictionary<int, MediaPlan> mediaPlansCache = new Dictionary<int, MediaPlan>();
        /// <summary>
        /// Empty until set by a constructor or ConnectionString; CreateConnection passes it
        /// unchanged to each new SqlConnection.
        /// </summary>
        private string connectionString = String.Empty;
        private Dictionary<int, User> usersCache = new Dictionary<int, User>();
        private Dictionary<int, TariffScale> tariffScaleCache = new Dictionary<int, TariffScale>();

        /// <summary>
        /// Leaves component null, so Component must be assigned before a connection error or a
        /// failed setting load can be reported.
        /// </summary>
        public MediaPlanDBAccessor()
        {
        }

        public MediaPlanDBAccessor(IMediaPlannerComponent component)
        {
            this.component = component;
        }

        public MediaPlanDBAccessor(IMediaPlannerComponent component, string connectionString)
        {
            this.component = component;
            this.connectionString = connectionString;

        }

        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        /// <summary>
        /// Tests the connection string by opening and closing a fresh connection. A failure
        /// reported by OpenConnection becomes false, and the using block disposes the connection
        /// either way.
        /// </summary>
        public bool CheckConnection()
        {
            using (SqlConnection conn = CreateConnection())
            {
                if (!OpenConnection(conn))
                {
                    return false;
                }
                CloseConnection(conn);
                return true;
            }
        }

        /// <summary>
        /// Each call returns a new, unopened connection, which the caller owns and must dispose.
        /// </summary>
        private SqlConnection CreateConnection()
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Returns false instead of throwing. A null connection is logged to the debug log. Any
        /// exception from Open is sent with its stack trace to the callback table with code 2, the
        /// same code used for setting deserialization errors.
        /// </summary>
        private bool OpenConnection(SqlConnection dbConnection)
        {
            try
            {
                if (dbConnection == null)
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", "Can`t create connection",
                        Solrovan.Sys.EVT_LOG_TYPE.EVTE_DBGLOG_TYPE_CFG_ERROR);
                    return false;
                }
                dbConnection.Open();
            }
            catch (Exception ex)
            {
                String message = string.Format("Error connecting to database: {0}\n{1}", ex.Message,
                                               ex.StackTrace);
                component.CallbackTable.SendMessage(2, message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// A null connection is only logged; otherwise the connection is closed, and disposing it
        /// is left to the caller.
        /// </summary>
        private void CloseConnection(SqlConnection dbConnection)
        {
            if (dbConnection == null)
            {
                Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", "Can`t close connection",
                    Solrovan.Sys.EVT_LOG_TYPE.EVTE_DBGLOG_TYPE_CFG_ERROR);
                return;
            }
            dbConnection.Close();
        }

        /// <summary>
        /// Reads the highest veri recorded under the name MediaPlannerComponent, so a row with veri
        /// 7 returns 7. A null table or no rows gives 0.
        /// </summary>
        public int GetActualDbVersion()
        {
            var versionRows = Select(String.Format("select top 1 veri from {0} where name = '{1}'  order by veri desc", DbVersions, "MediaPlannerComponent"));
            if (versionRows == null)
            {
                return 0;
            }
            if (versionRows.Rows.Count == 0)
            {
                return 0;
            }
            int ret = 0;
            try
            {
                // A value Convert.ToInt32 cannot handle, such as DBNull, throws here, and the
                // empty catch leaves ret at 0.
                ret = Convert.ToInt32(versionRows.Rows[0]["veri"]);
            }
            catch (Exception)
            {
               
            }
            return ret;
        }

        /// <summary>
        /// Counts positions by fetching every column of each matching row and taking the row count.
        /// </summary>
        public int GetCountPositions(MediaPlan mediaPlan)
        {
            DataTable dt = Select("SELECT * FROM " + PositionsTable + " WHERE mediaplans_id = " + mediaPlan.Id);
            return dt.Rows.Count;
        }

        /// <summary>
        /// Saves one position's per-schedule attributes. For each schedule id in PrivateParameters,
        /// it checks that the schedule belongs to the item's plan. It then updates the attribute's
        /// row when its id is zero or more, or inserts one otherwise. Finally, it deletes the
        /// position's rows for schedules not saved in this pass.
        /// </summary>
        public void UpdatePositionAttribute(int positionId, ReferenceSet<Phonogram>.ReferenceItem item)
        {
            List<string> schedulesId = new List<string>();

            foreach (int scheduleId in item.PrivateParameters)
            {
                // The ownership check runs only when the item has a value with a plan; without
                // one, every schedule id is saved.
                if (item.Value != null && item.Value.MediaPlan != null)
                {
                    if (item.Value.MediaPlan.PlanType == MediaPlanType.Local)
                    {
                        // A local plan accepts only its own schedule. With plan schedule 5,
                        // schedule id 7 is logged and skipped, and if any other schedule is saved,
                        // the old row for 7 is deleted below.
                        if (item.Value.MediaPlan.Schedule != null && item.Value.MediaPlan.Schedule.Id != scheduleId )
                        {
                            Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG",
                                 String.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", item.Value.MediaPlan.Name, scheduleId),
                                 Solrovan.Sys.EVT_LOG_TYPE.EVTE_DBGLOG_TYPE_ERROR);
                            continue;
                        }
                    }
                    else
                    {
                        // Schedule is not marked
                        // Или в талице schedules не содержится расписание с Id == scheduleId
                        if (scheduleId != -1 && item.Value.MediaPlan.Network != null && !item.Value.MediaPlan.ScheduleExists(scheduleId))
                        {
                            Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG",
                                 String.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", item.Value.MediaPlan.Name, scheduleId),
                                 Solrovan.Sys.EVT_LOG_TYPE.EVTE_DBGLOG_TYPE_ERROR);
                            continue;
                        }
                    }
                }

                var attr = item[scheduleId];
                attr.ScheduleId = scheduleId;
                attr.PositionId = positionId;
                var pars = GetPositionAttribute(attr);

                // A negative Id marks an attribute not yet stored. The insert's result becomes its
                // id, so the next save updates that row instead of inserting again.
                if (attr.Id >= 0)
                {
                    ExecuteUpdateQuery(PositionReplacementTable, "id = " + attr.Id, pars);
                }
                else
                {
                    attr.Id = ExecuteInsertQuery(PositionReplacementTable, pars);
                }
                schedulesId.Add(scheduleId.ToString());
            }

            // With nothing saved, the delete is skipped, so an empty or fully skipped pass leaves
            // existing rows untouched. Saving schedules 3 and 8 deletes the position's rows whose
            // schedules_id is outside (3, 8).
            if (schedulesId.Count > 0)
            {
                string idsLst = string.Join(", ", schedulesId.ToArray());
                ExecuteDeleteQuery(PositionReplacementTable,
                                   string.Format("position_id = {0} and schedules_id not in ({1})", positionId,
                                                 idsLst));
            }
        }

        /// <summary>
        /// Column map for one block placement. block_number is cast to short, and plan_number comes
        /// from the reference item's value, so item.Value must be set.
        /// </summary>
        private Dictionary<string, object> GetBlockItemParams(MediaPlanBlock block, ReferenceSet<Phonogram>.ReferenceItem item)
        {
            var pars = new Dictionary<string, object>();
            pars.Add("grid_blocks_id", block.GridBlock.Id);
            pars.Add("mediaplans_id", block.MediaPlan.Id);
            pars.Add("users_id", block.User.Id);
            pars.Add("grid_clock_pos_id", block.PositionId);
            pars.Add("date", block.Date);
            pars.Add("block_number", (short)item.Number);
            pars.Add("plan_number", item.Value.PlanNumber);
            pars.Add("first", block.First);
            pars.Add("version", item.Version);

            return pars;
        }

        /// <summary>
        /// Column map for a position attribute. discounts_enum is added only when there are
        /// identifiers, joined with semicolons, so 4 and 9 give "4;9". With none, the column is not
        /// written at all.
        /// </summary>
        private Dictionary<string, object> GetPositionAttribute(PositionAttribute attr)
        {
            var pars = new Dictionary<string, object>();
            pars.Add("position_id", attr.PositionId);
            pars.Add("schedules_id", attr.ScheduleId);
            pars.Add("release_date", attr.ReleaseDate);
            pars.Add("placementMethod", attr.Placement);
            pars.Add("released", attr.Released);
            pars.Add("is_bonus", attr.Bonus);
            pars.Add("sort_position", attr.SortPosition);

            if (attr.DiscountsIdentifiers.Count > 0)
            {
                pars.Add("discounts_enum", String.Join(";", attr.DiscountsIdentifiers.ToArray()));
            }

            return pars;
        }

        /// <summary>
        /// A spot counts as present in a version when any position row shares its plan id, plan
        /// number and version.
        /// </summary>
        public bool SpotExistsInVersion(Phonogram ph, int version)
        {
            DataTable dt = Select(String.Format("SELECT id FROM {0} WHERE mediaplans_id={1} and plan_number={2} and version={3}", PositionsTable, ph.MediaPlan.Id, ph.PlanNumber, version));
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Deletes every position row matching the spot's plan id, plan number and version,
        /// regardless of the other columns.
        /// </summary>
        public void RemoveAllSpotFromVersion(Phonogram ph, int version)
        {
            ExecuteDeleteQuery(PositionsTable, String.Format("mediaplans_id={0} and plan_number={1} and version={2}", ph.MediaPlan.Id, ph.PlanNumber, version));
        }

        

        #region Phonograms

        /// <summary>
        /// A missing row is not an error: a bare ExternalPhonogram carrying only the id is
        /// returned.
        /// </summary>
        public ExternalPhonogram GetExternalPhonogram(int id)
        {
            var dt = Select("SELECT * FROM " + PHTable + " WHERE id = " + id);
            if (dt.Rows.Count > 0)
            {
                return RowToExternalPhonogram(dt.Rows[0]);
            }
            else
            {
                return new ExternalPhonogram(id);
            }
        }

        /// <summary>
        /// Asks the host, through the callback table and the control's window handle, for a list of
        /// ids. It loads those phonogram rows with an OR filter and remembers the first loaded
        /// row's type, which is passed to the host on the next call.
        /// </summary>
        public List<ExternalPhonogram> GetExternalPhonograms(Control control)
        {
            var ids = component.CallbackTable.GetTrailers(control.Handle.ToInt32(), _lastSelectedMediaTypeInGetTrailersForm);
            if (ids == null || ids.Length == 0)
            {
                return new List<ExternalPhonogram>();
            }
            var idIn = "";
            foreach (var id in ids)
            {
                idIn = idIn + "id = " + id + " OR ";
            }
            // Drops the trailing " OR ", so ids 3 and 5 become "id = 3 OR id = 5".
            idIn = idIn.Substring(0, idIn.Length - 4);

            var all = GetAllRows(PHTable, RowToExternalPhonogram, idIn);
            // If none of the returned ids matches a row, First throws InvalidOperationException.
            _lastSelectedMediaTypeInGetTrailersForm = all.First().Type;
            return all;
        }

        /// <summary>
        /// Maps a phonogram row. Duration is divided by 1000 with integer division, so 30500
        /// becomes 30. Its attribute values are then read with a join and sorted into category,
        /// cast, voice and activity by each attribute's NICK.
        /// </summary>
        private ExternalPhonogram RowToExternalPhonogram(DataRow row)
        {
            int id = (int)row["id"];
            ExternalPhonogram spot = new ExternalPhonogram(id);
            spot.Name = (string)row["Name"];
            spot.Type = (Solrovan.MediaType)row["Type"];
            spot.RemovedFlag = ((int)row["Deleted"] != 0);
            spot.FileName = (string)row["FileName"];
            spot.PlannedDuration = (int)row["Duration"] / 1000;
            spot.SampleSize = (int)row["SmplSize"];
            spot.Frequency = (int)row["Freq"];
            spot.PhStart = (int)row["Ph_Start"];
            spot.PhStop = (int)row["Ph_Stop"];
            spot.PhStartThis = (int)row["StartThis"];
            spot.PhStartNext = (int)row["StartNext"];
            spot.DDB_ID = (int)row["DDB_ID"];
            spot.ID_Number = row["ID_Number"] as string;
            // Each attribute-value row carries its attribute's NICK; rows with a NULL or empty
            // NICK, or a NICK not listed below, are ignored.
            var dt = Select("select " + AttributesTable + ".Type, " + AttributesTable + ".NICK, ATTRIB_VALS.Name,ATTRIB_VALS.attr_id from PH_TO_ATTRVALS JOIN ATTRIB_VALS on PH_TO_ATTRVALS.attrval_id = ATTRIB_VALS.id JOIN " + AttributesTable + " on ATTRIB_VALS.attr_id = " + AttributesTable + ".id where PH_TO_ATTRVALS.ph_id = " + id);
            foreach (DataRow attrValRow in dt.Rows)
            {
                string nick = attrValRow.IsNull("NICK") ? string.Empty : (string)attrValRow["NICK"];
                if (!string.IsNullOrEmpty(nick))
                {
                    switch (nick)
                    {
                        // Category and cast keep only the last matching value. Voice and activity
                        // collect every value separated by semicolons, so two vocal values A and B
                        // give "A;B".
                        case "CATEGORY":
                            spot.Category = (string)attrValRow["Name"];
                            break;
                        case "ARTIST":
                            spot.Cast = (string)attrValRow["Name"];
                            break;
                        case "VOCAL":
                            if (!string.IsNullOrEmpty(spot.Voice))
                            {
                                spot.Voice += ";";
                            }
                            spot.Voice += (string)attrValRow["Name"];
                            break;
                        case "ACTIVITY":
                            if (!string.IsNullOrEmpty(spot.Activity))
                            {
                                spot.Activity += ";";
                            }
                            spot.Activity += (string)attrValRow["Name"];
                            break;
                    }
                }
            }
            return spot;
        }


        /// <summary>
        /// Adds an attribute only if none with the same nick and type exists. Name and nick are
        /// passed as parameters, with null turned into an empty string, while type is written into
        /// the statement text.
        /// </summary>
        public void CreateAttribute(string name, string nick, int type)
        {
            string checkStatement = String.Format("IF NOT EXISTS (SELECT ID FROM {0} WHERE NICK=@nick AND TYPE={1}) ", AttributesTable, type);
            checkStatement += "BEGIN ";
            checkStatement += String.Format("INSERT INTO {0} (Name,Type,Nick) VALUES (@name,{1},@nick) ", AttributesTable, type);
            checkStatement += "END";
            var pars = new Dictionary<string, object>();
            pars.Add("nick", nick ?? string.Empty);
            pars.Add("name", name ?? string.Empty);
            SafeExecuteQuery(checkStatement.ToString(), pars);
        }

        #endregion

        #region Settings

        /// <summary>
        /// Upserts a setting by name, and a null value is not stored at all. Otherwise an update is
        /// tried first; when it returns 0, the row is inserted and its id is put on the setting.
        /// </summary>
        public void UpdateSetting<T>(Setting<T> setting)
        {
            if (setting.Value == null)
            {
                return;
            }
            var pars = GetSettingParams(setting);
            // The name goes through EscapeSqlString because it is placed inside quotes in the
            // where clause.
            if (ExecuteUpdateQuery(SettingsTable, "name = '" + EscapeSqlString(setting.Name) + "'", pars) == 0)
            {
                setting.Id = ExecuteInsertQuery(SettingsTable, pars);
            }
        }

        /// <summary>
        /// Returns null when no row has the name; if several rows match, only the first returned is
        /// used.
        /// </summary>
        public Setting<T> GetSetting<T>(string name)
        {
            var dt = Select("SELECT * FROM " + SettingsTable + " WHERE name = '" + EscapeSqlString(name) + "'");
            if (dt.Rows.Count > 0)
            {
                return RowToSetting<T>(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// value holds the BinaryFormatter serialization of the setting's value, so the value's
        /// type must be serializable by that formatter. RowToSetting reads it back with the same
        /// formatter.
        /// </summary>
        private static Dictionary<string, object> GetSettingParams<T>(Setting<T> setting)
        {
            var pars = new Dictionary<string, object>()
            {
                { "name", setting.Name },
                { "enabled", setting.Enabled }
            };

            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, setting.Value);
                pars.Add("value", stream.ToArray());
            }
            return pars;
        }

        /// <summary>
        /// An empty blob yields default(T), as does a blob that fails with SerializationException.
        /// Any other failure, such as casting to a different T, is reported to the callback table
        /// and leaves Value as the constructor set it.
        /// </summary>
        private Setting<T> RowToSetting<T>(DataRow row)
        {
            int id = (int)row["id"];
            string name = (string)row["name"];
            Setting<T> setting = new Setting<T>(id, name);
            setting.Enabled = (bool)row["enabled"];
            byte[] value = (byte[])row["value"];
            if (value.Length == 0) { setting.Value = default(T); }
            else
            {
                using (var stream = new MemoryStream(value))
                {
                    var formatter = new BinaryFormatter();
                    try
                    {
                        setting.Value = (T)formatter.Deserialize(stream);
                    }
                    catch (SerializationException)
                    {
                        setting.Value = default(T);
                    }
                    catch (Exception ex)
                    {
                        component.CallbackTable.SendMessage(2, "Deserialize Exception: " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            return setting;
        }

        #endregion

        #region Reports

        /// <summary>
        /// A report template is stored as one row per application; this inserts the row for the
        /// given application.
        /// </summary>
        public int AddReportTemplate(ReportTemplate rt, ReportApplication rapp)
        {
            return ExecuteInsertQuery(ReportsTable, GetReportTemplateParams(rt, rapp));
        }

        public void DeleteReportTemplate(ReportTemplate rt)
        {
            // Rows are deleted by application id, so every application row of the template is
            // removed.
            foreach (var app in rt.ReportApplications)
            {
                ExecuteDeleteQuery(ReportsTable, string.Format("id = {0}", app.Id));
            }
        }

        public void UpdateReportTemplate(ReportTemplate rt)
        {
            foreach (var app in rt.ReportApplications)
            {
                ExecuteUpdateQuery(ReportsTable, string.Format("id = {0}", app.Id), GetReportTemplateParams(rt, app));
            }
        }


        /// <summary>
        /// applicationId is a row id; if no row matches, Rows[0] throws.
        /// </summary>
        public ReportTemplate GetReportTemplate(int applicationId)
        {
            DataTable dt = Select(String.Format(SELECT_BY_ID, ReportsTable, applicationId));
            return RowToReportTemplate(dt.Rows[0]);
        }

        /// <summary>
        /// Regroups the per-application rows into templates by merging rows with the same report
        /// type and name. Only the first application of each row is considered, and it is added
        /// only if the template has no application of that type yet. Two rows of one template with
        /// types A and B give one template with two applications.
        /// </summary>
        public List<ReportTemplate> GetReportTemplates()
        {
            var result = new List<ReportTemplate>();

            DataTable dt = Select(String.Format("select *from {0}", ReportsTable));
            foreach (DataRow row in dt.Rows)
            {
                var reportTemplate = RowToReportTemplate(row);
                var finded = result.Find(rep => rep.ReportType == reportTemplate.ReportType && rep.Name == reportTemplate.Name);
                if (finded != null)
                {
                    var exists = finded.ReportApplications.Exists(
                        app => reportTemplate.ReportApplications.Count > 0 && app.ApplicationType == reportTemplate.ReportApplications[0].ApplicationType);
                    if (!exists)
                    {
                        if (reportTemplate.ReportApplications.Count > 0)
                            finded.ReportApplications.Add(reportTemplate.ReportApplications[0]);
                    }
                }
                else
                    result.Add(reportTemplate);
            }
            return result;
        }

        private static Dictionary<string, object> GetReportTemplateParams(ReportTemplate rt, ReportApplication rapp)
        {
            var pars = new Dictionary<string, object>();
            pars["type"] = (int)rt.ReportType;
            pars["app_type"] = (int)rapp.ApplicationType;
            pars["is_used_app"] = rapp.IsActive;
            pars["xml"] = rapp.XmlTemplate;
            pars["xslt"] = rapp.XsltTemplate;
            pars["external_processor_name"] = rapp.ExternalReportProcessor;
            pars["processor_type"] = rapp.ProcessorType;
            // name is written only for custom reports with a non-empty name.
            if (rt.ReportType == ReportTypes.CustomReport)
                if (!string.IsNullOrEmpty(rt.Name))
                    pars["name"] = rt.Name;

            return pars;
        }

        #endregion
    }
}
