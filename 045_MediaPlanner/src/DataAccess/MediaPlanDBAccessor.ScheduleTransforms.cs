/*
 * Runs T-SQL batches that restructure media plans in the database: moving chosen schedules into a
 * new plan, switching a plan between the local form (type 0, one schedule in schedules_id) and the
 * multilocal form (type 1, schedules_id -1 with its schedules listed in mp_mediaplan_scheds), and
 * adding or removing schedules. Per-schedule position properties live in mp_position_replacement,
 * where schedules_id -1 holds the rows a multilocal plan shares across schedules, and spot
 * substitutions live in mp_replacement. The batches update these tables together with the plan row
 * so they stay consistent with the plan's type. Comma-separated schedule ids from callers pass
 * through ToSafeIdList before being formatted into SQL text; single values go in as parameters or
 * formatted integers. The file also finds positions without properties, proposes the next numeric
 * plan or bill name, and clears a plan's running-state rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        /// <summary>
        /// Извлечь расписания медиаплана в новый медиаплан
        /// </summary>
        /// <param name="mediaplanId">Идентификатор медиаплана</param>
        /// <param name="newMediaplanName">Имя для конвертированного медиаплана</param>
        /// <param name="extractScheds">по какому расписанию извлекать</param>
        public bool GoForExtractSchedule(int mediaplanId, string newMediaplanName, string extractScheds, bool extractToMultilocal)
        {
            // The batch first zeroes the source plan's costs, copies its mediaplans row under the
            // new name, and takes the copy's id from SCOPE_IDENTITY. It then moves or drops the
            // extracted schedule links and moves their discounts. Next it copies every spot of the
            // source into the new plan. Sponsor child spots are re-pointed to the latest base spot
            // copied before them in cursor order, and mp_replacement rows of the extracted
            // schedules are re-pointed to the copies. Spots that served as substitutions for those
            // schedules are deleted from the source afterwards. {0} is the source id and {1} is
            // the sanitized schedule list used in every in (...) filter.
            string queryString = string.Format(
                
                @"
                    declare @oldMpId int
                    set @oldMpId = {0}

                    --0. сбрасываем стоимость у медиаплана, из которого извлекаем расписания
                    update mp_mediaplans set cost=0, releasedCost=0 where id=@oldMpId

                    --1. создание нового медиаплана mp_mediaplans
                    insert into mp_mediaplans (users_id, tariff_scales_id, covenantees_id, schedules_id, name, begin_date, 
		                    end_date, modify_date, cost, releasedCost, status, payment_way, reserv_term, reserv_from, prev_status, type, 
		                    network_id, preset_data, description, settings, organization_id, name_detailed, mode, last_position_changed_time)  select users_id, tariff_scales_id, covenantees_id, @scheduleId, @newMpName, begin_date, 
		                    end_date, modify_date, cost, releasedCost, status, payment_way, reserv_term, reserv_from, prev_status, @mpType, 
		                    network_id, preset_data, description, settings, organization_id, name_detailed, mode, last_position_changed_time from mp_mediaplans where id = @oldMpId

                    declare @mpId int
                    set @mpId = SCOPE_IDENTITY()

                    -- 2. изменить идентификаторы медиаплана в извлекаемых расписаниях на идентификатор нового медиаплана mp_mediaplan_scheds
                    if @mpType = 1
                        begin
                            update mp_mediaplan_scheds set mediaplan_id = @mpId where mediaplan_id = @oldMpId and schedule_id in ({1})
                        end
                        else
                            delete from mp_mediaplan_scheds where mediaplan_id = @oldMpId and schedule_id in ({1})

                    --2.1 привязка скидок/наценок к новому медиаплану
                    update mp_used_discounts set mediaplans_id=@mpId where mediaplans_id=@oldMpId and schedule_id in ({1})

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
                    	
                        
                        --нужно удалять локальные прокаты, если расписание, для которого они были локализованы перенеслы в отдельный медиаплан
                        if exists(select *from mp_replacement where new_spot_id=@id and schedule_id in ({1}))
                        begin
                            INSERT @localSpots(id) select @id
                        end

	                    --перевесить идентификатор (ссылку на замену) ролика старого медиаплана на ролик нового медиаплана
	                    update mp_replacement set spot_id = @newPositionId where spot_id = @id and schedule_id in ({1})
	                    update mp_replacement set new_spot_id = @newPositionId where new_spot_id = @id and schedule_id in ({1})

	                    FETCH NEXT FROM cur INTO @id
                    END

                    -- удаляем локальные прокаты, если расписание, для которого они были локализованы перенеслы в отдельный медиаплан
                    delete from mp_phonograms where id in (select id from @localSpots)
                    delete from mp_phonograms where parent_id in (select id from @localSpots)

                    CLOSE cur
                    DEALLOCATE cur


                    -- 3.1 если мы конвертируем расписание мульлокального медиаплана в локальный медиаплан, то нужно позаботится о заменах, если они есть
                    if @mpType = 0 AND exists(select *from mp_replacement where schedule_id in ({1}) and used=1 and new_spot_id in (select id from mp_phonograms where mediaplan_id=@mpId))
                    BEGIN 
                        
                       DECLARE cur CURSOR READ_ONLY FAST_FORWARD FOR SELECT new_spot_id from mp_replacement where schedule_id in ({1}) and used=1 and spot_id in (select id from mp_phonograms where mediaplan_id = @mpId)
                            OPEN cur
                            
		                        FETCH NEXT FROM cur INTO @id
                                WHILE (@@FETCH_STATUS = 0)
                                BEGIN

                                    declare @oldSpotId int
                                    select @oldSpotId=spot_id from mp_replacement where schedule_id in ({1}) and new_spot_id = @id
                                
			                        update mp_phonograms set plan_number = 
			                        (
				                        select plan_number from mp_phonograms where mediaplan_id=@mpId and id=@oldSpotId
			                        ) where id=@id
                        			
			                        delete from mp_replacement where schedule_id in ({1}) and spot_id = @oldSpotId
			                        delete from mp_phonograms where parent_id=@oldSpotId
			                        delete from mp_phonograms where id=@oldSpotId
                        			
			                        FETCH NEXT FROM cur INTO @id
                                END
                                            
                       CLOSE cur
                       DEALLOCATE cur

                    END



                    -- 4.
                     --временные таблицы
                    DECLARE @Positions TABLE(id int, mediaplans_id int, users_id int, date datetime, block_number smallint, plan_number smallint, 
                    first bit, release_date datetime, version int, type int, position int, placementMethod int, released_old bit, released bit, is_bonus bit);
                    
                    insert @Positions(id, mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
			                    version, type, position, placementMethod, released_old, released, is_bonus)
	                select id, mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
			                    version, type, position, placementMethod, released_old, released, is_bonus from mp_positions  where mediaplans_id = @oldMpId
			                    
			                    
					DECLARE @PositionReplacement TABLE(id int, position_id int, schedules_id int, release_date datetime, placementMethod int, released bit, is_bonus bit, sort_position int, discounts_enum nvarchar(max));
					
                    insert @PositionReplacement(id, position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum)
                    select pr.id as id, pr.position_id as position_id, pr.schedules_id as schedules_id, pr.release_date as release_date, pr.placementMethod as placementMethod, pr.released as released, pr.is_bonus as is_bonus, 
                    pr.sort_position as sort_position, pr.discounts_enum as discounts_enum from mp_position_replacement as pr inner join @Positions as pos on pos.id=pr.position_id and pr.schedules_id in (-1, {1}) 
  


                    DECLARE cur CURSOR READ_ONLY FAST_FORWARD FOR SELECT id FROM @Positions

                    OPEN cur

                    FETCH NEXT FROM cur INTO @id
                    WHILE (@@FETCH_STATUS = 0)
                    BEGIN

                
                        --копировать раскладку менеджера и траффика  извлекаемых расписаний  для нового медиаплана mp_positions
                        insert into mp_positions (mediaplans_id, users_id, date, block_number, plan_number, first, release_date, 
			                    version, type, position, placementMethod, released_old, released, is_bonus)
	                    select @mpId, users_id, date, block_number, plan_number, first, release_date, 
			                    version, type, position, placementMethod, released_old, released, is_bonus
	                    from @Positions where id = @id
                    	
	                    set @newPositionId = SCOPE_IDENTITY()
                    	
	                    --копируем замену в новый медиаплан
                        if @mpType = 0
                        begin
	                        insert into mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum) 
	                        select @newPositionId, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum from @PositionReplacement where position_id = @id and schedules_id in ({1})
                        end
                        else
                        begin
	                        insert into mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum) 
	                        select @newPositionId, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum from @PositionReplacement where position_id = @id and schedules_id in (-1, {1})
                        end

                        FETCH NEXT FROM cur INTO @id


                    END

                    CLOSE cur
                    DEALLOCATE cur

                     --удаляем извлеченные записи из старого медиаплана
	                delete from mp_position_replacement where position_id in (select id from @Positions) and schedules_id in ({1})
            ", mediaplanId, ToSafeIdList(extractScheds));
            // In the batch's later steps, a local target (@mpType 0) with used substitutions for
            // the extracted schedules folds them in: each substitute takes the plan_number of the
            // spot it replaced, and that spot, its children and its mp_replacement rows are
            // removed. All source positions and their property rows for -1 or the extracted
            // schedules are then snapshotted into table variables. Each position is copied into
            // the new plan with its rows: only the extracted schedules' rows for a local target,
            // plus the shared -1 rows for a multilocal one. Finally the extracted schedules' rows
            // are removed from the source positions.
            Dictionary<string, object> queryParameters = new Dictionary<string, object>();
            queryParameters.Add(@"newMpName", newMediaplanName);
            // A multilocal target gets schedules_id -1, since its schedules are listed in
            // mp_mediaplan_scheds. A local target gets the extractScheds string itself as its
            // single schedule id, e.g. "12".
            queryParameters.Add(@"scheduleId", extractToMultilocal ? "-1" : extractScheds);
            // 1 for multilocal, 0 for local. The batch branches on this value to move or delete
            // the schedule links, to fold substitutions, and to choose which property rows to
            // copy.
            queryParameters.Add(@"mpType", Convert.ToInt32(extractToMultilocal));
            return (SafeExecuteQuery(queryString, queryParameters) > 0);
        }

        /// <summary>
        /// Преобразовать в локальный медиаплан
        /// </summary>
        /// <param name="mediaplanId">Идентификатор медиаплана</param>
        /// <param name="transformToScheds">По какому расписанию преобразовывать</param>
        public bool TransformToLocalMediaplan(int mediaplanId, string transformToScheds, int tariffScalesId)
        {
            // Precondition: transformToScheds holds one id, since {1} is assigned to a single int
            // variable. The plan becomes local on that schedule and tariff scale, with zeroed
            // costs and no schedule links. If any spot of the plan has a substitution for that
            // schedule, each top-level spot with plan_number 0 takes the plan_number of the spot
            // it substitutes, found via mp_replacement.new_spot_id. Then every plan spot listed as
            // a replaced spot_id in mp_replacement is deleted with its children. Property rows and
            // used discounts of other schedules are deleted too, the shared -1 rows included.
            string queryString = string.Format(
                @"
                declare @mpId int
                set @mpId = {0}

                declare @schedId int
                set @schedId = {1}

                declare @tariffScalesId int
                set @tariffScalesId = {2}

                update mp_mediaplans set schedules_id = @schedId, type = 0, tariff_scales_id=@tariffScalesId, cost=0, releasedCost=0 where id = @mpId

                delete from mp_mediaplan_scheds where mediaplan_id = @mpId

                if exists( select *from mp_replacement where schedule_id = @schedId and spot_id in (select id from mp_phonograms where mediaplan_id = @mpId))
                begin

	                declare @id int
	                declare cur cursor read_only fast_forward for select id from mp_phonograms where mediaplan_id = @mpId and plan_number = 0 and parent_id is NULL
	                open cur

	                fetch next from cur into @id
	                while (@@FETCH_STATUS = 0)
	                begin

	                update mp_phonograms set plan_number = (select plan_number from mp_phonograms where id = (select spot_id from mp_replacement where new_spot_id = @id)) where id = @id

	                fetch next from cur into @id
	                end

	                close cur
	                DEALLOCATE cur

                end

                -- нюанс для спонсорских прокатов
	            delete from mp_phonograms where mediaplan_id = @mpId and parent_id in (select spot_id from mp_replacement) 

                delete from mp_phonograms where mediaplan_id = @mpId and id in (select spot_id from mp_replacement) 
                delete from mp_position_replacement where position_id in (select id from mp_positions where mediaplans_id = @mpId) and schedules_id <> @schedId
                delete from mp_used_discounts where mediaplans_id = @mpId and schedule_id <> @schedId

            ", mediaplanId, ToSafeIdList(transformToScheds), tariffScalesId);
            // An empty parameter set is passed because every value is already formatted into the
            // text.
            return (SafeExecuteQuery(queryString, new Dictionary<string, object>()) > 0);
        }

        /// <summary>
        /// Перевод в мульлокальный медиаплан
        /// </summary>
        public bool TransformToMultiLocalMediaplan(int mediaplanId, string transformToSched, int tariffScaleId)
        {
            // The plan becomes multilocal with schedules_id -1 and gains one link row for
            // transformToSched with the given tariff scale; costs are left unchanged. Each
            // property row of its positions for that schedule is duplicated as a shared -1 row.
            // The per-schedule row stays, and the plan's shared properties start as a copy of it.
            // As in TransformToLocalMediaplan, {1} feeds a single int variable, so the list must
            // contain one id.
            string queryString = string.Format(
                @"
                declare @mpId int
                set @mpId = {0}

                declare @schedId int
                set @schedId = {1}

                declare @tariffScaeId int
                set @tariffScaeId = {2}

                update mp_mediaplans set schedules_id = -1, type = 1 where id = @mpId
                insert into mp_mediaplan_scheds (mediaplan_id, schedule_id, tariff_scales_id) values(@mpId, @schedId, @tariffScaeId)

	            insert into mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum) 
	            select position_id, -1, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum from mp_position_replacement where position_id in (select id from mp_positions where mediaplans_id=@mpId) and schedules_id in ({1})
            ", mediaplanId, ToSafeIdList(transformToSched), tariffScaleId);
            return (SafeExecuteQuery(queryString, new Dictionary<string, object>()) > 0);
        }

        /// <summary>
        /// добавить расписание в мульлокальный медиаплан
        /// </summary>
        public bool AddScheduleToMultilocalMediaplan(int mediaplanId, int scheduleId, int tariffScaleId, int cpy_schedule)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("mp_id", mediaplanId);
            parameters.Add("schedule_id", scheduleId);
            // Selects the existing schedule whose position properties the new schedule starts
            // from; passing -1 copies the plan's shared rows.
            parameters.Add("cpy_schedule_id", cpy_schedule);
            parameters.Add("tariff_scale_id", tariffScaleId);

            // Zeroes the plan's costs and links the schedule with its tariff scale. It then
            // clones, under the new schedule id, each position's property row for cpy_schedule_id.
            // Positions that lack such a row get none for the new schedule.
            string sql = @"
                UPDATE mp_mediaplans SET cost=0, releasedCost=0 WHERE id=@mp_id
                INSERT INTO mp_mediaplan_scheds(mediaplan_id, schedule_id, tariff_scales_id) VALUES(@mp_id, @schedule_id, @tariff_scale_id)
                
                INSERT INTO mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum) 
	            SELECT position_id, @schedule_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum from mp_position_replacement where position_id in (select id from mp_positions where mediaplans_id=@mp_id) and schedules_id=@cpy_schedule_id
            ";
            return SafeExecuteQuery(sql, parameters) > 0;
        }

        /// <summary>
        /// Возвращает блоки версии медиаплана, для которых нет свойств ни по одному из расписаний медиаплана
        /// </summary>
        public List<string> CheckQuestionSpots(int mediaplanId, int version)
        {
            // {0} is version and {1} is mediaplanId, the reverse of the argument order in the
            // signature. The schedule set is the plan's mp_mediaplan_scheds rows or, when there
            // are none (as after TransformToLocalMediaplan), the plan's own schedules_id.
            // Positions that have a property row for any schedule in the set are collected. The
            // dates of the version's positions not among them are returned in date order, and the
            // temp tables are dropped at the end of the batch.
            string queryString = string.Format(
            @"SELECT schedule_id into #SchedulesTable from mp_mediaplan_scheds where mediaplan_id={1} group by schedule_id

                    IF NOT EXISTS (SELECT * FROM #SchedulesTable)
                    BEGIN
	                    INSERT into #SchedulesTable(schedule_id) values((SELECT schedules_id from mp_mediaplans where id={1}))
                    END

                    SELECT position_id into #PositionsTable from mp_position_replacement where schedules_id in (SELECT schedule_id from #SchedulesTable) group by position_id
                    SELECT date FROM mp_positions where version={0}  and mediaplans_id={1} and id not in (SELECT position_id from #PositionsTable)  order by date

                    drop table #SchedulesTable
                    drop table #PositionsTable", version, mediaplanId);

            List<string> resultList = new List<string>();

            DataTable dt = ExecuteQuery(queryString);
            // No rows means every position of that version has properties, so the empty list is
            // returned.
            if (dt.Rows.Count == 0)
            {
                return resultList;
            }

            foreach (DataRow row in dt.Rows)
            {
                // Each entry is the grid block resource text, a dash and the block's date, which
                // string.Format renders with the current culture.
                resultList.Add(string.Format("{0} - {1}", Properties.Resources.Str_GridBlock, (DateTime)row["date"]));
            }
            return resultList;
        }

        /// <summary>
        /// Изменение набора расписаний медиаплана.
        /// </summary>
        public bool ChangeMediaplanSchedules(MediaPlan mediaPlan, List<string> idOfSelectedSchedules)
        {
            // Ids are kept as strings because they are joined straight into SQL lists.
            List<string> scheduleToDelete = new List<string>();
            List<string> scheduleToInsert = new List<string>();

            List<Schedule> deleteSchedules = new List<Schedule>();

            // The current schedules are all items of a multilocal plan, or the single Schedule of
            // any other plan type.
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
            {
                deleteSchedules.AddRange(mediaPlan.ScheduleItems);
            }
            else
            {
                deleteSchedules.Add(mediaPlan.Schedule);
            }

            foreach (Schedule sched in deleteSchedules)
            {
                // -1 is the multilocal marker rather than a schedule, so it is never queued for
                // deletion.
                if (sched.Id != -1)
                {
                    // Example: current ids 3 and 5 with selection "5","7" puts "3" into
                    // scheduleToDelete, and the loop below puts "7" into scheduleToInsert.
                    if (!idOfSelectedSchedules.Contains(sched.Id.ToString()))
                    {
                        scheduleToDelete.Add(sched.Id.ToString());
                    }
                }
            }


            foreach (string schedId in idOfSelectedSchedules)
            {
                // Convert.ToInt32 throws FormatException for a non-numeric selected id, before any
                // SQL is sent.
                bool isContains = deleteSchedules.Exists(delegate(Schedule sched)
                {
                    return sched.Id == System.Convert.ToInt32(schedId);
                });

                if (!isContains)
                {
                    scheduleToInsert.Add(schedId);
                }
            }

            // With nothing to add or remove, no batch is sent and the call counts as a success.
            if (scheduleToDelete.Count == 0 && scheduleToInsert.Count == 0)
            {
                return true;
            }


            // schedsIdListToDelete is built from scheduleToInsert and feeds the insert and update
            // scripts. schedsIdListToIntert is built from scheduleToDelete, whose entries come
            // from integer Ids, and feeds the delete script.
            string schedsIdListToDelete = ToSafeIdList(string.Join(",", scheduleToInsert.ToArray()));
            string schedsIdListToIntert = string.Join(",", scheduleToDelete.ToArray());


            // Zeroes the costs and drops the removed schedules' links, used discounts and position
            // properties. Substitution rows whose substitute spot belongs to this plan are first
            // captured in @TmpSpotsId. Once mp_replacement loses those rows, the substitute spots
            // and their sponsor children could no longer be found, so they are deleted afterwards
            // using the captured ids.
            string deleteScript = scheduleToDelete.Count > 0 ? string.Format(
            @"

                --сбрасываем стоимость медиаплана
                update mp_mediaplans set cost=0, releasedCost=0 where id=@mpId

                --удаляем расписания
                delete from mp_mediaplan_scheds where mediaplan_id=@mpId and schedule_id in ({0})
                
                --удаляем используемые скидки/наценки для удаляемых расписанийй
                delete from mp_used_discounts where mediaplans_id=@mpId and schedule_id in ({0})
                
                --удаляем свойства для требуемых расписаний
                delete from mp_position_replacement where position_id in (select id from mp_positions where mediaplans_id=@mpId) and schedules_id in ({0})

                declare @TmpSpotsId table(id int, spot_id int, new_spot_id int); 
                insert @TmpSpotsId(id, spot_id, new_spot_id) 
                select id, spot_id, new_spot_id from mp_replacement where new_spot_id in (select id from mp_phonograms where mediaplan_id=@mpId) and schedule_id in ({0})

                --если в мульлокальном медиаплане для удаляемого расписания существуют ролики для замены, удаляем их
                delete mp_replacement where id in (select id from @TmpSpotsId)

                -- нюанс для спонсорских прокатов
	            delete from mp_phonograms where mediaplan_id = @mpId and parent_id in (select new_spot_id from @TmpSpotsId) 

                delete from mp_phonograms where mediaplan_id = @mpId and id in (select new_spot_id from @TmpSpotsId)

            ", schedsIdListToIntert) : "";

            // @mpType is 1 for any non-local plan, and only then are link rows added: one per
            // listed id found in schedules, each with the plan's current tariff scale. For every
            // plan type, each position gets one property row per listed schedule through the cross
            // join of mp_positions and schedules. The row is seeded from the position's
            // release_date, placementMethod, released and is_bonus; sort_position and
            // discounts_enum are not supplied. Example: 4 positions and 2 new schedules give 8
            // rows.
            string insertScript = scheduleToInsert.Count > 0 ? string.Format(@"
                
                declare @mpType int
                set @mpType = {1}

                declare @tariffScalesId int
                set @tariffScalesId = {2}

                --сбрасываем стоимость медиаплана
                update mp_mediaplans set cost=0, releasedCost=0 where id=@mpId

                if @mpType = 1
                begin
                    --добавляем расписания
                    insert into mp_mediaplan_scheds (mediaplan_id, schedule_id, tariff_scales_id) 
                    select @mpId, id as schedule_id, @tariffScalesId from schedules where id in ({0})
                end

                --создаем свойства для требуемых расписаний
                insert into mp_position_replacement (position_id, schedules_id, release_date, placementMethod, released, is_bonus) 
                select mp_pos.id as position_id, scheds.id as schedules_id, mp_pos.release_date, mp_pos.placementMethod, mp_pos.released, mp_pos.is_bonus from mp_positions as mp_pos, schedules scheds  where mediaplans_id=@mpId and
                scheds.id in ({0})

            ", schedsIdListToDelete, mediaPlan.PlanType != MediaPlanType.Local ? 1 : 0, mediaPlan.TariffScale.Id) : "";


            // A local plan records its newly selected schedule directly in schedules_id, since it
            // keeps no mp_mediaplan_scheds rows.
            string updateScript = scheduleToInsert.Count > 0 && mediaPlan.PlanType == MediaPlanType.Local ? string.Format(
            @"
                 --для локального медиаплана обновляем текущее расписание
                 update mp_mediaplans set schedules_id = {0} where id = @mpId

            ", schedsIdListToDelete) : "";



            // The scripts follow the @mpId declaration, which all three use, in delete, insert,
            // update order; parts with nothing to do are empty strings. Both the delete and insert
            // parts zero the costs, so either one alone still resets them.
            string queryString = string.Format(
                @"
                declare @mpId int
                set @mpId = {0}
                {1}
                {2}
                {3}
            ", mediaPlan.Id, deleteScript, insertScript, updateScript);

            return (SafeExecuteQuery(queryString, new Dictionary<string, object>()) > 0);
        }

        /// <summary>
        /// Proposes a plan name one above the largest name made only of digits.
        /// </summary>
        public string GetNextMediaplanName()
        {
            // NOT LIKE '%[^0-9]%' keeps names without any non-digit character, and the empty check
            // drops blank ones, so the CAST sees only digit strings. With names "7", "12" and "A5"
            // the result is 13; with no numeric names ISNULL gives 0 + 1 = 1.
            DataTable dt = Select(@"SELECT ISNULL(MAX(CASE WHEN name <> '' AND name NOT LIKE '%[^0-9]%' THEN CAST(name AS INT) END), 0) + 1 as gen_name FROM mp_mediaplans WHERE name <> '' AND name NOT LIKE '%[^0-9]%'");
            // Fallback for an empty result table, giving the same first name the query would.
            if (dt.Rows.Count == 0)
            {
                return "1";
            }
            return dt.Rows[0]["gen_name"].ToString();
        }

        /// <summary>
        /// Same scheme as GetNextMediaplanName, applied to bill numbers in mp_accounts.number.
        /// </summary>
        public string GetNextBillName()
        {
            DataTable dt = Select(@"SELECT ISNULL(MAX(CASE WHEN number <> '' AND number NOT LIKE '%[^0-9]%' THEN CAST(number AS INT) END), 0) + 1 as gen_name FROM mp_accounts WHERE number <> '' AND number NOT LIKE '%[^0-9]%'");
            if (dt.Rows.Count == 0)
            {
                return "1";
            }
            return dt.Rows[0]["gen_name"].ToString();
        }

        /// <summary>
        /// сбрасывает состояние запуска для данного медиаплана
        /// </summary>
        public bool ResetActiveState(ActiveMediaplan activeMediaplan)
        {
            Dictionary<string, object> parameters = new Dictionary<string,object>();
            parameters.Add("mp_id", activeMediaplan.Id);
            // The table name comes from RunningAppTable and is formatted into the text, while the
            // plan id is a parameter. Every running-state row of this plan is removed.
            string query = string.Format("delete from {0} where mp_id=@mp_id", RunningAppTable);
            return SafeExecuteQuery(query, parameters) > 0;
        }

        /// <summary>
        /// Оставляет в списке идентификаторов через запятую только целые числа
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            // Each comma-separated part is trimmed, kept only if int.TryParse accepts it, and
            // written back in canonical form: " 3, x,05,-1" becomes "3,5,-1".
            List<string> result = new List<string>();
            // A null input, like one with no valid part, yields an empty string.
            if (ids != null)
            {
                foreach (string part in ids.Split(','))
                {
                    int id;
                    // TryParse rejects out-of-range values and anything containing letters or
                    // inner spaces, so only integer literals reach the SQL text.
                    if (int.TryParse(part.Trim(), out id))
                    {
                        result.Add(id.ToString());
                    }
                }
            }
            return string.Join(",", result.ToArray());
        }
    }
}
