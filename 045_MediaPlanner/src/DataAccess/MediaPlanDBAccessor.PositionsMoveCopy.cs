/*
 * Reads and rewrites media plan positions, their per-schedule replacement rows, spots and lock
 * records by building SQL text or parameter sets and running them through the accessor's Select,
 * ExecuteQuery, Query and SafeExecuteQuery helpers. Read methods build a filter or statement, run
 * it, and map each row with RowToPosition, RowToPositionAttribute or RowToOrganization.
 * MoveMediaPlan and CopyMediaPlan each send one multi-statement T-SQL batch, switched by integer
 * flags or by a schedule id list written into the text. The shared mediaPlansCache is emptied
 * after a move and can be cleared whole or for one plan. Lock lookups first delete stale lock
 * rows, then parse plan ids out of the remaining object names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Collections;
using MediaPlanner.Properties;
using System.Xml.Serialization;

namespace MediaPlanner.DataAccess
{
  public partial class MediaPlanDBAccessor : IDisposable
  {
    /// <summary>
    /// Returns the replacement rows of one schedule whose position still exists in mp_positions.
    /// Version 2 accepts positions of any version, and any other value keeps only that version. For
    /// example, schedule 5 with version 1 gives the filter "schedules_id = 5 and position_id in
    /// (select id from mp_positions where version=1)", which GetAllRows applies to
    /// PositionReplacementTable.
    /// </summary>
    public List<PositionAttribute> GetPositions(int schedule_id, int version)
    {
      var filter = version == 2 ? 
          string.Format("schedules_id = {0} and position_id in (select id from mp_positions)", schedule_id) : 
          string.Format("schedules_id = {0} and position_id in (select id from mp_positions where version={1})" , schedule_id, version);

      return GetAllRows<PositionAttribute>(PositionReplacementTable, RowToPositionAttribute, filter);
    }

    /// <summary>
    /// Same lookup as the overload above, further limited to positions of one media plan. Version 2
    /// again drops the version condition and keeps only the mediaplans_id test.
    /// </summary>
    public List<PositionAttribute> GetPositions(int schedule_id, int mediaplan_id, int version)
    {
      var filter = version == 2 ?
          string.Format("schedules_id = {0} and position_id in (select id from mp_positions where mediaplans_id={1})", schedule_id, mediaplan_id) :
          string.Format("schedules_id = {0} and position_id in (select id from mp_positions where mediaplans_id={1} and version={2})", schedule_id, mediaplan_id, version);
      return GetAllRows<PositionAttribute>(PositionReplacementTable, RowToPositionAttribute, filter);
    }

    /// <summary>
    /// Finds plans tied to the schedule in either of two ways: through their own schedules_id, or
    /// through a link row in mp_mediaplan_scheds. The {0} placeholder is used by both tests. Only
    /// positions of the given version are kept.
    /// </summary>
    public List<Position> GetBasePositions(int schedule_id, int version)
    {
      var sql = string.Format(
                                          @"select *from mp_positions inner join mp_mediaplans on mp_mediaplans.id=mp_positions.mediaplans_id
                                          where (mp_mediaplans.schedules_id = {0} or mp_mediaplans.id in (select mediaplan_id from mp_mediaplan_scheds where schedule_id = {0}))
                                          and mp_positions.version = {1}", schedule_id, version);
      // The helper receives the statement and the condition on ignoreByMediaPlaner, and the
      // statement it returns is the one that runs.
      sql = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, sql, false, "mp_mediaplans.ignoreByMediaPlaner = 0");
      // select * over the join returns the columns of both tables, and RowToPosition maps each
      // row. The cast succeeds only when ConvertRows returns an actual List<Position>.
      return (List<Position>)(ConvertRows<Position>(Select(sql), RowToPosition));
    }

    /// <summary>
    /// Single-plan variant of the query above, with no schedule join and no ignore filter.
    /// </summary>
    public List<Position> GetBasePositionsByMediaplan(int mediaplan_id, int version)
    {
      var sql = string.Format(
                                @"select *from mp_positions where mediaplans_id = {0} and mp_positions.version = {1}", mediaplan_id, version);
      return (List<Position>)(ConvertRows<Position>(Select(sql), RowToPosition));
    }

    /// <summary>
    /// Возвращает список позиций по списку id медиапланов MediaPlan и можно выбрать диапазон,
    /// но лучше ставить диапазон не более 1 месяца времени (например, с 1 числа по 1 число), иначе очень медленно
    /// </summary>
    public List<Position> GetBasePositionsByMediaplans(List<int> mediaplan_ids, DateTime from, DateTime to)
    {
      // The dates go in as parameters, while the ids are joined straight into the IN clause, so
      // mediaplan_ids must hold at least one id. The range is half-open: from 1 Jan to 1 Feb
      // covers every position dated in January and none dated 1 Feb. The statement also fixes
      // version to 1 and keeps only plans of type 0.
      Dictionary<string, object> args = new Dictionary<string, object>();
      args.Add("beginDate", from);
      args.Add("endDate", to);
      
      var sql = @"select *from mp_positions where date >=  @beginDate and date < @endDate and version=1 
	                            and mediaplans_id in (" + String.Join(",", mediaplan_ids.ToArray()) + @")
                                and mediaplans_id in (select id from mp_mediaplans where id = mediaplans_id and type=0)";
      
      var positions = ConvertRows<Position>(Select(sql, args), RowToPosition);
      // Materialises the converted rows into a new list for the caller.
      return positions.ToList();
    }

    /// <summary>
    /// Groups replacement rows by position id, for plans of one network whose dates touch the
    /// range. A plan qualifies if it begins inside the range, ends inside it, or spans all of it.
    /// With a range of 1–31 March, a plan running 15 February to 10 March qualifies through its end
    /// date. Positions must also fall inside the range, and here both ends are inclusive.
    /// </summary>
    public Dictionary<int, List<PositionAttribute>> GetPositionsAttribute(int networkId, DateTime begDate, DateTime endDate)
    {
      Dictionary<int, List<PositionAttribute>> results = new Dictionary<int, List<PositionAttribute>>();

      Dictionary<string, object> args = new Dictionary<string, object>();
      args.Add("beginDate", begDate);
      args.Add("endDate", endDate);
      args.Add("netId", networkId);

      string sql = @"
                SELECT pr.* FROM mp_mediaplans
	                JOIN mp_positions as pos ON mp_mediaplans.id = pos.mediaplans_id
	                JOIN mp_position_replacement as pr ON pos.id = pr.position_id	
                WHERE mp_mediaplans.network_id = @netId
	                AND ((mp_mediaplans.begin_date >= @beginDate AND mp_mediaplans.begin_date <= @endDate) OR
	                     (mp_mediaplans.end_date >= @beginDate AND mp_mediaplans.end_date <= @endDate) OR 
	                     (mp_mediaplans.begin_date <= @beginDate AND mp_mediaplans.end_date >= @endDate))
	                AND pos.date >= @beginDate AND pos.date <= @endDate
            ";
      sql = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, sql, false, "mp_mediaplans.ignoreByMediaPlaner = 0");

      DataTable tbl = Select(sql, args);

      // The first row for a position creates its list. Later rows append in the order the query
      // returned them.
      foreach (DataRow row in tbl.Rows)
      {
        PositionAttribute pa = RowToPositionAttribute(row);
        int posId = pa.PositionId;
        if (!results.ContainsKey(posId))
        {
          results.Add(posId, new List<PositionAttribute>());
        }
        results[posId].Add(pa);
      }

      return results;
    }

    /// <summary>
    /// Prefers the organization with the latest LastSync. When none has LastSync set, it takes the
    /// first one GetOrganizations returned, and it returns null when that list is empty.
    /// </summary>
    public Organization GetDefaultOrganization(Covenantee covenantee)
    {
      var organizations = GetOrganizations(covenantee);
      var orgs = organizations.Where(x => x.LastSync.HasValue).ToList();
      if (orgs.Count > 0) return orgs.OrderByDescending(x => x.LastSync).FirstOrDefault();
      return organizations.FirstOrDefault();
    }

    /// <summary>
    /// Returns null when no row matches. Otherwise only the first row is mapped.
    /// </summary>
    public Organization GetOrganization(int id)
    {
      DataTable tbl = Select($"SELECT * FROM mp_organizations WHERE id = {id}");
      if (tbl.Rows.Count == 0) return null;
      return RowToOrganization(tbl.Rows[0]);
    }

    /// <summary>
    /// Moves a plan to another schedule, network, start date or contractor. Each change found below
    /// sets its flag and updates the in-memory mediaPlan, and the batch runs only the blocks whose
    /// flag is 1. Every parameter is added up front, so all names the batch uses are defined even
    /// for blocks that are skipped.
    /// </summary>
    public void MoveMediaPlan(MediaPlan mediaPlan, Covenantee covenantee,
                              Network network, Schedule schedule, DateTime mp_date_time)
    {
      string sql =
      @"
                    if @change_schedule = 1
                    begin
                        DELETE from mp_mediaplan_scheds where mediaplan_id=@mp_id
	                    UPDATE mp_position_replacement SET schedules_id=@new_schedule_id WHERE schedules_id=@old_schedule_id and position_id in (select id from mp_positions WHERE mediaplans_id=@mp_id)
	                    UPDATE mp_mediaplans SET schedules_id=@new_schedule_id WHERE id=@mp_id
                        UPDATE mp_used_discounts SET schedule_id=@new_schedule_id WHERE mediaplans_id=@mp_id
                    end

                    if @change_network = 1
                    begin
	                    UPDATE mp_mediaplans SET network_id=@network_id WHERE id=@mp_id
                    end

                    if @change_date = 1
                    begin
	                    UPDATE mp_mediaplans SET  begin_date=@begin_date, end_date=@end_date WHERE id=@mp_id
	                    UPDATE mp_positions SET date=DATEADD(day, @date_offset, date) WHERE mediaplans_id=@mp_id
                    end

                    if @change_contractor = 1
                    begin
	                    UPDATE mp_mediaplans SET covenantees_id=@contractor_id WHERE id=@mp_id
	                    UPDATE mp_phonograms SET covenantee_id=@contractor_id WHERE mediaplan_id=@mp_id
                    end";

      Dictionary<string, object> args = new Dictionary<string, object>();
      args.Add("mp_id", mediaPlan.Id);
      args.Add("change_schedule", 0);
      args.Add("change_network", 0);
      args.Add("change_date", 0);
      args.Add("change_contractor", 0);
      // old_schedule_id is captured here, before mediaPlan.Schedule may be replaced below, so the
      // batch can move replacement rows off the old schedule.
      args.Add("old_schedule_id", mediaPlan.Schedule.Id);
      args.Add("new_schedule_id", schedule.Id);
      args.Add("network_id", network.Id);
      args.Add("begin_date", mediaPlan.BeginDate);
      args.Add("end_date", mediaPlan.EndDate);
      args.Add("date_offset", 0);
      args.Add("contractor_id", covenantee.Id);

      // Schedule changes apply only to Local plans. The batch then deletes the plan's
      // mp_mediaplan_scheds links and repoints its replacement rows, plan row and used discounts
      // to the new schedule.
      if (mediaPlan.PlanType == MediaPlanType.Local && schedule.Id != mediaPlan.Schedule.Id)
      {
        args["change_schedule"] = 1;
        mediaPlan.Schedule = schedule;
      }

      if (network.Id != mediaPlan.Network.Id)
      {
        args["change_network"] = 1;
        mediaPlan.Network = network;
      }

      // The offset comes from the begin dates, and the end date moves by the same span. For
      // example, moving a plan from 10 Jan to 15 Jan gives an offset of 5 days, so an end of 31
      // Jan becomes 5 Feb and each position gains 5 days. Positions move only by the whole days of
      // TimeSpan.Days: a 36-hour offset moves the plan dates 1.5 days but the positions 1 day.
      if (mp_date_time != mediaPlan.BeginDate)
      {
        TimeSpan timeOffset = mp_date_time - mediaPlan.BeginDate;
        mediaPlan.BeginDate = mp_date_time;
        mediaPlan.EndDate = mediaPlan.EndDate.Add(timeOffset);

        args["change_date"] = 1;
        args["begin_date"] = mediaPlan.BeginDate;
        args["end_date"] = mediaPlan.EndDate;
        args["date_offset"] = timeOffset.Days;
      }

      // A contractor change rewrites covenantees_id on the plan and covenantee_id on every spot of
      // the plan.
      if (covenantee.Id != mediaPlan.Covenantee.Id)
      {
        args["change_contractor"] = 1;
        mediaPlan.Covenantee = covenantee;
      }

        // The cache is cleared after the batch, so cached plans that may hold the old schedule,
        // network, dates or contractor are dropped.
        SafeExecuteQuery(sql, args);
            mediaPlansCache.Clear();
    }

        /// <summary>
        /// Returns true when SafeExecuteQuery reports a positive result. copyScheds is a
        /// comma-separated id string passed through ToIdList before any SQL runs, and the same list
        /// fills every {0} in the batch. The second cursor reuses the name cur, which works only
        /// because the first one is closed and deallocated before the redeclaration.
        /// </summary>
        public bool CopyMediaPlan(MediaPlan mediaPlan, string newMediaplanName, string copyScheds, int version)
        {
            // One batch copies the plan. The new plan gets status 1, the given name and cost, and
            // its id is read back with SCOPE_IDENTITY. Schedule links are copied only for plan type
            // 1, restricted to -1 and the chosen schedules. Used discounts are copied for all
            // schedules. Spots are copied one by one. The first sponsor spot without ph_id and
            // parent becomes the parent for following sponsor spots with plan_number 0.
            // Replacements are copied when the spot is not yet a replacement target in the chosen
            // schedules, or retargeted when it is the target twice. Positions of the requested
            // version are copied with version 0, each with its replacement rows for -1 and the
            // chosen schedules.
            string sql = string.Format(
            @"
                    --1. создание нового медиаплана из старого 
                    insert into mp_mediaplans (users_id, tariff_scales_id, covenantees_id, schedules_id, name, begin_date, 
		                    end_date, modify_date, cost, releasedCost, status, payment_way, reserv_term, reserv_from, prev_status, type, 
		                    network_id, preset_data, description, settings, organization_id, name_detailed, mode, last_position_changed_time)  select users_id, tariff_scales_id, covenantees_id, schedules_id, @newMpName, begin_date, 
		                    end_date, modify_date, @cost, @releasedCost, 1, payment_way, reserv_term, reserv_from, prev_status, type, 
		                    network_id, preset_data, description, settings, organization_id, name_detailed, mode, last_position_changed_time from mp_mediaplans where id = @oldMpId

                    declare @mpId int
                    set @mpId = SCOPE_IDENTITY()

                    -- 2. копирование расписаний из старого мультилокального медиаплана
                    if @mpType = 1
                    begin
						insert into mp_mediaplan_scheds (mediaplan_id, schedule_id, tariff_scales_id) select @mpId, schedule_id, tariff_scales_id from mp_mediaplan_scheds where mediaplan_id = @oldMpId and schedule_id in (-1, {0})
                    end

                    --2.1 копирование используемых скидок из старого медиаплана
                    insert into mp_used_discounts (mediaplans_id, discount_values_id, manager_value, manager_value_f, schedule_id) select @mpId, discount_values_id, manager_value, manager_value_f, schedule_id from mp_used_discounts where mediaplans_id = @oldMpId

                    -- 3.
                    declare @baseSponsorSpotId int
                    declare @id int
                    declare @newPositionId int
                    DECLARE cur CURSOR READ_ONLY FAST_FORWARD FOR SELECT id FROM mp_phonograms where mediaplan_id = @oldMpId
                    OPEN cur

                    DECLARE @localSpots TABLE(id int)

                    FETCH NEXT FROM cur INTO @id
                    WHILE (@@FETCH_STATUS = 0)
                    BEGIN
	                    --скопировать ролик старого медиаплана в новый mp_phonograms
	                    insert into mp_phonograms (ph_id, mediaplan_id, covenantee_id, plan_number, type, text, duration, plan_number_pos, parent_id, placement_method, use_planned_duration, broadcast_id, template_type)
	                    select ph_id, @mpId, covenantee_id, plan_number, type, text, duration, plan_number_pos, parent_id, placement_method, use_planned_duration, broadcast_id, template_type 
	                    from mp_phonograms where id = @id

	                    set @newPositionId = SCOPE_IDENTITY()

                        --для спонсорских прокатов как обычно есть нюанс

                        --сохраняем основной идентификатор спонсорского проката
                        if exists(select *from mp_phonograms where id = @newPositionId and ph_id is NULL and template_type = 1 and parent_id is NULL)
                        begin
                            set @baseSponsorSpotId = @newPositionId
                        end

                        --устанавливаем основной идентификатор спонсорского проката для включающих в него прокатов
                        if exists(select *from mp_phonograms where id = @newPositionId and template_type = 1 and plan_number=0 and parent_id is not NULL)
                        begin
                            update mp_phonograms set parent_id = @baseSponsorSpotId where id = @newPositionId
                        end
                    	

	                    --копировать и обновить замены для мультилокальных медиапланов
	                    if (select COUNT(*) from mp_replacement where new_spot_id=@id and schedule_id in ({0})) = 0
                        begin
                    		insert into mp_replacement (schedule_id, spot_id, new_spot_id, used) 
                    		select schedule_id, @newPositionId, new_spot_id, used
                    		from mp_replacement where schedule_id in ({0}) and spot_id = @id
                    	end

                    	if (select COUNT(*) from mp_replacement where new_spot_id=@id and schedule_id in ({0})) = 2
                        begin
                    		update mp_replacement set new_spot_id=@newPositionId where id = (select Top 1 id from mp_replacement where new_spot_id=@id and schedule_id in ({0}) order by id desc)
                        end

	                    FETCH NEXT FROM cur INTO @id
                    END

                    CLOSE cur
                    DEALLOCATE cur

                    -- 3.

                    --временные таблицы
                    DECLARE @Positions TABLE(id int, mediaplans_id int, users_id int, date datetime, block_number smallint, plan_number smallint, 
                    first bit, release_date datetime, version int, type int, position int, placementMethod int, released_old bit, released bit, is_bonus bit);
                    
                    insert @Positions(id, mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
		                                        version, type, position, placementMethod, released_old, released, is_bonus)
	                select id, mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
		                                        version, type, position, placementMethod, released_old, released, is_bonus from mp_positions  where mediaplans_id = @oldMpId and version=@Version
		                                        
		                                        
					DECLARE @PositionReplacement TABLE(id int, position_id int, schedules_id int, release_date datetime, placementMethod int, released bit, is_bonus bit, sort_position int, discounts_enum nvarchar(max));
					
					insert @PositionReplacement(id, position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum)
                    select pr.id as id, pr.position_id as position_id, pr.schedules_id as schedules_id, pr.release_date as release_date, pr.placementMethod as placementMethod, pr.released as released, pr.is_bonus as is_bonus,
                    pr.sort_position as sort_position, pr.discounts_enum as discounts_enum  from mp_position_replacement as pr inner join @Positions as pos on pos.id=pr.position_id and pr.schedules_id in (-1, {0}) 

                    DECLARE cur CURSOR READ_ONLY FAST_FORWARD FOR SELECT id FROM @Positions

                    OPEN cur

                    FETCH NEXT FROM cur INTO @id
                    WHILE (@@FETCH_STATUS = 0)
                    BEGIN
	                    --копировать раскладку менеджера или траффика  извлекаемых расписаний  для нового медиаплана mp_positions
                        insert into mp_positions (mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
	                                        version, type, position, placementMethod, released_old, released, is_bonus)
	                    select @mpId, users_id, date, block_number, plan_number, first, release_date, 
	                                        0, type, position, placementMethod, released_old, released, is_bonus
	                    from @Positions where id = @id and version=@Version
                    	
	                    set @newPositionId = SCOPE_IDENTITY()
                    	
	                    --копируем замену в новый медиаплан
	                    insert into mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum) 
	                    select @newPositionId, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum from @PositionReplacement where position_id = @id

                        FETCH NEXT FROM cur INTO @id
                    END

                    CLOSE cur
                    DEALLOCATE cur
            ", ToIdList(copyScheds));

            // Cost and ReleasedCost come from the passed object, not from the stored plan row.
            // PlanType is sent as its integer value, which the batch compares with 1.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("oldMpId", mediaPlan.Id);
            args.Add("mpType", Convert.ToInt32(mediaPlan.PlanType));
            args.Add("newMpName", newMediaplanName);
            args.Add("cost", mediaPlan.Cost);
            args.Add("releasedCost", mediaPlan.ReleasedCost);
            args.Add("Version", version);

            // The flag reflects only the value SafeExecuteQuery returns. The caller gets no new
            // plan id.
            return SafeExecuteQuery(sql, args) > 0; 
        }

    /// <summary>
    /// Copies each spot's duration from its ph row. The inner join skips spots whose ph_id is null
    /// or has no matching ph row.
    /// </summary>
    public void UpdatePhonogramsDuration()
    {
      string sql = @"
				UPDATE m SET m.duration = p.duration 
                FROM mp_phonograms m 
                    JOIN ph p ON (m.ph_id = p.id)
                    JOIN mp_mediaplans ON mp_mediaplans.id = m.mediaplan_id 
            ";
      // The true argument is passed because this statement has no WHERE clause of its own, unlike
      // the read queries that pass false.
      sql = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, sql, true, "mp_mediaplans.ignoreByMediaPlaner = 0");
      Query(sql);
    }

    /// <summary>
    /// Removes this plan's cached entry before fetching it again with GetMediaPlan.
    /// </summary>
    public MediaPlan ReloadMediaPlan(int id)
    {
      mediaPlansCache.Remove(id);
      return GetMediaPlan(id, true);
    }

    public void ClearMediaPlanCache()
    {
      mediaPlansCache.Clear();
    }

    /// <summary>
    /// Returns without change when the plan is not cached.
    /// </summary>
    public void ClearMediaPlanCache(int mpId)
    {
      if (!mediaPlansCache.ContainsKey(mpId)) return;
      mediaPlansCache.Remove(mpId);
    }

    /// <summary>
    /// Возвращает список заблокированных медиапланов среди указанных объектов
    /// </summary>
    public List<LockedMediaplan> GetLockedMediaplans(List<string> objNames)
    {
      var result = new List<LockedMediaplan>();

      var args = new Dictionary<string, object>();
      string namesList = BuildObjNameParams(objNames, args);

      // Сначала очищаем заблокированные медиапланы у которых обновление старше 1 минуты
      SafeExecuteQuery(string.Format("delete from locked_objects where (GETDATE() - last_update) > '{0}' and obj_name in ({1})", new TimeSpan(0, 0, 60), namesList), args);

      // Потом получаем список из базы
      DataTable tbl = Select(string.Format("select *from locked_objects where obj_name in ({0})", namesList), args);

      // Splits each object name at its last underscore. "mediaplan_42" gives id 42 and name
      // "mediaplan". A name with no underscore keeps id 0 and the whole name. If the part after
      // the underscore is not a number, as in "abc_" or "a_b", Convert throws before the name is
      // cut, so the catch leaves id 0 and the full name. ScheduleId is always 0.
      foreach (DataRow row in tbl.Rows)
      {
        int id = 0;
            string name = (string)row["obj_name"];

        try
        {
          int iUnderscorePos = name.LastIndexOf('_');
          if (iUnderscorePos == -1)
            iUnderscorePos = name.Length;

          if (iUnderscorePos != name.Length)
            id = Convert.ToInt32(name.Substring(iUnderscorePos + 1));
          name = name.Substring(0, iUnderscorePos);
        }
        catch (Exception)
        {
        }

        var lm = new LockedMediaplan();
        lm.Id = id;
        lm.ScheduleId = 0;
        lm.Name = name;
        lm.Owner = (string)row["owner_name"];

        result.Add(lm);
      }

      return result;
    }

    private static string BuildObjNameParams(List<string> objNames, Dictionary<string, object> args)
    {
      var names = new List<string>();
      for (int i = 0; i < objNames.Count; i++)
      {
        string value = (objNames[i] ?? string.Empty).Trim();
        if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
          value = value.Substring(1, value.Length - 2).Replace("''", "'");
        string key = "objName" + i;
        args.Add(key, value);
        names.Add("@" + key);
      }
      return string.Join(",", names.ToArray());
    }

    /// <summary>
    /// Normalises an id list: " 3, 7" becomes "3,7". int.Parse throws FormatException on an empty
    /// or non-numeric entry, so an empty copyScheds or a trailing comma stops CopyMediaPlan before
    /// its batch runs.
    /// </summary>
    private static string ToIdList(string ids)
    {
      return string.Join(",", ids.Split(',').Select(s => int.Parse(s.Trim())).ToArray());
    }

    /// <summary>
    /// Получение колличества позиций в медиапланах
    /// </summary>
    public Dictionary<int, int> GetSpotsCount(List<int> mediaplanIds, int version)
    {
      Dictionary<int, int> counts = new Dictionary<int, int>();

      string sql = $@"  select mediaplans_id, count(*) as cnt from mp_positions 
                                             inner join mp_mediaplans on mp_mediaplans.id=mp_positions.mediaplans_id
                                             where mediaplans_id in ({string.Join(",", mediaplanIds.ToArray())}) and mp_mediaplans.schedules_id<>-1 and version = {version} group by mediaplans_id
                                             union
                                             select mediaplans_id, count(*) as cnt from mp_positions 
                                             left outer join mp_mediaplan_scheds on mp_mediaplan_scheds.mediaplan_id=mp_positions.mediaplans_id
                                             where mp_positions.mediaplans_id in ({string.Join(",", mediaplanIds.ToArray())}) and mp_mediaplan_scheds.schedule_id<>-1 and mp_positions.version = {version} group by mediaplans_id";

      DataTable tbl = ExecuteQuery(sql);

      if (tbl.Rows.Count == 0) return counts;

      // If both halves of the UNION return a row for the same plan with different counts, Add
      // throws on whichever comes second. The catch skips that row, so the plan keeps the first
      // count returned. UNION itself already drops rows that are identical.
      foreach (DataRow row in tbl.Rows)
      {
        try
        {
          int mediaplanId = Convert.ToInt32(row["mediaplans_id"]);
          int count = Convert.ToInt32(row["cnt"]);

          counts.Add(mediaplanId, count);
        }
        catch (Exception)
        {
          continue;
        }
      }

      return counts;
    }

    /// <summary>
    /// Получение колличества позиций в медиапланах
    /// </summary>
    public int GetSpotsCount(int mediaplanId, int planNumber, int version)
    {
      int count = 0;

      DataTable tbl = ExecuteQuery(string.Format("select count(*) as cnt from {0} where mediaplans_id = {1} and plan_number = {2} and version = {3}", PositionsTable, mediaplanId, planNumber, version));
      if (tbl.Rows.Count == 0)
        return count;

      DataRow row = tbl.Rows[0];
      if (row == null)
        return count;

      try
      {
        count = Convert.ToInt32(row["cnt"]);
      }
      catch (Exception)
      {
      }

      return count;
    }
  }
}
