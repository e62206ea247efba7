/*
 * Wraps an Entity Framework object context for loudness-control data: it creates journal rows for
 * air blocks, reads and edits logger streams and schedules, and hands waiting journal rows to
 * workers. Each public method gets its own Entities context through the Context property and
 * disposes it before returning, so returned entities outlive the context that loaded them. A
 * journal row's ControlResult is 0 while it waits, -1 while a worker holds it after
 * GetNotProcessedItem, and a result value once UpdateJournal writes one. CheckRecordsInProcess
 * returns stale -1 rows to 0, and ResetLoudnessValue returns rows that have a result to 0.
 * CheckTablesByVersion can be called first to confirm the database is reachable and its schema
 * version is current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;
using Solrovan;
using Solrovan.Sys;
using LoudnessComponent.Properties;
using LoudnessComponent.TaskScheduler;

namespace LoudnessComponent.Models
{
    public class Provider
    {
        #region Constructors
        /// <summary>
        /// Defaults to single-threaded mode, where every context shares one EntityConnection.
        /// </summary>
        public Provider(string connection_string):this(connection_string, false)
        { }

        /// <summary>
        /// In multithreaded mode only the connection string is kept, so each context builds its own
        /// connection; otherwise one EntityConnection is created here and reused by every context.
        /// </summary>
        public Provider(string connection_string, bool multi_threading)
        {
            _multiThreading = multi_threading;
            if (_multiThreading)
            {
                _entityConnectionString = connection_string;
            }
            else
            {
                _entityConnection = new EntityConnection(connection_string);
            }

        }
        #endregion
        #region Constants
        private const string PROVIDER_PROP = "Provider";
        /// <summary>
        /// Lowest schema version CheckTablesByVersion accepts; it is compared with the largest veri
        /// among the LoudnessJournal component rows.
        /// </summary>
        private const int VERSION = 4;
        private const string CHECK_TABLES_BY_VERSION_PROP = "CheckTablesByVersion";
        #endregion
        #region Fields

        /// <summary>
        /// Decides which of the next two fields is set; the other stays null for the life of the
        /// object.
        /// </summary>
        private readonly bool _multiThreading;
        private readonly EntityConnection _entityConnection;
        private readonly string _entityConnectionString;
        #endregion
        #region Properties
        /// <summary>
        /// Builds a new Entities instance on every read, so each caller owns and must dispose it;
        /// each one has a 120-second command timeout. Throws ArgumentNullException when the field
        /// needed for the current mode is null.
        /// </summary>
        private Entities Context
        {
            get {
                if (_multiThreading)
                {
                    if (_entityConnectionString == null)
                    {
                        throw new ArgumentNullException("Enity connection can not be a null");
                    }
                    return new Entities(_entityConnectionString) { CommandTimeout = 120 };
                }

                if (_entityConnection == null)
                {
                    throw new ArgumentNullException("Enity connection can not be a null");
                }
                return new Entities(_entityConnection){ CommandTimeout = 120};
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Reports whether the connection can be opened, closing it again on success; any exception
        /// is logged through DigiException.AssertAndLog and turned into false.
        /// </summary>
        private bool TestConnectionEF(Entities context)
        {
            try
            {
                context.Connection.Open();
                if (context.Connection.State == ConnectionState.Open)
                {
                    context.Connection.Close();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Connection failed", ex);
                return false;
            }

        }
        public bool CheckTablesByVersion(out string err_msg)
        {
            err_msg = null;
            // Fails before touching the database when the connection field needed for the current
            // mode is missing.
            if((!_multiThreading && _entityConnection == null) || (_multiThreading && _entityConnectionString == null))
            {
                err_msg = string.Format("{0}:\t{1}", PROVIDER_PROP, Resources.ConnectionNotSet);
                DebugLog.DoDbgLog("LoudnessComponents", CHECK_TABLES_BY_VERSION_PROP, err_msg, EVT_LOG_TYPE.Debug2);
                return false;
            }

            using (var context = Context)
            {
                if (!TestConnectionEF(context))
                {
                    err_msg = string.Format("{0}:\t{1}", PROVIDER_PROP, Resources.ConnectionFailed);
                    DebugLog.DoDbgLog("LoudnessComponents", CHECK_TABLES_BY_VERSION_PROP, err_msg, EVT_LOG_TYPE.Debug2);
                    return false;
                }
                // The schema counts as installed only if a component row named LoudnessJournal
                // exists.
                var journal_component = context.components.Where(o => o.name == "LoudnessJournal");
                if (!journal_component.Any())
                {
                    err_msg = string.Format("{0}:\t{1}", PROVIDER_PROP, Resources.TableNotExists);
                    DebugLog.DoDbgLog("LoudnessComponents", CHECK_TABLES_BY_VERSION_PROP, err_msg, EVT_LOG_TYPE.Debug2);
                    return false;
                }
                var ver = journal_component.Max(component => component.veri);
                // A null maximum passes. For example, veri 3 against VERSION 4 fails with a
                // message naming version 4, while 4 or higher passes.
                if (ver < VERSION && ver != null)
                {
                    var message = string.Format(Resources.NeedUpdates, VERSION);
                    err_msg = string.Format("{0}:\t{1}", PROVIDER_PROP, message);
                    DebugLog.DoDbgLog("LoudnessComponents", CHECK_TABLES_BY_VERSION_PROP, err_msg, EVT_LOG_TYPE.Debug2);
                    return false;
                }
            }
            return true;
            
        }

        /// <summary>
        /// Creates journal rows for the air blocks that have none yet, and returns those blocks.
        /// </summary>
        public IEnumerable<AirBlock> AddNotExisingJournalRecords(IEnumerable<AirBlock> available)
        {
            using (var context = Context)
            {
                // available is filtered in memory, with one database query per block that checks
                // whether any journal row already has its BlockId; ToArray runs all of these
                // queries while the context is still open.
                AirBlock[] filtered = available.Where(x => !context.logger_LoudnessJournal.Any(j => j.BlockId == x.BlockId)).ToArray();
                if(!filtered.Any())
                {
                    return Enumerable.Empty<AirBlock>();
                }
                var added = new List<AirBlock>();
                var items_added = 0;
                    // Blocks are grouped by schedule so the enabled streams of each schedule are
                    // queried only once.
                    foreach (var one_sch_blocks in filtered.GroupBy(x=>x.ScheduleDbId))
                    {
                        // Only streams of this schedule whose ControlEnable is 1 get journal rows.
                        int[] stream_items = context.logger_Streams.Where(logger_stream => logger_stream.ControlEnable.HasValue && logger_stream.ControlEnable == 1 && logger_stream.SchId == one_sch_blocks.Key).Select(logger_stream => logger_stream.Id).ToArray();
                        foreach (AirBlock block in one_sch_blocks)
                        {
                            // A block is returned even when its schedule has no enabled stream, in
                            // which case no row is created for it.
                            added.Add(block);
                            foreach (int stream in stream_items)
                            {
                                // One row per block and stream: three new blocks on a schedule
                                // with two enabled streams give six rows, items_added 6, and three
                                // returned blocks.
                                var journal = context.logger_LoudnessJournal.CreateObject();
                                journal.SchStreamId = stream;
                                journal.BlockBegin = block.PlaybackStartTime;
                                journal.BlockEnd = block.PlaybackEndTime;             
                                journal.BlockId = block.BlockId;         
                                journal.BlockPlanTime = block.PlanStartTime;
                                journal.IsManualTime = 0;   
                                // New rows start in the NotProcessed state with the manual-time
                                // flag off.
                                journal.ControlResult = (int)Journal.ControlState.NotProcessed;
                                journal.ModifyTime = DateTime.Now;
                                context.logger_LoudnessJournal.AddObject(journal);
                                items_added++;
                            }
                        }
                    }

                // All rows are saved in a single call. A count that differs from items_added is
                // reported, but the blocks are still returned.
                if (context.SaveChanges() != items_added)
                {
                    DigiException.AssertAndLog("Failed to add records");
                }
                return added;
            }

        }

        public SCHEDULES[] GetScheduless()
        {
            SCHEDULES[] res;
            using (var context = Context)
            {
                // ToArray materialises the rows before the context is disposed.
                res = context.SCHEDULES.ToArray();
            }
            return res;
        }

        public logger_Streams[] GetLoudnessStreams()
        {
            logger_Streams[] res;
            using (var context = Context)
            {
                res = context.logger_Streams.ToArray();
            }
            return res;
        }

        public logger_Streams[] GetLoudnessEnableStreams()
        {
            logger_Streams[] enabled_streams;
            using (var context = Context)
            {
               // Only a ControlEnable of exactly 1 counts as enabled; null and any other value do
               // not.
               enabled_streams = context.logger_Streams.Where(logger_stream => logger_stream.ControlEnable.HasValue && (logger_stream.ControlEnable.Value == 1)).ToArray();
            }
            return enabled_streams;
        }

        public List<LogerStream> GetLogerStreams()
        {
            List<LogerStream> res;
            using (var context = Context)
            {
                // A stream with no linked schedule gets a null Schedule name and SchId -1.
                res = context.logger_Streams.Select(logger_streams => new LogerStream
                                                                     {
                                                                         LoggerStreams = logger_streams,
                                                                         Schedule = logger_streams.SCHEDULES == null ? null : logger_streams.SCHEDULES.name,
                                                                         SchId = logger_streams.SCHEDULES == null ? -1 : logger_streams.SCHEDULES.id,
                                                                     }).ToList();
            }
            return res;
        }

        /// <summary>
        /// Filters journal rows by result, time window, stream and schedule, and orders them by
        /// BlockBegin.
        /// </summary>
        public Journal[] GetLoudnessJournals(int sch_id, int stream_id, IEnumerable<int> checked_items, DateTime from_date, DateTime to_date)
        {
            using (var context = Context)
            {
                // Rows with a null ControlResult are dropped. If checked_items contains
                // WithErrors, any ControlResult above WithErrors also matches. A row is in range
                // when BlockBegin or BlockEnd lies inside from_date..to_date, both ends included,
                // so a block that starts before the window and ends after it is not returned.
                var list = context.logger_LoudnessJournal.Where(journal => journal.ControlResult.HasValue && (checked_items.Contains(journal.ControlResult.Value) || (checked_items.Contains((int)Journal.ControlState.WithErrors) && journal.ControlResult.Value > (int)Journal.ControlState.WithErrors)) && ((journal.BlockBegin >= from_date && journal.BlockBegin <= to_date) || (journal.BlockEnd >= from_date && journal.BlockEnd <= to_date)));
                // -1 means every stream.
                if(stream_id != -1)
                {
                    list = list.Where(journal => journal.SchStreamId == stream_id);
                }
                // -2 selects rows whose stream has no schedule, and a positive id selects that
                // schedule; any other value applies no schedule filter.
                if (sch_id == -2)
                {
                    list = list.Where(journal => !journal.logger_Streams.SchId.HasValue);
                }
                else if (sch_id > 0)
                {
                    list = list.Where(journal => journal.logger_Streams.SchId.HasValue && journal.logger_Streams.SCHEDULES.id == sch_id);
                }
                list = list.OrderBy(journal => journal.BlockBegin);
                // ScheduleId falls back to -1 when the stream has no SchId.
                return list.Select(journal => new Journal
                                                  {
                                                       LoudnessJournal =  journal,
                                                       Schedule = journal.logger_Streams.SCHEDULES == null ? null : journal.logger_Streams.SCHEDULES.name,
                                                       Streams = journal.logger_Streams,
                                                       ScheduleId = journal.logger_Streams.SchId ?? -1
                                                  }).ToArray();
            }

        }
        public Journal[] GetLoudnessJournals(DateTime from_date, DateTime to_date)
        {
            using (var context = Context)
            {
                // && binds tighter than ||, so a row matches when BlockBegin lies between midnight
                // of from_date and to_date, or when BlockEnd lies between from_date itself and
                // to_date. The results are not ordered.
                return context.logger_LoudnessJournal.Where(journal => journal.BlockBegin >= from_date.Date && journal.BlockBegin <= to_date || journal.BlockEnd >= from_date && journal.BlockEnd <= to_date).Select(journal => new Journal
                                                                 {
                                                                     LoudnessJournal = journal,
                                                                     Streams = journal.logger_Streams,
                                                                     Schedule = journal.logger_Streams.SCHEDULES == null ? null : journal.logger_Streams.SCHEDULES.name,
                                                                     ScheduleId = journal.logger_Streams.SchId ?? -1
                                                                 }).ToArray();
            }
        }

        /// <summary>
        /// Sets a stream's ControlEnable; an unknown stream_id is ignored.
        /// </summary>
        public void SetStreamControlState(int stream_id, int control)
        {
            using (var context = Context)
            {
                var stream = context.logger_Streams.FirstOrDefault(logger_stream => logger_stream.Id == stream_id);
                if (stream == null)
                {
                    return;
                }
                stream.ControlEnable = control;
                if (context.SaveChanges() != 1)
                {
                    DigiException.AssertAndLog("Failed to update records");
                }
            }
        }

        /// <summary>
        /// Copies the editable fields of stream onto the stored row, then writes the resolved
        /// schedule name and id back into stream.
        /// </summary>
        public void UpdateStream(LogerStream stream)
        {
            using (var context = Context)
            {
                var old_stream = context.logger_Streams.FirstOrDefault(logger_stream => logger_stream.Id == stream.Id);
                if (old_stream == null)
                {
                    return;
                }
                old_stream.Name = stream.Name;
                old_stream.LevelCorrection = stream.LevelCorrection;
                old_stream.SignalDelay = stream.SignalDelay;
                // SchId -1 is stored as null, meaning no schedule.
                old_stream.SchId = stream.SchId == -1 ? (int?)null : stream.SchId;
                old_stream.LogPath = stream.PathToLog;
                // ControlEnable is read from stream.LoggerStreams, which must not be null.
                old_stream.ControlEnable = stream.LoggerStreams.ControlEnable;
                if (context.SaveChanges() != 1)
                {
                    DigiException.AssertAndLog("Failed to update records");
                }
                // When SchId is null or matches no schedule, stream keeps the Schedule and SchId
                // it was passed with.
                var schedule = context.SCHEDULES.FirstOrDefault(sch => sch.id == old_stream.SchId);
                if (schedule == null)
                {
                    return;
                }
                stream.Schedule = schedule.name;
                stream.SchId = schedule.id;
            }

        }

        /// <summary>
        /// Returns true when the stream is gone, including when it never existed, and false only
        /// when the save removed nothing.
        /// </summary>
        public bool DeleteStream(int stream_id)
        {
            using (var context = Context)
            {
                var stream = context.logger_Streams.FirstOrDefault(logger_stream => logger_stream.Id == stream_id);
                if (stream == null)
                {
                    return true;
                }
                // The stream's journal rows are deleted before the stream itself, in the same
                // save. ToArray takes a snapshot so the loop does not walk a collection that the
                // deletions change.
                foreach (var journal in stream.logger_LoudnessJournal.ToArray())
                {
                    context.logger_LoudnessJournal.DeleteObject(journal);
                }
                context.logger_Streams.DeleteObject(stream);
                if (context.SaveChanges() == 0)
                {
                    DigiException.AssertAndLog("Failed to delete records");
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// When no schedule matches logger.SchId, the saved stream is returned with a null Schedule
        /// and SchId -1.
        /// </summary>
        public LogerStream CreateStream(logger_Streams logger)
        {
            using (var context = Context)
            {
                context.logger_Streams.AddObject(logger);
                if (context.SaveChanges() != 1)
                {
                    DigiException.AssertAndLog("Failed to add stream records");
                }
                // The schedule is looked up by logger.SchId only after the save, to fill in the
                // returned wrapper.
                var schedule = context.SCHEDULES.FirstOrDefault(sch => sch.id == logger.SchId);
                return new LogerStream
                           {
                               LoggerStreams = logger,
                               Schedule = schedule == null ? null : schedule.name,
                               SchId = schedule == null ? -1 : schedule.id
                           };
            }

        }

        /// <summary>
        /// Claims the next waiting journal row with an Id below last_id by setting its
        /// ControlResult to -1, and returns it, or returns null when none is left.
        /// </summary>
        public Journal GetNotProcessedItem(int last_id)
        {
            const int in_progress = -1;
            const int not_processed = 0;
            logger_LoudnessJournal loudnessJournal;
            using (var context = Context)
            {
                logger_LoudnessJournal[] entry;
                do
                {
                    // Reads batches of up to ten rows, highest Id first, below last_id. Rows with
                    // a null ControlResult are fetched but never claimed, because the check below
                    // needs a value of 0.
                    entry = context.logger_LoudnessJournal.Where(journal => journal.Id < last_id && (!journal.ControlResult.HasValue || journal.ControlResult.Value == not_processed)).OrderByDescending(journal => journal.Id).Take(10).ToArray();
                    if (entry.Length == 0)
                    {
                        return null;
                    }
                    loudnessJournal = null;
                    foreach (var loudness in entry)
                    {
                        if (loudness.ControlResult == not_processed)
                        {
                            try
                            {

                                // Marking the row -1 and saving it is the claim. When the save
                                // raises OptimisticConcurrencyException, the row is treated as
                                // already taken and the next row of the batch is tried.
                                loudness.ControlResult = in_progress;
                                loudness.ModifyTime = DateTime.Now;
                                if (context.SaveChanges() == 0)
                                {
                                    DigiException.AssertAndLog("Failed to update records");
                                    // Moves on to the next row of the same batch.
                                    continue;
                                }
                                loudnessJournal = loudness;
                                break;
                            }
                            catch (OptimisticConcurrencyException ex)
                            {
                                last_id = loudness.Id;
                                // Reloads the batch from the store so the failed change is not
                                // sent again with the next claim.
                                context.Refresh(RefreshMode.StoreWins, entry);
                                DebugLog.DoDbgLog("LoudnessComponents", "GetNotProcessedItem concurrency error", string.Format("The record is already taken. Find next record\n{0}", ex.Message), EVT_LOG_TYPE.Error);
                            }
                        }
                    }
                    // If nothing was claimed, the search continues below the batch's smallest Id.
                    // For example, last_id 100 and a batch with Ids 99 down to 90 give last_id 90,
                    // so the next query asks for Id < 90.
                    if (loudnessJournal == null)
                    {
                        last_id = entry[entry.Length - 1].Id;
                    }

                }
                while (loudnessJournal == null);
                // A claimed stream without a schedule gives a null Schedule and ScheduleId -1.
                return new Journal
                    {
                        LoudnessJournal = loudnessJournal, 
                        Streams = loudnessJournal.logger_Streams,
                        Schedule = loudnessJournal.logger_Streams.SCHEDULES == null ? null : loudnessJournal.logger_Streams.SCHEDULES.name,
                        ScheduleId = loudnessJournal.logger_Streams.SchId ?? -1
                    };
            }
        }

        /// <summary>
        /// Stores a worker's result on a row it still holds; a row no longer at -1, for example one
        /// reset by CheckRecordsInProcess, is left untouched.
        /// </summary>
        public void UpdateJournal(logger_LoudnessJournal journal_loudness)
        {
            const int error = 3;
            const int in_progress = -1;
            using(var context = Context)
            {
                var entry = context.logger_LoudnessJournal.FirstOrDefault(journal => journal.Id == journal_loudness.Id && journal.ControlResult == in_progress);
                if(entry == null)
                {
                    return;
                }
                // Each Lufs value is written only while the stored one is null, so a value already
                // recorded is never overwritten.
                if(journal_loudness.LufsBefore != null)
                {
                  if(entry.LufsBefore == null)
                    {
                        entry.LufsBefore = journal_loudness.LufsBefore;
                    }
                }
                if (journal_loudness.LufsBlock != null)
                {
                    if (entry.LufsBlock == null)
                    {
                        entry.LufsBlock = journal_loudness.LufsBlock;
                    }
                }
                if (journal_loudness.LufsAfter != null)
                {
                    if (entry.LufsAfter == null)
                    {
                        entry.LufsAfter = journal_loudness.LufsAfter;
                    }
                }

                // ControlResult is copied unconditionally, even when it is null.
                entry.ControlResult = journal_loudness.ControlResult;


                if (journal_loudness.ControlResult != null)
                {
                    // Error text is kept only for result 3 with a non-empty text.
                    if (journal_loudness.ControlResult.Value == error && !string.IsNullOrEmpty(journal_loudness.ErrorText))
                    {
                        entry.ErrorText = journal_loudness.ErrorText;
                    }
                }
                try
                {
                    if (context.SaveChanges() != 1)
                    {
                        DigiException.AssertAndLog("Failed to update records");
                    }
                    return;
                }
                catch(OptimisticConcurrencyException)
                {
                    // A concurrency clash on save is logged and the update is dropped.
                    DebugLog.DoDbgLog("LoudnessComponents", "CheckRecordsInProcess concurrency error", "Failed to update record.", EVT_LOG_TYPE.Error);

                }
            }
        }
        /// <summary>
        /// Returns rows stuck at -1 to 0 once their ModifyTime is at least threshold_in_progress
        /// before date_time_now, so that GetNotProcessedItem can hand them out again.
        /// </summary>
        public void CheckRecordsInProcess(DateTime date_time_now, TimeSpan threshold_in_progress)
        {
            const int in_progress = -1;
            const int not_processed = 0;
            using (var context = Context)
            {
                foreach (var journal in context.logger_LoudnessJournal.Where(journal => journal.ControlResult == in_progress).ToArray())
                {
                    try
                    {
                        // Example: with ModifyTime 10:00 and a 5-minute threshold, the row stays
                        // held until date_time_now reaches 10:05. A null ModifyTime is treated as
                        // DateTime.MinValue.
                        if ((journal.ModifyTime.GetValueOrDefault().Add(threshold_in_progress) > date_time_now))
                        {
                            continue;
                        }
                        journal.ControlResult = not_processed;
                        // Each row is saved on its own, so a concurrency failure on one row does
                        // not undo rows already saved.
                        if (context.SaveChanges() != 1)
                        {
                            DigiException.AssertAndLog("Failed to update records");
                        }
                    }
                    catch (OptimisticConcurrencyException ex)
                    {
                        DebugLog.DoDbgLog("LoudnessComponents", "CheckRecordsInProcess concurrency error", string.Format("The record is already unblocked.\n{0}", ex.Message), EVT_LOG_TYPE.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the measured values of the listed rows and sets them back to 0 so they are
        /// measured again; rows at -1 or 0 are skipped.
        /// </summary>
        public void ResetLoudnessValue(List<int> ids)
        {
            const int in_progress = -1;
            const int not_processed = 0;
            using (var context = Context)
            {
                foreach (var journal in context.logger_LoudnessJournal.Where(journal => ids.Contains(journal.Id) && journal.ControlResult != in_progress && journal.ControlResult != not_processed).ToArray())
                {
                    journal.LufsBefore = null;
                    journal.LufsBlock = null;
                    journal.LufsAfter = null;
                    journal.ControlResult = not_processed;
                    // ErrorText records that the reset was manual.
                    journal.ErrorText = "Manual reset";
                }
                // All resets go in one save. On a concurrency clash none are saved, and a warning
                // asks to stop the calculation task first.
                try
                {
                    if (context.SaveChanges() == 0)
                    {
                        DigiException.AssertAndLog("Failed to update records");
                    }
                    return;
                }
                catch (OptimisticConcurrencyException ex)
                {
                    DebugLog.DoDbgLog("LoudnessComponents", "ResetLoudnessValue concurrency error", string.Format("Parallel execution {0}\r\nStop calculation task before this operation", ex.Message ), EVT_LOG_TYPE.Warning);
                }
            }
        }

        /// <summary>
        /// Returns only rows with all the listed fields present, for date_from &lt;= block_time
        /// &lt; date_to, so calls with adjoining ranges never return the same row twice.
        /// </summary>
        public PH_PLAY_HISTORY[] PlayHistory(int sch_id, DateTime date_from, DateTime date_to)
        {
            using (var context = Context)
            {
                return context.PH_PLAY_HISTORY.Where(history => history.sch_id.HasValue && history.PlaySize.HasValue && history.block_time.HasValue && !string.IsNullOrEmpty(history.BlockId) && history.ElemInBlockId.HasValue && history.sch_id == sch_id && history.block_time >= date_from && history.block_time < date_to).ToArray();
            }
        }
        #endregion
    }
}
