/*
 * Keeps an in-memory copy of the BROADCASTS table keyed by id and refreshes it on a background
 * task. The first successful pass loads every row with deleted = 0. Later passes compare the
 * table's maximum stamp with the last one seen and read only rows with a higher stamp, removing
 * deleted rows and replacing the others. GetBroadcastCached answers only from memory and asks for
 * a check. That check does nothing for 15 seconds after the last successful pass unless forced.
 * Only one update task exists at a time, and concurrent callers join it. DataChanged is raised on
 * the task's thread after each merge.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BroadcastBL.DataModel;
using BroadcastBL.ExternalApi.Utils.DbAccessors;
using BroadcastBL.Model;
using BroadcastBL.Model.Models;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace BroadcastBL.ExternalApi.Utils {
    public class BroadcastCachedDataProvider {
        public event EventHandler DataChanged;
        private const int DB_ACCESS_TIMEOUT_SEC = 15;
        private readonly ConcurrentDictionary<int, IBroadcast> _broadcasts = new ConcurrentDictionary<int, IBroadcast>();
        /// <summary>
        /// Set only after a successful pass. It starts at DateTime.MinValue, so the first check
        /// always runs.
        /// </summary>
        private DateTime _lastDbAccessTime;
        /// <summary>
        /// Zero means nothing has been loaded yet; Update uses it to choose between a full load and
        /// an incremental read.
        /// </summary>
        private ulong _lastMaxTimestamp;
        private readonly BroadcastDbAccessor _dataAccessor;
        private Task _task;
        private readonly object _taskLock = new object();

        public BroadcastCachedDataProvider(string connection_string) {
            _dataAccessor = new BroadcastDbAccessor(connection_string);
        }

        public IBroadcast GetBroadcastCached(int broadcast_id) {
            // The lookup happens before the check is scheduled, so the caller gets the current
            // snapshot and never waits for the database.
            _broadcasts.TryGetValue(broadcast_id, out IBroadcast b);
            ScheduleCheckChanges();
            return b;
        }

        public void ScheduleCheckChanges(bool force_timeout = false) {
            // Example: with a last successful pass at 10:00:00, a call at 10:00:10 returns without
            // work, while a call at 10:00:16 starts the update.
            var time_not_elapsed = DateTime.Now < new DateTime(_lastDbAccessTime.Ticks) + TimeSpan.FromSeconds(DB_ACCESS_TIMEOUT_SEC);
            if (!force_timeout && time_not_elapsed) {
                return;
            }
            RunUpdateTask();
        }

		void UpdateData() {
			AppModel.DebugLog?.Log("BroadcastDataProvider", "BroadcastDataProvider.UpdateData() task started");
            try {
                // On failure the time is left unchanged, so the next call retries at once instead
                // of waiting 15 seconds.
                if (Update())
                    _lastDbAccessTime = DateTime.Now;
				else
					AppModel.DebugLog?.Warning("BroadcastDataProvider.UpdateData() failed", "returned false");
			} catch (Exception ex) {
                AppModel.DebugLog?.Warning("BroadcastDataProvider.UpdateData() failed", CommonUtils.Log.Helpers.ExceptionExpander.Expand(ex));
            }
            // Clearing _task happens after the try/catch, so a failed pass also frees the slot for
            // the next RunUpdateTask. The lock waits for RunUpdateTask to finish assigning _task,
            // so a very short pass cannot have its null overwritten.
            lock (_taskLock)
                _task = null;
        }

        Task RunUpdateTask() {
            lock (_taskLock) {
                // A caller arriving while a pass runs gets the same task instead of starting a
                // second one.
                if (_task != null)
                    return _task;

                _task = Task.Run(() => UpdateData());
                return _task;
            }
        }

        public void RefreshBroadcastCacheSync() {
            // If a pass is already running, this waits for that pass instead of starting a new
            // one.
            RunUpdateTask().Wait();
        }

        bool Update() {
            if (!TryGetDbTableMaxTimestamp(out ulong timestamp)) {
                return false;
            }

            // Zero selects the full load of active rows.
            if (_lastMaxTimestamp == 0) {
                if (!TryReadDbAllActiveBroadcasts(out ICollection<Broadcast> broadcasts)) {
                    return false;
                }
                // The stamp is stored even when the table has no active rows, so the next pass is
                // incremental.
                _lastMaxTimestamp = timestamp;
                // An empty full load raises no event.
                if (broadcasts.Count == 0) {
                    return true;
                }
                MergeChanges(broadcasts);
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
            else {
                // An unchanged maximum stamp means no read and no event.
                if (_lastMaxTimestamp == timestamp) {
                    return true; // не изменилось
                }
                // The maximum stamp moved, so at least one row must come back; an empty result means
                // the read failed.
                if (!TryReadDbAllChangedBroadcasts(_lastMaxTimestamp, out ICollection<Broadcast> broadcasts) || broadcasts.Count == 0) {
                    return false;
                }
                // The stamp is stored only after a successful read, so a failed read is retried
                // next time from the same point.
                _lastMaxTimestamp = timestamp;
                MergeChanges(broadcasts);
                DataChanged?.Invoke(this, EventArgs.Empty);
            }

            return true;
        }

        void MergeChanges(IEnumerable<Broadcast> changed_broadcasts) {
            foreach (var broadcast in changed_broadcasts) {
                // The incremental read does not filter on deleted, so deleted rows reach this
                // point and are removed here. TryRemove does nothing for an id that is not cached.
                if (broadcast.Deleted > 0) {
                    _broadcasts.TryRemove(broadcast.Id, out IBroadcast b);
                } else {
                    // The update delegate returns the new broadcast, so an existing entry is
                    // replaced whole rather than merged.
                    _broadcasts.AddOrUpdate(broadcast.Id, broadcast, (i, b) => broadcast);
                }
            }
        }

        bool TryGetDbTableMaxTimestamp(out ulong timestamp) {
            var stamp = _dataAccessor.GetMaxTimestamp();
            // Reversing the bytes puts the first stored byte in the most significant position for
            // BitConverter on a little-endian machine. For example, bytes 00 00 00 00 00 00 07 D1
            // give 2001.
            timestamp = stamp == null ? 0 : BitConverter.ToUInt64(stamp.Reverse().ToArray(), 0);
            // A null stamp also covers an empty table or a failed connection, so an empty table
            // counts as failure and leaves the cache empty.
            return stamp != null;
        }

        bool TryReadDbAllActiveBroadcasts(out ICollection<Broadcast> broadcasts) {
            // Read returns null when the connection fails; a failed query throws.
            broadcasts = _dataAccessor.Read("deleted = 0");
            return broadcasts != null;
        }

        bool TryReadDbAllChangedBroadcasts(ulong timestamp, out ICollection<Broadcast> broadcasts) {
            // The filter becomes, for example, "stamp > 2001".
            broadcasts = _dataAccessor.Read($"stamp > {timestamp}");
            return broadcasts != null;
        }
    }
}
