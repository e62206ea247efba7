/*
 * Imports one day of commercial spots from an SQL Server schedule table into a Solrovan air
 * schedule. DoScheuleImport runs the steps in order: it checks the target schedule's state, reads
 * the spots of the latest schedule version, looks up their media items by id number, then inserts
 * them on the main thread. Spots with the same start time are placed together in one of three
 * places: an existing commercial block, a split non-commercial block for sponsor spots, or a newly
 * created commercial block. Placement problems are collected in Errors instead of stopping the
 * run, and are thrown together at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan.AirSchedule;
using System.Data.SqlClient;
using Solrovan;
using System.Data;
using Solrovan.Sys;
using Solrovan.SolrovanMeta.MainEditor;
using Solrovan.ExtProperty;
using TSRScheduleImportPlugin.Properties;
using NetHelpers;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace TSRScheduleImportPlugin
{
    class ScheduleImporter:IDisposable
    {
        DateTime _date;
        public DateTime Date { get { return _date; } set { _date = value; } }
        internal ImportTsrSchSettings Parameters;
        /// <summary>
        /// Schedule and EditInfo are set only while InsertSpotsInD2ScheduleMainThread runs.
        /// CreateBlk, SplitBlock and the block edit methods read them, so they depend on being
        /// called inside that method.
        /// </summary>
        ISchedule Schedule;
        FileEditInfo EditInfo;
        /// <summary>
        /// Collects per-spot and per-block failures during placement; any entry turns a finished
        /// run into a Cancel result.
        /// </summary>
        List<string> Errors = new List<string>();
        List<OneSpot> Spots = new List<OneSpot>();
        /// <summary>
        /// Keyed by id number; placeholder elements for ids the media database lacks are added here
        /// as well.
        /// </summary>
        public Dictionary<string, IMediaElem> MdbItems = new Dictionary<string, IMediaElem>();

        D2LogStream Log = new D2LogStream(D23Environment.DebugLogImpl, "TSR");

        public ScheduleImporter(ImportTsrSchSettings parameters)
        {
            this.Parameters = parameters;
        }

        public void DoScheuleImport()
        {
            // Midnight today plus DayOffset days, so an offset of 1 targets tomorrow at 00:00.
            Date = DateTime.Now.Date + TimeSpan.FromDays(Parameters.DayOffset);
            Log.Log("Begin import schedule", "Date: {0}, Solrovan sch: {1}, TSR sch: {2}", Date, Parameters.D2ScheduleId, Parameters.TsrScheduleId);
            var schedule_state = GetD2ScheduleState();
            switch(schedule_state)
            {
                case ScheduleStates.D2_Absent:
                    {
                        string msg = string.Format(Resources.txt_D2_Schedule_absent, Parameters.D2ScheduleId, Date.ToLongDateString());
                        throw new ActionResultException(ActionResult.Error, msg);
                    }

                case ScheduleStates.D2_Already:
                    {
                        string msg = string.Format(Resources.txt_D2_Schedule_already, Parameters.D2ScheduleId, Date.ToLongDateString());
                        throw new ActionResultException(ActionResult.Error, msg);
                    }

                // Reached for D2_Ready and for any state other than the two rejected above.
                default:

                    try
                    {
                        LoadSpotsFromTSR();
                        if (!Spots.Any())
                        {
                            string msg = string.Format(Resources.txt_No_TSR_schedule_found, Parameters.TsrScheduleId, Date.ToLongDateString());
                            throw new ActionResultException(ActionResult.Error, msg);
                        }
                        LoadMediaItems();
                        InsertSpotsInD2Schedule();

                    }
                    catch (ActionResultException)
                    {
                        // rethrow only
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Failures that are not ActionResultException are wrapped as Cancel with
                        // the original as the inner exception. An ActionResultException, such as
                        // the empty-spots error, passes through unchanged.
                        string msg = string.Format(Resources.txt_Import_errors, Parameters.D2ScheduleId, Date.ToLongDateString());
                        throw new ActionResultException(ActionResult.Cancel, msg, e);
                    }

                    // Insertions made before this point stay in the schedule; the collected
                    // messages are reported only after all groups were tried.
                    if( Errors.Any())
                    {
                        string msg = string.Format(Resources.txt_Import_errors, Parameters.D2ScheduleId, Date.ToLongDateString()) +
                            "\n"+string.Join("\n",Errors);

                        throw new ActionResultException(ActionResult.Cancel, msg);
                    }
                    break;
            }
        }

        /// <summary>
        /// Есть ли нужное болько в расписании D2
        /// </summary>
        /// <returns></returns>
        public ScheduleStates GetD2ScheduleState()
        {
            // Stays D2_Absent unless a commercial block exists on the date.
            ScheduleStates sch_state = ScheduleStates.D2_Absent;
            // The schedule is read inside a delegate sent to the main thread context, and
            // sch_state is captured and updated there.
            SolrovanEnvironment.PluginManagerImpl.MainThreadContext.Send(state =>
            {
                var schedule_folder = SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolderByName(Parameters.D2ScheduleId, false);
                if (schedule_folder == null)
                    throw new DigiAssException("Can not find schedule with name:" + Parameters.D2ScheduleId);

                using (var sch = schedule_folder.OpenSchedule(Date))
                foreach (var block in sch.Blocks.OfType<IScheduleBlock>())
                {
                    // Any commercial block on the day makes the schedule ready, unless a TSR
                    // element is found later in the scan.
                    if (block.TypeOfBlock() == BlockType.Commercial)
                        sch_state = ScheduleStates.D2_Ready;

                    foreach (var elem in block.Elements.OfType<IMediaElem>())
                    {
                        var pos_type = elem.GetProperty("IntegrationPosType");
                        if (pos_type is string && pos_type.ToString() == "TSR")
                        {
                            sch_state = ScheduleStates.D2_Already;
                            // One element already marked with IntegrationPosType "TSR" means this
                            // day was imported before. The return leaves the delegate at once, and
                            // the using block disposes the schedule.
                            return;
                        }
                    }
                }
            }
            ,null);
            return sch_state;
        }


        /// <summary>
        /// Получаем данные по РР на указанную дату из ТСР
        /// </summary>
        public void LoadSpotsFromTSR()
        {
            DateTime startdt = Date;
            // The query window is [Date, Date + 1 day), passed as yyyyMMdd strings. For example,
            // for one day the values are that day's date and the next day's date.
            DateTime enddt = startdt + TimeSpan.FromDays(1);
            string startdt_str = startdt.ToString("yyyyMMdd");
            string enddt_str = enddt.ToString("yyyyMMdd");
            Log.Log("Requesting TSR schedule", "From: {0} to: {1}", startdt, enddt);
            using (SqlConnection con = new SqlConnection(Parameters.ConnectionString))
            {
                con.Open();

                // Only rows of the highest ScheduleVersion in the window are read, ordered by time
                // and then position. GroupBy later keeps this order inside each time group.
                using (SqlCommand cmd = new SqlCommand(@"select * from Schedule
                    where 
                    StationShName=@stname 
                    and sptDateTime >= @date1 and sptDateTime < @date2 
                    and StationShName=@stname
                    and ScheduleVersion = (
                        select max(ScheduleVersion) from Schedule 
                        where sptDateTime >= @date1 and sptDateTime < @date2 
                        and StationShName=@stname
                    )
                    order by sptDateTime, [Pos]", con))
                {

                    cmd.Parameters.AddWithValue("@stname", Parameters.TsrScheduleId);
                    cmd.Parameters.AddWithValue("@date1", startdt_str);
                    cmd.Parameters.AddWithValue("@date2", enddt_str);
                    string version = String.Empty;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // With no rows Spots stays empty, which DoScheuleImport reports as no
                        // schedule found.
                        if (!dr.HasRows)
                        {
                            Log.Log("No spots were found", "");
                            return;
                        }
                        else
                        {
                            while (dr.Read())
                            {
                                // The version is taken from the first row only; all rows share it
                                // because of the subquery.
                                if (!Spots.Any())
                                    version = dr["ScheduleVersion"].ToString();

                                // sponsor is true only when blkAdvertDataType equals the
                                // sponsorship value exactly.
                                Spots.Add(new OneSpot()
                                {
                                    name = dr["mdName"].ToString(),
                                    id = Convert.ToInt32(dr["ID"]),
                                    pos = Convert.ToInt32(dr["Pos"]),
                                    id_number = dr["mdVersion"].ToString(),
                                    time = Convert.ToDateTime(dr["sptDateTime"]),
                                    sponsor = dr["blkAdvertDataType"].ToString() == "СПОНСОРСТВО",
                                    spot_id = Convert.ToInt32(dr["SptID"])
                                });
                            }
                        }
                    }
                    Log.Log("Schedule version", "Version {0}", version);
                    Log.Log("Found spots", String.Join("\n", Spots.Select(x => string.Format("id:{0}, time: {1} spot:{2}, id_number:{3}, sponsor:{4}", x.id,x.time,x.spot_id,x.id_number,x.sponsor))));
                }
            }
        }

        public void LoadMediaItems()
        {
            // Duplicate id numbers are requested once.
            var requested = new HashSet<string>(Spots.Select(x => x.id_number).Distinct());
            Log.Log("Requesting MDB items", "Total items to request: {0}", requested.Count);
            // запрос в AT
            var id_numbers = string.Join("','", requested.Select(x => x.Replace("'", "''")));
            // Single quotes are doubled and the ids are joined into an IN list. For example, A1
            // and B'2 become ('A1','B''2'). Only elements that are not deleted and not archived,
            // with type 1, are returned.
            foreach (var mitem in SolrovanEnvironment.MdbEngineImpl.GetMediaElemsByRequest(
                "where ph.deleted=0 and archive=0 and ph.type=1 and ph.id_number in ('" + id_numbers + "')"))
            {
                // A later element with the same IdNumber replaces an earlier one.
                MdbItems[mitem.IdNumber] = mitem;
            }
        }

        /// <summary>
        /// Вставляем полученные спроты в расписание D2
        /// </summary>
        public void InsertSpotsInD2Schedule()
        {
            SolrovanEnvironment.PluginManagerImpl.MainThreadContext.Send(state =>
            {
                InsertSpotsInD2ScheduleMainThread();
            },null);

        }

        private void InsertSpotsInD2ScheduleMainThread()
        {
            Log.Log("Inserting items in schedule", "");
            var schedule_folder = SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolderByName(Parameters.D2ScheduleId, false);
            if (schedule_folder == null)
                throw new DigiAssException("Can not find schedule with name:" + Parameters.D2ScheduleId);
            var sch = schedule_folder.OpenSchedule(Date);
            if(sch == null)
                throw new DigiAssException(string.Format("Can not open  schedule {0} for date {1}", Parameters.D2ScheduleId, Date));

            // Shared by every block edit and block creation of this run.
            EditInfo = new FileEditInfo()
            {
                Operation = "Import schedule from TSR"
            };
            Schedule = sch;
            try
            {

                // создаем споты
                foreach (var sp in Spots)
                {
                    IMediaElem mdb_item = null;
                    MdbItems.TryGetValue(sp.id_number, out mdb_item);
                    // A missing item gets a commercial placeholder named with the not-found
                    // prefix. The placeholder is cached in MdbItems, so later spots with the same
                    // id number reuse it and the error is logged once per id number.
                    if (mdb_item == null)
                    {
                        mdb_item = SolrovanEnvironment.MdbEngineImpl.CreateNewMediaElem();
                        mdb_item.IdNumber = sp.id_number;
                        mdb_item.Name = Resources.txt_Not_found + sp.name;
                        mdb_item.Type = Solrovan.MediaType.Commercial;
                        MdbItems[sp.id_number] = mdb_item;
                        Errors.Add(string.Format("Item not found in MDB: id_number:{0}, name: {1}, spot_id: {2}",
                            sp.id_number, sp.name, sp.spot_id));
                    }
                    sp.MdbItem = mdb_item;

                }

                // группируем по дате начала ролика
                foreach (var grp in Spots.GroupBy(x => x.time).OrderBy(x => x.Key))
                {
                    // The first spot has the lowest Pos, because of the query order; its flag
                    // decides sponsor handling for the whole group.
                    bool grp_sponsor = grp.First().sponsor;

                    // Looks up the block that contains the group's time of day.
                    var found_block = Schedule.FindBlock(null, grp.Key.TimeOfDay, null, EBlockBehaviour.BeforeInBlock);
                    // When the block at that time is not commercial, a commercial block is
                    // searched from that block onward. It replaces the found block only if one
                    // exists.
                    if (found_block != null && found_block.TypeOfBlock() != BlockType.Commercial)
                    {
                        // попробуем найти блок начиная с этого времени
                        var commercial_block = Schedule.FindBlock(found_block.GlobalId, grp.Key.TimeOfDay, Solrovan.AirSchedule.BlockType.Commercial, EBlockBehaviour.BeforeInBlock);
                        if (commercial_block != null)
                            found_block = commercial_block;
                    }


                    // для спонсоров можно использовать любой другой блок, кроме РР

                    bool sponsor_flag = false;
                    var blk = (found_block == null) ? null : new BlkInfo(found_block, Date);
                    // A non-commercial block is kept only for sponsor groups, which are then
                    // placed by splitting it. Other groups log an error and fall through to block
                    // creation.
                    if (blk != null && blk.Block.TypeOfBlock() != BlockType.Commercial)
                    {
                        if (grp_sponsor)
                            sponsor_flag = true;
                        else
                        {
                            Errors.Add(string.Format(Resources.txt_Found_block_is_not_commercial_0, blk.BlkTime));
                            blk = null;

                        }

                    }

                    if (blk != null)
                    {
                        if (!InsertSpotsInBlock(blk, grp.Key, grp.OrderBy(x => x.pos), sponsor_flag))
                        {
                            // After a failed insert, a new block is still created unless the block
                            // is commercial and starts exactly at the group time. In that case
                            // nothing more is tried for this group.
                            if (blk.Block.TypeOfBlock() != BlockType.Commercial || blk.BlkTime != grp.Key) // ничего не убираем если это первый РР
                                blk = null;
                        }

                    }
                    else
                    {
                        // более точно блока нет
                        Errors.Add(Resources.txt_No_suitable_block_for_spot + grp.Key.ToString());
                    }

                    // нет на данный момент такого блока
                    if (blk == null)
                    {
                        // The new commercial block starts at the group time, and the spots are
                        // inserted without splitting.
                        var actual_time = grp.Key.TimeOfDay;

                        // создаем РР блок
                        IScheduleBlock actual_block = CreateBlk(actual_time);

                        if (actual_block != null)
                        {
                            // получаем наше время
                            blk = new BlkInfo(actual_block, Date);

                            // вставляем в этот блок наши элементы
                            InsertSpotsInBlock(blk, grp.Key, grp.OrderBy(x => x.pos), false);
                        }
                        else
                        {
                            // CreateBlk has already logged its own failures; this adds the
                            // group-level message.
                            Errors.Add(Resources.txt_Can_not_create_block_for_spot + grp.Key.ToString());
                        }
                    }
                }
            }
            finally
            {
                // The opened schedule is disposed even when placement throws.
                sch.Dispose();
            }
            Schedule = null;
        }


        /// <summary>
        /// Returns false instead of throwing, so one failed group does not stop the others. The
        /// error text goes into Errors either way.
        /// </summary>
        public bool InsertSpotsInBlock(BlkInfo blk, DateTime time, IEnumerable<OneSpot> spots, bool split)
        {
            try
            {
                InsertSpotsInBlockThrow(blk,time,spots,split);
                Log.Log("Block edit finished", "File: {0}", blk.Block.FileName);
                return true;
            }
            catch (DigiAssException e)
            {
                Errors.Add(e.Message);
                return false;
            }
            catch (Exception e)
            {
                // Unexpected exceptions keep the group time and the full exception text in the
                // message.
                string msg = "Can not place spots for:" + time.ToString() + "\n" + DigiException.ExceptionToString(e);
                Errors.Add(msg);
                return false;
            }
        }

        private void InsertSpotsInBlockThrow(BlkInfo blk, DateTime time, IEnumerable<OneSpot> spots,bool split)
        {
            Log.Log("Inserting items in block", "Time:{0}, File:{1}", blk.BlkTime, blk.Block.FileName);
            // Sponsor groups in a non-commercial block are placed by SplitBlock, which makes its
            // own block instead of editing this one.
            if (split)
            {
                SplitBlock(blk,time,spots);
                return;
            }
            // редактировать текущий блок
            var edit = blk.Block.BeginEditSession(EditInfo);
            // An edit session that did not start is treated as a failure for this group.
            if (!edit.IsEditInProgress)
                throw new DigiAssException("Can not begin edit block:" + blk.Block.FileName);

            using (edit)
            {
                // поиск начала
                // вставляем не в начало,  перед первым ролоком

                var id_before = blk.Block.Elements.OfType<IMediaElem>().FirstOrDefault(x => (x.Cmd & MediaCommand.MarkerStart) != 0);
                // Spots go before the first element flagged MarkerStart; when there is none, 0 is
                // passed as the anchor.
                uint before = (id_before == null) ? 0 : id_before.IdInScheduleBlock;
                FillBlock(edit, spots, before);

                edit.EndEdit();
            }

        }


        private IScheduleBlock CreateBlk(TimeSpan time_in_day)
        {
            // With no configured template, the fixed name "TSR Block" and an empty template are
            // passed. Otherwise an empty name and the configured template are passed.
            string template_name = string.IsNullOrEmpty(Parameters.BlockTemplateName) ? "TSR Block" : String.Empty;
            IScheduleBlock new_block = null;
            try
            {
                new_block = SolrovanEnvironment.ScheduleManagerImpl.CreateBlock(
                        EditInfo,
                        Schedule,
                        EBlockBehaviour.BeforeInBlock,
                        Solrovan.AirSchedule.BlockType.Commercial,
                        time_in_day, 
                        template_name,
                        Parameters.BlockTemplateName
                        );
            }
            catch (Exception e)
            {
                // Creation exceptions are logged and handled like a null result.
                DigiException.AssertAndLog("Exception diring block creation", e);
            }

            if (new_block != null)
                return new_block;

            Errors.Add(Resources.txt_Can_not_create_block_for_spot + time_in_day.ToString());

            // With no template configured, the first attempt already used the fixed name, so no
            // retry is made.
            if (string.IsNullOrEmpty(Parameters.BlockTemplateName))
                return null;

            // попробовать создать по дефолтному имени
            try
            {
                // The retry uses the fixed name "TSR Block" and no template.
                new_block = SolrovanEnvironment.ScheduleManagerImpl.CreateBlock(
                        EditInfo,
                        Schedule,
                        EBlockBehaviour.BeforeInBlock,
                        Solrovan.AirSchedule.BlockType.Commercial,
                        time_in_day, 
                        "TSR Block",
                        null
                        );
            }
            catch (Exception e)
            {
                DigiException.AssertAndLog("Exception during block creation", e);
            }
            if (new_block == null)
            {
                Errors.Add(Resources.txt_Can_not_create_block_for_spot + time_in_day.ToString());

            }
            return new_block;
        }

        private void SplitBlock(BlkInfo blk, DateTime time, IEnumerable<OneSpot> spots)
        {
            Log.Log("Split block", "Blk time:{0}, File:{1}, Split time: {2}", blk.BlkTime, blk.Block.FileName, time);
            // When the group time equals the block start, no split is made and only the new block
            // is created at that time.
            if (time != blk.BlkTime)
            {
                var elems = blk.Block.Elements.OfType<IMediaElem>().ToList();
                var first_elem = elems.FirstOrDefault();
                IMediaElem split_elem = null;
                if (first_elem != null)
                {
                    foreach (var e in elems)
                    {
                        if (first_elem != e)
                        {
                            // An element's time is the block start plus its planned offset from
                            // the first element, clamped at 0. For example, a 10:00:00 block, a
                            // first element at 5000 ms and this element at 65000 ms give 10:01:00.
                            var elem_time = blk.BlkTime + TimeSpan.FromMilliseconds(Math.Max(0,e.PlanStartTime - first_elem.PlanStartTime));
                            Log.Log("Split block", "Elem: {0}, {1}, id: {2} ", elem_time, e.Name, e.IdInScheduleBlock);
                            
                            // The split element is the first element, after the first, whose time
                            // is at or after the group time. With a group at 10:00:30, the element
                            // at 10:01:00 is chosen.
                            if (elem_time >= time)
                            {
                                Log.Log("Split block", "Place to split: {0}, {1}, id: {2} ", elem_time, e.Name, e.IdInScheduleBlock);
                                split_elem = e;
                                break;
                            }
                        }
                    }
                }

                IScheduleBlock second_block = null;
                try
                {
                    // When no element reaches the group time, 0 is passed as the split element id.
                    second_block = SolrovanEnvironment.ScheduleManagerImpl.SplitBlock(Schedule, blk.Block, time.TimeOfDay,
                        split_elem == null ? 0 : split_elem.IdInScheduleBlock, EditInfo);
                }
                catch (Exception e)
                {
                    throw new DigiAssException(string.Format("Can not split block {0} {1} ", blk.BlkTime, blk.Block.FileName), e);
                }
                if (second_block == null)
                    throw new DigiAssException("Split block returns null");
            }
            // создаем новый блок по указанному времени
            var new_blk = CreateBlk(time.TimeOfDay);
            // A block for the group time is created after the split, and the spots are filled into
            // it the same way as in an unsplit insert.
            if (new_blk == null)
                throw new DigiAssException("Can not create middle block");
            // заполняем его
            var session = new_blk.BeginEditSession(EditInfo);
            if (!session.IsEditInProgress)
            {
                throw new DigiAssException("Can not edit middle block");
            }
            using (session)
            {
                var mark_norec = new_blk.Elements.OfType<IMediaElem>().FirstOrDefault(x => (x.Cmd & MediaCommand.MarkerStart) != 0);
                var id_before = (mark_norec == null) ? 0 : mark_norec.IdInScheduleBlock;
                FillBlock(session, spots, id_before);
                session.EndEdit();
            }

        }


        /// <summary>
        /// Each spot is inserted before id_before in the given order, which is by Pos.
        /// </summary>
        private void FillBlock(BlockEditSession session, IEnumerable<OneSpot> spots, uint id_before)
        {

            foreach (var sp in spots)
            {
                // A clone is inserted, so the cached media database item itself carries no
                // integration properties.
                var mdbcl = (IMediaElem)sp.MdbItem.Clone();
                mdbcl.SetProperty("IntegrationPosId", sp.id.ToString());
                // This marker makes GetD2ScheduleState report D2_Already on a later run for the
                // same date.
                mdbcl.SetProperty("IntegrationPosType", "TSR");
                mdbcl.SetStpotId(sp.spot_id);
                session.Editable.InsertElement(mdbcl, id_before);
            }

        }

        /// <summary>
        /// Holds no resources; the schedule opened for insertion is disposed inside
        /// InsertSpotsInD2ScheduleMainThread.
        /// </summary>
        public void Dispose()
        {
           
        }
    }
}
