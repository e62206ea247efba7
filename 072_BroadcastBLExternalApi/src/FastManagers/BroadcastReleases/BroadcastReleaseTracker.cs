/*
 * Keeps the broadcast positions of one network and day in memory and reloads them from the
 * database in a background loop, raising DataChanged after each reload. SetDate stores the network
 * and day in _param and starts a forced reload. Each cycle reads a timestamp, reloads only when
 * forced or the stamp has grown, waits a minute, then starts the next cycle. GetRelease looks up
 * positions and restarts a one-shot timer, so lookups also trigger a prompt unforced check.
 * Starting a cycle cancels and waits for the running one under _taskLock; StopNotify and Dispose
 * end the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BroadcastBL.DataModel.Contexts;
using D23API.Broadcasts.Managers.BroadcastReleases;
using D23API.Broadcasts.Models;
using Solrovan.Plugins;
using Timer = System.Timers.Timer;

namespace BroadcastBL.ExternalApi.FastManagers.BroadcastReleases {
    [Exporting(typeof(IBroadcastReleaseTracker), CreationPolicy.Shared)]
    public class BroadcastReleaseTracker : IBroadcastReleaseTracker, IDisposable
    {
        public event EventHandler DataChanged;
        private readonly object _taskLock = new object();
        private bool _disposed;
        private readonly BroadcastReleaseProvider _releaseProvider;
        private Task _task;
        private CancellationTokenSource _cts;
        /// <summary>
        /// Timestamp seen by the last cycle; a cycle reloads only when the provider returns a
        /// larger one.
        /// </summary>
        private ulong _stamp;
        private IEnumerable<IBroadcastPosition> _releases;
        /// <summary>
        /// One immutable reference, so a cycle reads the network and date of the same SetDate call.
        /// </summary>
        private volatile NetworkDay _param;
        private readonly Timer _timer;
        private const int CHECK_AFTER_REQUEST_INTERVAL_MS = 500;
        private const int CHECK_INTERVAL_MS = 60000;

        public BroadcastReleaseTracker() {
            _releaseProvider = new BroadcastReleaseProvider(BroadcastDbContextFactory.Build());
            // AutoReset is false, so each restart fires only once.
            _timer = new Timer(CHECK_AFTER_REQUEST_INTERVAL_MS) {AutoReset = false};
            _timer.Elapsed += (s,o)=>StartNewProcess(false);
        }

        public void SetDate(int network_id, DateTime date) {
            _param = new NetworkDay(network_id, date);
            StartNewProcess(true);
        }

        public void StopNotify() {
            StopProcess();
        }

        public bool DayIsEmpty {
            get {                
                var releases = _releases;
                // Null, meaning nothing loaded yet, counts as an empty day.
                return !(releases?.Any()??false);
            }
        }

        /// <summary>
        /// Tries an exact match, then a position containing start, then one beginning inside the
        /// requested span. With positions at 10:00 for 30 min and 10:30 for 15 min, start 10:40 for
        /// 5 min finds 10:30; start 9:55 for 10 min finds 10:00.
        /// </summary>
        public IBroadcastPosition GetRelease(TimeSpan start, TimeSpan duration) {
            var release = _releases?.FirstOrDefault(r => start == r.TimeStart && duration == r.Duration);
            //стартует внутри эфирного объекта
            release = release ?? _releases?.Where(r => r.TimeStart <= start && start < r.TimeStart + r.Duration)
                          .OrderByDescending(x => x.TimeStart).FirstOrDefault();
            //start прицелился перед носом эфирного объекта
            release = release ?? _releases?.Where(r => start <= r.TimeStart && r.TimeStart < start + duration)
                          .OrderByDescending(x => x.TimeStart).FirstOrDefault();            
            // Restarting debounces: a burst of lookups yields one check 500 ms after the last.
            _timer.Stop();
            _timer.Start();
            return release;
        }

        private void StartNewProcess(bool force_db_read) {
            // Runs on the pool, because Process calls this at its end and waiting for its own task
            // inline would deadlock.
            Task.Run(() => {
                lock (_taskLock) {
                    if (_task!=null){
                        _cts.Cancel();
                        try {
                            _task.Wait();
                        } catch (AggregateException) {}
                        _task.Dispose();
                        _cts.Dispose();
                    }
                    _cts = new CancellationTokenSource();
                    _task = Task.Run(()=>Process(force_db_read));
                }
            });
        }

        private void StopProcess() {
            lock (_taskLock){
                if (_task==null)return;
                _cts.Cancel();
                try {
                    _task.Wait();
                } catch (AggregateException) {}
                _cts.Dispose();
                _task.Dispose();
                _cts = null;
                _task = null;
            }
        }

        private async Task Process(bool force_db_read) {
            var stamp = _releaseProvider.GetBroadcastReleaseTimeStamp();
            // Checks after each slow step stop a replaced cycle from overwriting data or raising
            // the event.
            if (_cts.IsCancellationRequested)return;
            if (force_db_read||stamp > _stamp) {
                var p = _param;
                _releases = _releaseProvider.GetDayReleases(p.NetworkId, p.Date);
                if (_cts.IsCancellationRequested)return;
                // The event is raised on a pool thread, so handlers never block the
                // cycle.
                var handler = DataChanged;
                if (handler != null) Task.Run(() => handler(this, EventArgs.Empty));
            }
            // Stored even without a reload, so an unforced cycle reloads only after a later
            // change.
            _stamp = stamp;
            try {
                await Task.Delay(CHECK_INTERVAL_MS, _cts.Token);
            }catch(TaskCanceledException){}
            if (_cts.IsCancellationRequested)return;
            // Chains the next cycle, polling about every 60 s.
            StartNewProcess(false);
        }


        public void Dispose() {
            if (_disposed) return;
            _disposed = true;
            _timer.Dispose();
            StopNotify();
        }


        private class NetworkDay {
            public int NetworkId {get;}
            public DateTime Date {get;}
            public NetworkDay(int network_id, DateTime date) {
                NetworkId = network_id;
                Date = date;
            }            
        }
    }
}
