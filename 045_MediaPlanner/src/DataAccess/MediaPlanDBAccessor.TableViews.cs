/*
 * Builds tabular views of covenantees, media plans and plan audio files, and runs the generic
 * insert, update and delete statements for this accessor. Each plan view runs one main SELECT,
 * adds extra columns, then fills them: FillRowsWithAdditionInfo batches the schedule, tariff scale
 * and spot count lookups, SetupMediaPlanRow runs one account query per row to derive status text,
 * bills, payments and balance, and FillMediaplanOwners replaces userName with owner logins.
 * RefreshMediaPlanRow rebuilds one plan's row and copies it into an existing table by column
 * position. Writes to the media plan table clear mediaPlansCache first, and inserts run in a
 * transaction that returns the new identity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using MediaPlanner.ObjectModel;
using System.Linq;

namespace MediaPlanner.DataAccess
{   
    public partial class MediaPlanDBAccessor : IDisposable
    {
        /// <summary>
        /// Returns covenantees that have at least one media plan overlapping the day range
        /// start..end, with the owning user's id, login and full name; passing a user narrows the
        /// list to covenantees whose users_id is that user.
        /// </summary>
        public DataTable CreateCovenanteeTableViewByActivity(DateTime start_interval, DateTime end_interval, User user)
        {
            // Only the date parts are passed, so times of day in the arguments have no effect on
            // the match.
            var parameters = new Dictionary<string, object>
            {
                {"begin", start_interval.Date},
                {"end", end_interval.Date}
            };

            // A plan counts as active when it begins inside the range, ends inside it, or spans it
            // entirely. For a range 10–20 March, a plan from 5 to 25 March matches only the third
            // test, and a plan from 1 to 9 March matches none.
            string availabireInActivityMP = @"SELECT mp_covenantees.id, name, contacts, insertionTime, modificationTime,
                    users.id AS usersId, users.login, users.FullName AS userFullName
                FROM mp_covenantees 
			        INNER JOIN users ON mp_covenantees.users_id = users.id
		        WHERE mp_covenantees.id IN 
		        (
			        SELECT covenantees_id
			        FROM mp_mediaplans
			        WHERE 
				        (begin_date >= @begin AND begin_date <= @end)
				        OR 
				        (end_date >= @begin AND end_date <= @end)
				        OR
				        (begin_date <= @begin AND end_date >= @end)
		        )";
            
            if (user != null)
            {
                // Appended after the closing parenthesis, so it filters the outer covenantee rows,
                // not the subquery.
                availabireInActivityMP += " AND users.id = @userID";
                parameters.Add("userID", user.Id);                
            }

            DataTable dt = Select(availabireInActivityMP, parameters);
            // Three string columns are added after the query, so every row starts with null in
            // them.
            dt.Columns.Add(new DataColumn("Organization1", typeof(string)));
            dt.Columns.Add(new DataColumn("Organization2", typeof(string)));
            dt.Columns.Add(new DataColumn("Organization3", typeof(string)));
            return dt;
        }

        /// <summary>
        /// Lists media plans with their network, creator, covenantee and payment type names;
        /// covenantee_Id null or -1 means no covenantee filter, and user null means no owner
        /// filter.
        /// </summary>
        public DataTable CreateMediaPlanTableView(int? covenantee_Id, User user)
        {
            // -1 acts as the no-filter marker, so an explicit -1 behaves the same as null.
            int covId = covenantee_Id ?? -1;
            var parameters = new Dictionary<string, object>();            
            // DISTINCT is needed because the LEFT JOIN to mp_owners_mediaplans yields one row per
            // owner; with two owners a plan would otherwise appear twice. Plans without a matching
            // network row are dropped by the inner join.
            string select = 
                @"SELECT Distinct mp_mediaplans.id,
                         mp_mediaplans.name,
                         mp_mediaplans.name_detailed,
                         mp_mediaplans.begin_date,
                         mp_mediaplans.end_date,
                         mp_mediaplans.modify_date,
                         mp_mediaplans.status as statusId,
						 mp_mediaplans.cost,
						 mp_mediaplans.releasedCost,
                         mp_mediaplans.payment_way as paymentWayId,
                         mp_mediaplans.type as mediaplanType,
                         mp_mediaplans.description,
                         mp_mediaplans.organization_id,
                         NETWORKS.name AS sheduleName,
						 users.fullname AS userName,
                         mp_covenantees.name AS covenantee,
                         mp_payment_types.name as PaymentName,
                         mp_mediaplans.creation_date,
                         mp_mediaplans.mode,
                         mp_mediaplans.last_position_changed_time
                  FROM mp_mediaplans INNER JOIN
                       NETWORKS ON mp_mediaplans.network_id = NETWORKS.id LEFT OUTER JOIN users ON  
					   mp_mediaplans.users_id = users.id LEFT OUTER JOIN
                       mp_covenantees on mp_covenantees.id = mp_mediaplans.covenantees_id LEFT OUTER JOIN
					   mp_payment_types on mp_payment_types.id = mp_mediaplans.payment_way LEFT OUTER JOIN
					   mp_owners_mediaplans on mp_owners_mediaplans.id_mediaplan = mp_mediaplans.id";

            bool hasFilters = false;
            if (covId != -1)
            {
                select += " WHERE mp_mediaplans.covenantees_id = @covenantees_id";
                parameters["covenantees_id"] = covId;
                hasFilters = true;
            }
            if(user != null)
            {
                // The first filter opens the WHERE clause and later ones are chained with AND.
                select += hasFilters ? " AND " : " WHERE ";
                select += "mp_owners_mediaplans.id_user = @userID";
                parameters["userID"] = user.Id;
                hasFilters = true;
            }

            // The flag passed is true only when no WHERE clause has been appended yet.
            select = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, select, !hasFilters, "mp_mediaplans.ignoreByMediaPlaner = 0");
            
            select += " order by mp_mediaplans.name";
            
            DataTable dt = Select(select, parameters);
            // The primary key on id is what lets RefreshMediaPlanRow locate a row with Rows.Find.
            dt.PrimaryKey = new DataColumn[] {dt.Columns["id"]};

            // These columns have no source in the query; SetupMediaPlanRow fills status through
            // mediaplan_type_id, and FillRowsWithAdditionInfo fills spots_count and the two text
            // lists.
            dt.Columns.Add(new DataColumn("status", typeof(string)));
            dt.Columns.Add(new DataColumn("bills", typeof(string)));
            dt.Columns.Add(new DataColumn("payments", typeof(decimal)));
            dt.Columns.Add(new DataColumn("balance", typeof(decimal)));
            dt.Columns.Add(new DataColumn("payment_way", typeof(string)));
            dt.Columns.Add(new DataColumn("type", typeof(string)));
            dt.Columns.Add(new DataColumn("mediaplan_type_id", typeof(int)));
            dt.Columns.Add(new DataColumn("spots_count", typeof(decimal)));
            dt.Columns.Add(new DataColumn("schedules_text_list", typeof(string)));
            dt.Columns.Add(new DataColumn("tariff_scale_text_list", typeof(string)));

            // Must run after the columns above exist, since it writes into them.
            FillRowsWithAdditionInfo(dt);           
            // Runs last so owner logins overwrite the creator's full name in userName; plans with
            // no owner rows keep the full name.
            FillMediaplanOwners(dt, "userName");

            return dt;
        }
        /// <summary>
        /// Loads owners for every media plan, with no id filter, and writes each plan's owner
        /// logins into columnName joined with "; ", e.g. "alice; bob".
        /// </summary>
        private void FillMediaplanOwners(DataTable dt,string columnName)
        {
            var ownersDict = GetOwnersForMediaplans();
            foreach (DataRow row in dt.Rows)
            {
                // Requires an int id column; the unboxing cast throws otherwise.
                var mpId = (int)row["id"];
                User[] owners;
                if (ownersDict.TryGetValue(mpId, out owners))
                {
                    row[columnName] = String.Join("; ", owners.Select(u => u.Login));
                }
            }
        }
        
        /// <summary>
        /// Returns a map from media plan id to its owners; null or empty ids reads every owner row,
        /// and plans without owners have no key.
        /// </summary>
        public Dictionary<int, User[]> GetOwnersForMediaplans(params int[] ids)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Select");
            sb.AppendLine("users.*");
            sb.AppendLine(", mp_owners_mediaplans.id_mediaplan");
            sb.AppendLine("FROM mp_owners_mediaplans JOIN users on users.id = mp_owners_mediaplans.id_user");
            if (ids != null && ids.Any())
            {
                // The ids are joined into an IN list, so 3 and 7 give "IN (3,7)".
                sb.AppendLine(string.Format("where mp_owners_mediaplans.id_mediaplan IN ({0})",string.Join(",", ids)));
            }

            var dt = Select(sb.ToString());
            var result = new Dictionary<int, User[]>();

            // Rows are grouped by plan id and each row becomes a User through RowToUser, so a plan
            // with two owner rows maps to a two-element array.
            foreach (var group in dt.Rows.Cast<DataRow>().GroupBy(row=>(int)row["id_mediaplan"]))
            {
                result[group.Key] = group.Select(RowToUser).ToArray();
            }

            return result;
        }

        /// <summary>
        /// Copies from arr only the keys dst lacks, so for a shared key dst's value wins. With dst
        /// {1:5} and arr {1:9, 2:4} the result is {1:5, 2:4}.
        /// </summary>
        private void ConcatDicts(Dictionary<int, int> dst, Dictionary<int, int> arr)
        {
            foreach (KeyValuePair<int, int> pair in arr)
            {
                if (!dst.ContainsKey(pair.Key))
                {
                    dst[pair.Key] = pair.Value;
                }
            }
        }


        /// <summary>
        /// Collects the int id of each row in row order, for passing plan ids to GetSpotsCount.
        /// </summary>
        private List<int> GetMediaplansId(DataRowCollection collection)
        {
            List<int> arr = new List<int>(collection.Count);
            foreach (DataRow row in collection)
            {
                arr.Add((int)row["id"]);
            }
            return arr;
        }

        /// <summary>
        /// Returns spot counts by plan id from two GetSpotsCount lookups, with 0 and 1 as second
        /// argument; counts from the call with 1 take precedence and the call with 0 only fills ids
        /// the other lacks.
        /// </summary>
        private Dictionary<int, int> GetSpotsCountForMediaplans(DataRowCollection collection)
        {
            List<int> arr = GetMediaplansId(collection);
            // Returns early so no lookup runs with an empty id list.
            if (arr.Count == 0)
            {
                return new Dictionary<int, int>();
            }
            Dictionary<int, int> forSchedule = GetSpotsCount(arr, 0);
            Dictionary<int, int> forMediaplan = GetSpotsCount(arr, 1);
            ConcatDicts(forMediaplan, forSchedule);
            return forMediaplan;
        }

        /// <summary>
        /// Returns plans on a network that use a schedule, either as main schedule or through
        /// mp_mediaplan_scheds, whose status lies between Approved and OnAir inclusive and whose
        /// dates overlap the range.
        /// </summary>
        public DataTable CreateMediaPlanTableView(Network network, Schedule schedule, DateTime beginDate, DateTime endDate)
        {
            // The network, schedule and status tests sit in the INNER JOIN's ON clause, so failing
            // plans drop out as they would in WHERE. The date test keeps a plan covering the whole
            // range, one still running on begin_date, or one starting on or after begin_date and
            // before end_date; for 1–10 May a plan from 10 to 20 May matches none of the three.
            string select =
                @"SELECT mp_mediaplans.id,
                         mp_mediaplans.name,
                         mp_mediaplans.name_detailed,
                         mp_mediaplans.begin_date,
                         mp_mediaplans.end_date,
                         mp_mediaplans.modify_date,
                         mp_mediaplans.status as statusId,
						 mp_mediaplans.cost,
						 mp_mediaplans.releasedCost,
                         mp_mediaplans.payment_way as paymentWayId,
                         mp_mediaplans.type as mediaplanType,
                         mp_mediaplans.description,
                         mp_mediaplans.organization_id,
                         NETWORKS.name AS sheduleName,
						 users.fullname AS userName,
						 mp_covenantees.name AS covenantee,
                         mp_payment_types.name as PaymentName,
                         mp_payment_types.color as PaymentColor,
                         mp_mediaplans.creation_date,
                         mp_mediaplans.mode,
                         mp_mediaplans.last_position_changed_time
                  FROM mp_mediaplans INNER JOIN
                       NETWORKS ON mp_mediaplans.network_id = @network_id and mp_mediaplans.network_id = NETWORKS.id and mp_mediaplans.status >= @begin_status and mp_mediaplans.status <= @end_status
                       and (mp_mediaplans.schedules_id=@schedule_id or @schedule_id in (select schedule_id from mp_mediaplan_scheds where mediaplan_id=mp_mediaplans.id))
                       LEFT OUTER JOIN users ON  
					   mp_mediaplans.users_id = users.id LEFT OUTER JOIN 
					   mp_covenantees on mp_covenantees.id = mp_mediaplans.covenantees_id LEFT OUTER JOIN
					   mp_payment_types on mp_payment_types.id = mp_mediaplans.payment_way 
                  WHERE   
                       ((mp_mediaplans.begin_date <= @begin_date AND @end_date <= mp_mediaplans.end_date) OR
                       (mp_mediaplans.begin_date <= @begin_date AND @begin_date <= mp_mediaplans.end_date) OR
                       (mp_mediaplans.begin_date >= @begin_date AND mp_mediaplans.begin_date < @end_date))";
            // false here because the query above already ends in a WHERE clause.
            select = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, select, false, "mp_mediaplans.ignoreByMediaPlaner = 0");
            select += " order by mp_mediaplans.name";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters["network_id"] = network.Id;
            parameters["schedule_id"] = schedule.Id;
            parameters["begin_date"] = beginDate.Date;
            parameters["end_date"] = endDate.Date;
            // The status bounds are compared numerically, so the range covers every enum value
            // whose integer lies between Approved and OnAir.
            parameters["begin_status"] = (int)MediaPlanStatus.Approved;
            parameters["end_status"] = (int)MediaPlanStatus.OnAir;

            DataTable dt = Select(select, parameters);
            dt.PrimaryKey = new DataColumn[] { dt.Columns["id"] };

            // Compared with the other overload this table adds status_id and editor_name, and its
            // query adds PaymentColor, so column positions differ between the two tables.
            dt.Columns.Add(new DataColumn("status", typeof(string)));
            dt.Columns.Add(new DataColumn("bills", typeof(string)));
            dt.Columns.Add(new DataColumn("payments", typeof(decimal)));
            dt.Columns.Add(new DataColumn("balance", typeof(decimal)));
            dt.Columns.Add(new DataColumn("payment_way", typeof(string)));
            dt.Columns.Add(new DataColumn("type", typeof(string)));
            dt.Columns.Add(new DataColumn("mediaplan_type_id", typeof(int)));
            dt.Columns.Add(new DataColumn("status_id", typeof(decimal)));
            dt.Columns.Add(new DataColumn("spots_count", typeof(decimal)));
            dt.Columns.Add(new DataColumn("schedules_text_list", typeof(string)));
            dt.Columns.Add(new DataColumn("editor_name", typeof(string)));
            dt.Columns.Add(new DataColumn("tariff_scale_text_list", typeof(string)));            

            FillRowsWithAdditionInfo(dt);
            FillMediaplanOwners(dt, "userName");

            return dt;
        }

        /// <summary>
        /// Fills spots_count and the schedule and tariff scale lists for each row and calls
        /// SetupMediaPlanRow on it. The three lookups each run once for the whole table, before the
        /// row loop, using all plan ids.
        /// </summary>
        private void FillRowsWithAdditionInfo(DataTable dt)
        {
            List<string> mediaplanIds = new List<string>();

            foreach (DataRow row in dt.Rows)
            {
                var mediaplanType = (MediaPlanType)((int)row["mediaplanType"]);                
                // Ids are kept as strings because they are joined straight into the IN lists of
                // the lookup queries.
                mediaplanIds.Add(row["id"].ToString());
            }

            var schedules = this.GetMediaplansSchedules(mediaplanIds);
            var spots_count = this.GetSpotsCountForMediaplans(dt.Rows);
            var tariffScales = this.GetMediaplansTariffScales(mediaplanIds);
            foreach (DataRow dr in dt.Rows)
            {
                // Also runs one account query per row, so the cost grows with the row count.
                SetupMediaPlanRow(dr);
                var mediaplanId = (int)dr["id"];
                // Plans missing from the spot map get 0.
                dr["spots_count"] = spots_count.ContainsKey(mediaplanId) ? spots_count[mediaplanId] : 0;
                var mtype = (MediaPlanType)((int)dr["mediaplanType"]);                
                // A plan without schedules has no key in the map; the indexer throws
                // KeyNotFoundException and the catch turns that into an empty string.
                try
                {
                    dr["schedules_text_list"] = string.Join("; ", schedules[mediaplanId].ToArray());
                }
                catch (Exception)
                {
                    dr["schedules_text_list"] = "";
                }
                // Same pattern as above: a plan with no tariff scale key gets an empty string.
                try
                {
                    dr["tariff_scale_text_list"] = string.Join("; ", tariffScales[mediaplanId].ToArray());
                }
                catch (Exception)
                {
                    dr["tariff_scale_text_list"] = "";
                }                
            }
        }

        /// <summary>
        /// Maps plan id to the distinct schedule names it uses: its main schedule when schedules_id
        /// is positive, plus every schedule listed in mp_mediaplan_scheds.
        /// </summary>
        private Dictionary<int, List<string>> GetMediaplansSchedules(List<string> mediaplanIds)
        {
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();

            if (mediaplanIds.Count == 0)
            {
                return result;
            }

            // UNION ALL keeps duplicates, so a schedule that is both main and extra comes back
            // twice. Main "Morning" plus extras "Morning" and "Evening" give ["Morning",
            // "Evening"], shown later as "Morning; Evening".
            string query = string.Format(
                @" select mp_mediaplans.id as mp_id, schedules.name as sched_name from mp_mediaplans, schedules 
                                            where mp_mediaplans.schedules_id > 0 and mp_mediaplans.schedules_id = schedules.id and mp_mediaplans.id in ({0})
                                            union all
                                            select mp_mediaplan_scheds.mediaplan_id as mp_id, schedules.name as sched_name from mp_mediaplan_scheds, schedules 
                                            where mp_mediaplan_scheds.schedule_id = schedules.id and mp_mediaplan_scheds.mediaplan_id in ({0})",
                                            string.Join(",", mediaplanIds.ToArray()) );
            DataTable dt = Select(query);

            foreach (DataRow dr in dt.Rows)
            {
                int mediaplanId = (int)dr["mp_id"];
                string mediaplanSchedule = (string)dr["sched_name"];

                if (!result.ContainsKey(mediaplanId))
                {
                    result.Add(mediaplanId, new List<string>());
                }

                // Keeps first-seen order while skipping repeated names.
                if (!result[mediaplanId].Contains(mediaplanSchedule))
                {
                    result[mediaplanId].Add(mediaplanSchedule);
                }
            }

            return result;
        }

        /// <summary>
        /// Same shape as GetMediaplansSchedules but for tariff scale names; the first half takes
        /// the plan's own tariff_scales_id only when its schedules_id is positive, the second takes
        /// one from each mp_mediaplan_scheds row.
        /// </summary>
        private Dictionary<int, List<string>> GetMediaplansTariffScales(List<string> mediaplanIds)
        {
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();

            if (mediaplanIds.Count == 0)
            {
                return result;
            }

            string query = string.Format(
               @" select mp_mediaplans.id as mp_id, mp_tariff_scales.name as scale_name from mp_mediaplans, mp_tariff_scales 
                                            where mp_mediaplans.schedules_id > 0 and mp_mediaplans.tariff_scales_id = mp_tariff_scales.id and mp_mediaplans.id in ({0})
                                            union all
                                            select mp_mediaplan_scheds.mediaplan_id as mp_id, mp_tariff_scales.name as scale_name from mp_mediaplan_scheds, mp_tariff_scales 
                                            where mp_mediaplan_scheds.tariff_scales_id = mp_tariff_scales.id and mp_mediaplan_scheds.mediaplan_id in ({0})",
                                           string.Join(",", mediaplanIds.ToArray()));
           
                DataTable dt = Select(query);
                foreach (DataRow dr in dt.Rows)
                {
                    int mediaplanId = (int)dr["mp_id"];
                    string scale_name = (string)dr["scale_name"];

                    if (!result.ContainsKey(mediaplanId))
                    {
                        result.Add(mediaplanId, new List<string>());
                    }

                    // Duplicates from the UNION ALL are dropped here, keeping first-seen order.
                    if (!result[mediaplanId].Contains(scale_name))
                    {
                        result[mediaplanId].Add(scale_name);
                    }
                }

            return result;
        }

        /// <summary>
        /// Builds a single-row table for one plan with the same twenty query columns, in the same
        /// order, as the covenantee/user overload of CreateMediaPlanTableView, plus the seven
        /// columns SetupMediaPlanRow fills; spot counts and text lists are not included.
        /// </summary>
        private DataRow CreateMediaPlanRow(int mediaPlanId)
        {
            // The network name is aliased channelName instead of sheduleName but sits at the same
            // position, which is what the positional copy in RefreshMediaPlanRow relies on.
            string select =
                @"SELECT mp_mediaplans.id,
                         mp_mediaplans.name,
                         mp_mediaplans.name_detailed,
                         mp_mediaplans.begin_date,
                         mp_mediaplans.end_date,
                         mp_mediaplans.modify_date,
                         mp_mediaplans.status as statusId,
						 mp_mediaplans.cost,
						 mp_mediaplans.releasedCost,
                         mp_mediaplans.payment_way as paymentWayId,
                         mp_mediaplans.type as mediaplanType,
                         mp_mediaplans.description,
                         mp_mediaplans.organization_id,
                         networks.name AS channelName,
						 users.fullname AS userName,
						 mp_covenantees.name AS covenantee,
                         mp_payment_types.name as PaymentName,
                         mp_mediaplans.creation_date,
                         mp_mediaplans.mode,
                         mp_mediaplans.last_position_changed_time
                  FROM mp_mediaplans INNER JOIN
                       networks ON mp_mediaplans.network_id = networks.id LEFT OUTER JOIN users ON  
					   mp_mediaplans.users_id = users.id LEFT OUTER JOIN 
					   mp_covenantees on mp_covenantees.id = mp_mediaplans.covenantees_id LEFT OUTER JOIN
					   mp_payment_types on mp_payment_types.id = mp_mediaplans.payment_way
                  WHERE mp_mediaplans.id = " + mediaPlanId;

            DataTable dt = Select(select);
            dt.PrimaryKey = new DataColumn[] { dt.Columns["id"] };

            dt.Columns.Add(new DataColumn("status", typeof(string)));
            dt.Columns.Add(new DataColumn("bills", typeof(string)));
            dt.Columns.Add(new DataColumn("payments", typeof(decimal)));
            dt.Columns.Add(new DataColumn("balance", typeof(decimal)));
            dt.Columns.Add(new DataColumn("payment_way", typeof(string)));
            dt.Columns.Add(new DataColumn("type", typeof(string)));
            dt.Columns.Add(new DataColumn("mediaplan_type_id", typeof(int)));

            // An id with no matching plan leaves the table empty, and indexing row 0 then throws.
            DataRow newRow = dt.Rows[0];
            SetupMediaPlanRow(newRow);
            
            return newRow;
        }

        /// <summary>
        /// Replaces or adds one plan's row in a table built by CreateMediaPlanTableView, matching
        /// on the primary key set there.
        /// </summary>
        public void RefreshMediaPlanRow(DataTable dt, int mediaPlanId)
        {
            DataRow oldRow = dt.Rows.Find(mediaPlanId);
            DataRow newRow = CreateMediaPlanRow(mediaPlanId);
            // Owner logins are written into the new row before copying; this reloads owners for
            // all plans.
            FillMediaplanOwners(newRow.Table, "userName");

            if (oldRow == null)
            {
                // ImportRow copies the row into dt, matching columns by name.
                dt.ImportRow(newRow);
                return;
            }

            // Values are copied by position, so the leading columns of both tables must line up;
            // against the covenantee/user overload the first 27 do. Columns past that count, such
            // as spots_count, keep their old values.
            int count = Math.Min(oldRow.Table.Columns.Count, newRow.Table.Columns.Count);
            for (int i = 0; i < count; i++)
            {
                oldRow[i] = newRow[i];
            }
        }

        /// <summary>
        /// Derives the display values of one plan row and runs one query for the plan's accounts.
        /// </summary>
        private void SetupMediaPlanRow(DataRow row)
        {
            var valuesDict = new Dictionary<string, object>();
            // Cast to short first, so statusId must arrive as a boxed short; any other boxed type
            // makes the unbox throw.
            row["status"] = MediaPlannerUtils.MediaPlanStatusToString((MediaPlanStatus)(short)row["statusId"]);
            valuesDict["mediaplan_id"] = row["id"];
            // One row per account number linked to the plan, with the sum of its payments; an
            // account with no payments yields a null sum.
            DataTable dt = Select("select mp_accounts.number, Sum(mp_payments.price) sum FROM mp_accounts LEFT JOIN mp_payments ON  \r\n\t\t\t\t\tmp_accounts.id = mp_payments.account_id \r\n\t\t\t\t\tLEFT JOIN mp_account_mediaplans ON mp_accounts.id = mp_account_mediaplans.account_id\r\n\t\t\t\t\tWHERE mp_account_mediaplans.mediaplan_id = @mediaplan_id GROUP BY number",valuesDict);
            StringBuilder sb = new StringBuilder();
            decimal? foundBalance = null;
            foreach (DataRow accRow in dt.Rows)
            {                
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append((string)accRow[0]);

                if (!accRow.IsNull("sum"))
                {
                    // Null sums are skipped, and the first non-null sum starts the total from 0.
                    // Accounts A1 (300) and A2 (no payments) give bills "A1, A2" and payments 300.
                    foundBalance = (foundBalance ?? 0) + (decimal)accRow["sum"];
                }
            }
            row["bills"] = sb.ToString();
            // If no account has any payment, payments stays null rather than 0.
            if (foundBalance.HasValue)
            {
                row["payments"] = foundBalance;
            }

            // releasedCost takes priority and cost is the fallback.
            decimal? releasedCost = null;
            if (!row.IsNull("releasedCost"))
            {
                releasedCost = (decimal)row["releasedCost"];
            }
            else if (!row.IsNull("cost"))
            {
                releasedCost = (decimal)row["cost"];
            }

            // Missing values count as zero: payments 300 with releasedCost null and cost 500 give
            // balance -200, and no accounts with no costs give 0.
            row["balance"] = (foundBalance ?? 0.0m) - (releasedCost ?? 0.0m); 

            // Without a payment type name the text for DirectSale is used.
            row["payment_way"] = !row.IsNull("PaymentName") ? (string)row["PaymentName"] : MediaPlannerUtils.PaymentWayToString(PaymentWay.DirectSale);
            // A null mediaplanType is treated as type 0 for both the text and the id column.
            row["type"] = MediaPlannerUtils.MediaplanTypeToString((MediaPlanType)(!row.IsNull("mediaplanType") ? (int)row["mediaplanType"] : 0));
            row["mediaplan_type_id"] = (MediaPlanType)(!row.IsNull("mediaplanType") ? (int)row["mediaplanType"] : 0);
        }

        /// <summary>
        /// Returns one row per phonogram of each plan overlapping begin..end, with phonogram file
        /// details, plan data, covenantee name and schedule name, sorted by ph_id.
        /// </summary>
        public DataTable GetFilesControl(DateTime begin, DateTime end)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@begin", begin.Date);
            parameters.Add("@end", end.Date);

            // Overlap test: a plan from 1 to 15 June matches a 10–20 June range because it starts
            // before the range ends and ends after it begins. Inner joins drop plans with no
            // phonograms or no covenantee; the schedule join is outer, so sch_name can be null.
            string select = @"
                SELECT mp_mediaplans.covenantees_id, mp_covenantees.name AS covenantees_name, mp_mediaplans.begin_date, mp_mediaplans.end_date, mp_mediaplans.id,
	                   mp_mediaplans.schedules_id, mp_phonograms.ph_id, mp_phonograms.id AS spot_id, PH.ID_Number, PH.DDB_ID, PH.Name AS ph_name, PH.FileName AS ph_filename, PH.Duration AS ph_duration, 
	                   mp_mediaplans.id AS mp_id, mp_mediaplans.name AS mp_name, mp_mediaplans.status AS mp_status,
                       mp_mediaplans.description AS mp_description, PH.SmplSize, PH.Freq, PH.Ph_Start, PH.Ph_Stop, PH.StartNext, PH.StartThis, mp_phonograms.duration AS mp_duration, PH.Deleted AS ph_deleted, SCHEDULES.name AS sch_name
                FROM mp_mediaplans 
	                INNER JOIN mp_phonograms ON mp_mediaplans.id = mp_phonograms.mediaplan_id 
	                INNER JOIN PH ON mp_phonograms.ph_id = PH.id 
	                INNER JOIN mp_covenantees ON mp_mediaplans.covenantees_id = mp_covenantees.id
	                LEFT OUTER JOIN SCHEDULES ON mp_mediaplans.schedules_id = SCHEDULES.id
                WHERE mp_mediaplans.begin_date <= @end AND mp_mediaplans.end_date >= @begin
            ";

            // false here because the query already contains its WHERE clause.
            select = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, select, false, "mp_mediaplans.ignoreByMediaPlaner = 0");
            // Sorting by ph_id keeps all rows of one phonogram next to each other.
            select += " ORDER BY mp_phonograms.ph_id";

            DataTable result = Select(select, parameters);
            return result;
        }

        /// <summary>
        /// Inserts every dictionary in parameters as a row of tableName with one statement in one
        /// transaction, returning what GetLastIdentity reads before commit. Returns -1 if the
        /// connection does not open and 0 after any exception, which is rolled back and logged.
        /// </summary>
        public int ExecuteMultiInsertQuery(string tableName, List<Dictionary<string, object>> parameters)
        {
            // Any write to the media plan table clears the whole mediaPlansCache before the
            // statement is built.
            if (tableName == MediaPlansTable)
            {
                mediaPlansCache.Clear();
            }

            string query = BuildMultiInsertQuery(tableName, parameters);

            SqlTransaction transaction = null;
            using (SqlConnection connection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(connection))
                    {
                        return -1;
                    }

                    // A single transaction means the rows are inserted together or, after a
                    // rollback, not at all.
                    transaction = connection.BeginTransaction();

                    ExecuteMultiQuery(query, transaction, connection, parameters);

                    // Read on the same transaction and connection, before Commit, so it belongs to
                    // this insert's session.
                    int ret = GetLastIdentity(tableName, transaction, connection);

                    transaction.Commit();

                    return ret;
                }
                catch (Exception ex)
                {
                    // transaction is still null when opening or BeginTransaction failed, so there
                    // is nothing to roll back.
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }

                    string errorMsg = String.Format("An error with the database (ExecuteMultiInsertQuery): {0}\n{1}\n",
                        ex.Message, ex.StackTrace);
                    component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, errorMsg);
                    return 0;
                }
                finally
                {
                    CloseConnection(connection);
                }
            }
        }

        /// <summary>
        /// Single-row insert with the same return codes as the multi-row version. When
        /// openConnection is false the method neither opens nor closes the connection itself.
        /// </summary>
        public int ExecuteInsertQuery(string tableName, Dictionary<string, object> parameters, bool openConnection)
        {
            if (tableName == MediaPlansTable)
            {
                mediaPlansCache.Clear();
            }

            // BuildInsertQuery removes "::"-prefixed keys from parameters, so the caller's
            // dictionary changes and the error log below lists only the bound values.
            string query = BuildInsertQuery(tableName, parameters);
            Debug.WriteLine(query);

            SqlTransaction transaction = null;
            using (SqlConnection connection = CreateConnection())
            {
                try
                {
                    if (openConnection)
                    {
                        if (!OpenConnection(connection))
                        {
                            return -1;
                        }
                    }

                    transaction = connection.BeginTransaction();

                    ExecuteQuery(query, transaction, connection, parameters);

                    int ret = GetLastIdentity(tableName, transaction, connection);

                    transaction.Commit();

                    return ret;
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }

                    // Parameters are logged as "key=value;" pairs, e.g. "name=X;id=5;".
                    string parser = "";
                    foreach (KeyValuePair<string, object> pair in parameters)
                    {
                        parser += string.Format("{0}={1};", pair.Key, pair.Value);
                    }

                    string errorMsg = String.Format("An error with the database: {0}\n{1}\n{2}\n{3}",
                        ex.Message, ex.StackTrace,
                        query, parser);
                    component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, errorMsg);
                    return 0;
                }
                finally
                {
                    if (openConnection)
                    {
                        CloseConnection(connection);
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand that opens and closes its own connection.
        /// </summary>
        public int ExecuteInsertQuery(string tableName, Dictionary<string, object> parameters)
        {
            return ExecuteInsertQuery(tableName, parameters, true);
        }

        /// <summary>
        /// The filter text is handed to BuildDeleteQuery and the statement runs with no parameters.
        /// </summary>
        public void ExecuteDeleteQuery(string tableName, string filter)
        {
            if (tableName == MediaPlansTable)
            {
                mediaPlansCache.Clear();
            }

            string query = BuildDeleteQuery(tableName, filter);
            Debug.WriteLine(query);
            SafeExecuteQuery(query, new Dictionary<string, object>());
        }

        /// <summary>
        /// Returns whatever SafeExecuteQuery returns for the update.
        /// </summary>
        public int ExecuteUpdateQuery(string tableName, string filter, Dictionary<string, object> parameters)
        {
            if (tableName == MediaPlansTable)
            {
                mediaPlansCache.Clear();
            }

            string query = BuildUpdateQuery(tableName, filter, parameters);
            Debug.WriteLine(query);            
            return SafeExecuteQuery(query, parameters);            
        }

        #region Query building

        private static string BuildInsertQuery(string tableName, IDictionary<string, object> parameters)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(String.Format("INSERT INTO {0}", tableName));

            List<String> keys = new List<string>();
            List<String> values = new List<string>();
            List<String> remove_from_dictionary = new List<string>();
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                if (pair.Key.StartsWith("::"))
                {
                    keys.Add(pair.Key.Substring(2));
                    values.Add(pair.Value.ToString());
                    remove_from_dictionary.Add(pair.Key);
                }
                else
                {
                    keys.Add(pair.Key);
                    values.Add("@" + pair.Key);
                }
                
            }
            // Removal waits until after the loop because a dictionary cannot be changed while it
            // is enumerated.
            foreach (String t in remove_from_dictionary)
            {
                parameters.Remove(t);
            }

            sb.Append("(" + String.Join(",", keys.ToArray()) + ")");
            sb.Append(" VALUES ");
            sb.Append("(" + String.Join(",", values.ToArray()) + ")");

            return sb.ToString();
        }

        private static string BuildMultiInsertQuery(string tableName, List<Dictionary<string, object>> parameters)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(String.Format("INSERT INTO {0}", tableName));

            List<String> keys = new List<string>();
            List<String> values = new List<string>();
            int idx = 0;
            foreach (Dictionary<string, object> row in parameters)
            {
                // True for the first row, when keys is empty; for later rows of equal size it is
                // false, so the column list is built once.
                bool processKeys = keys.Count < row.Count;
                List<String> selectElems = new List<string>();
                foreach (KeyValuePair<string, object> pair in row)
                {
                    if (processKeys)
                    {
                        keys.Add(pair.Key);
                    }
                    selectElems.Add(String.Format("@{0}_{1}", pair.Key, idx));
                }
                values.Add(" SELECT " + String.Join(",", selectElems.ToArray()));
                ++idx;
            }

            sb.Append("(" + String.Join(",", keys.ToArray()) + ")");
            // The per-row SELECTs are joined into one insert source. Two rows with keys a and b
            // give "INSERT INTO t(a,b) SELECT @a_0,@b_0 UNION ALL SELECT @a_1,@b_1".
            sb.Append(String.Join(" UNION ALL ", values.ToArray()));

            return sb.ToString();
        }

        #endregion
    }
}
