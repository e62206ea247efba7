// Stand-in for the native host's schedule manager (IScheduleManager): the schedule folders are
// the sub-folders of the folder that the host config line "schedules <folder>" names (relative
// to the config file), each with one file a day (see HostSchedule). A day file that is written
// is announced on the event bus as SCHEDULE_CHANGED (schedule_path: the day's path, schedule_date:
// the day as a UTC file time), as the host announces a changed schedule. There are no block
// templates.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Solrovan.AirSchedule;
using Solrovan.Events;

namespace Host
{
    public class HostScheduleManager : IScheduleManager
    {
        private readonly PluginHost _host;
        private string _root;
        private FileSystemWatcher _watcher;

        public HostScheduleManager(PluginHost host)
        {
            _host = host;
            host.ApplicationShutdownBegins += () => _watcher?.Dispose();
        }

        /// <summary>
        /// Serves the sub-folders of root (made when missing) and watches their day files.
        /// </summary>
        public void Open(string root)
        {
            _root = root;
            Directory.CreateDirectory(FullRoot);
            _watcher = new FileSystemWatcher(FullRoot, "*.txt") { IncludeSubdirectories = true };
            _watcher.Changed += (s, e) => OnFileChanged(e.FullPath);
            _watcher.Created += (s, e) => OnFileChanged(e.FullPath);
            _watcher.Renamed += (s, e) => OnFileChanged(e.FullPath);
            _watcher.EnableRaisingEvents = true;
        }

        private string FullRoot => Path.Combine(_host.RootPath, _root);

        /// <summary>
        /// Numbered 1, 2, ... in name order.
        /// </summary>
        public IScheduleFolder[] GetScheduleFolders(bool only_user_available)
        {
            if (_root == null)
                return new IScheduleFolder[0];
            return Directory.GetDirectories(FullRoot).OrderBy(d => d, StringComparer.Ordinal)
                .Select((d, i) => (IScheduleFolder)new HostScheduleFolder(this, Path.Combine(_root, Path.GetFileName(d)), d, (uint)i + 1)).ToArray();
        }

        public IScheduleFolder GetDefaultSchedule()
        {
            return GetScheduleFolders(false).FirstOrDefault();
        }

        /// <summary>
        /// The folder with this path (as the host names it, or in full) or name, in any case.
        /// </summary>
        public IScheduleFolder GetScheduleFolder(string schedule_folder)
        {
            return GetScheduleFolders(false).Cast<HostScheduleFolder>().FirstOrDefault(f =>
                new[] { f.Path, f.FullPath, f.Name }.Any(p => string.Equals(p.TrimEnd('/', '\\'), schedule_folder?.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// A block at time_in_day with the name given; null when a template is asked for, the
        /// stand-in having none.
        /// </summary>
        public IScheduleBlock CreateBlock(FileEditInfo edit_info, ISchedule schedule, EBlockBehaviour behaviour, BlockType type, TimeSpan time_in_day, string name, string template_name)
        {
            if (!string.IsNullOrEmpty(template_name))
                return null;
            var block = new HostScheduleBlock { BlockBehaviour = behaviour, Type = (int)type, Time = (int)time_in_day.TotalMilliseconds, Name = name };
            ((HostSchedule)schedule).Insert(block);
            return block;
        }

        /// <summary>
        /// The block ends at time_in_day; a copy of it starts there, after it, with the elements
        /// from split_elem_id on (none when 0) and the rest of its size.
        /// </summary>
        public IScheduleBlock SplitBlock(ISchedule schedule, IScheduleBlock block, TimeSpan time_in_day, uint split_elem_id, FileEditInfo edit_info)
        {
            var first = (HostScheduleBlock)block;
            var second = (HostScheduleBlock)first.Clone();
            int at = first.Items.FindIndex(e => e.IdInScheduleBlock == split_elem_id);
            if (split_elem_id == 0 || at < 0)
                at = first.Items.Count;
            second.Items.Clear();
            second.Items.AddRange(first.Items.Skip(at));
            first.Items.RemoveRange(at, first.Items.Count - at);
            second.Time = (int)time_in_day.TotalMilliseconds;
            second.Size = Math.Max(0, first.Time + first.Size - second.Time);
            first.Size = second.Time - first.Time;
            ((HostSchedule)schedule).Insert(second);
            return second;
        }

        private void OnFileChanged(string full_path)
        {
            DateTime date;
            var dir = Path.GetDirectoryName(full_path);
            if (!DateTime.TryParseExact(Path.GetFileNameWithoutExtension(full_path), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || Path.GetFullPath(Path.GetDirectoryName(dir)) != Path.GetFullPath(FullRoot))
                return;
            NotifyChanged((HostScheduleFolder)GetScheduleFolder(dir), date);
        }

        internal void NotifyChanged(HostScheduleFolder folder, DateTime date)
        {
            if (folder == null)
                return;
            var evt = _host.Bus.CreateDigiEvent();
            evt.Type = "SCHEDULE_CHANGED";
            evt.Sender = "HOST";
            evt.SetValue("schedule_path", Path.Combine(folder.Path, HostSchedule.FileNameOf(date)));
            evt.SetValue("schedule_date", DateTime.SpecifyKind(date.Date, DateTimeKind.Utc).ToFileTimeUtc());
            _host.Bus.FireEvent(evt);
        }
    }
}
