// Stand-in for the native host's timing service (IDigiChronos, and the ImChronos that each
// scheduler is given in OnInclude). A thread asks each registered scheduler for its items up to
// an hour ahead and calls Happend with the items of each moment when it comes, grouped by axis.
// On adding and on a refresh a scheduler is asked again from now with prehistory: the items it
// gives from before now (the state in force) are called at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Solrovan.Sys;

namespace Host
{
    public class HostChronos : IDigiChronos, ImChronos
    {
        private static readonly TimeSpan Ahead = TimeSpan.FromHours(1);

        private readonly List<Entry> _entries = new List<Entry>();
        private readonly AutoResetEvent _wake = new AutoResetEvent(false);
        private Thread _thread;
        private volatile bool _stopped;

        public HostChronos(PluginHost host)
        {
            host.ApplicationShutdownBegins += () =>
            {
                _stopped = true;
                _wake.Set();
            };
        }

        private class Entry
        {
            public ImScheduler Scheduler;
            public List<ImScheduled> Pending = new List<ImScheduled>();
            public DateTime AskedTill;
            public bool Refresh = true;
        }

        public void AddScheduler(ImScheduler scheduler)
        {
            lock (_entries)
            {
                _entries.Add(new Entry { Scheduler = scheduler });
                if (_thread == null)
                {
                    _thread = new Thread(Run) { IsBackground = true, Name = "DigiChronos" };
                    _thread.Start();
                }
            }
            scheduler.OnInclude(this);
            _wake.Set();
        }

        public void RemoveScheduler(string id)
        {
            List<Entry> removed;
            lock (_entries)
            {
                removed = _entries.Where(e => e.Scheduler.SchedulerId == id).ToList();
                _entries.RemoveAll(removed.Contains);
            }
            foreach (var e in removed)
                e.Scheduler.OnExclude();
        }

        public void RefreshScheduler(string id)
        {
            lock (_entries)
                foreach (var e in _entries.Where(e => e.Scheduler.SchedulerId == id))
                    e.Refresh = true;
            _wake.Set();
        }

        public void Refresh(ImScheduler scheduler)
        {
            RefreshScheduler(scheduler.SchedulerId);
        }

        private void Run()
        {
            while (!_stopped)
            {
                _wake.WaitOne(200);
                Entry[] entries;
                lock (_entries)
                    entries = _entries.ToArray();
                foreach (var e in entries)
                {
                    try
                    {
                        Step(e);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("DigiChronos: scheduler {0} failed: {1}", e.Scheduler.SchedulerId, ex);
                    }
                }
            }
        }

        private void Step(Entry e)
        {
            var now = DateTime.Now;
            bool refresh;
            lock (_entries)
            {
                refresh = e.Refresh;
                e.Refresh = false;
            }
            if (refresh)
            {
                e.Pending = e.Scheduler.GetItems(now, now + Ahead, true);
                e.AskedTill = now + Ahead;
            }
            else if (e.AskedTill - now < TimeSpan.FromTicks(Ahead.Ticks / 2))
            {
                e.Pending.AddRange(e.Scheduler.GetItems(e.AskedTill, now + Ahead, false));
                e.AskedTill = now + Ahead;
            }
            var due = e.Pending.Where(i => i.Time <= now).OrderBy(i => i.Time).ToList();
            e.Pending = e.Pending.Except(due).ToList();
            foreach (var moment in due.GroupBy(i => i.Time))
                e.Scheduler.Happend(moment.GroupBy(i => i.Axis ?? "").ToDictionary(g => g.Key, g => g.ToList()));
        }
    }
}
