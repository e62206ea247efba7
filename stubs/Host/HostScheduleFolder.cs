// Stand-in for the native host's schedule folder (IScheduleFolder): a folder under the host
// stand-in's schedules folder, one day file each day (see HostSchedule).
using System;
using System.Globalization;
using System.IO;
using Solrovan;
using Solrovan.AirSchedule;

namespace Host
{
    public class HostScheduleFolder : IScheduleFolder
    {
        private readonly HostScheduleManager _manager;

        public HostScheduleFolder(HostScheduleManager manager, string path, string full_path, uint db_id)
        {
            _manager = manager;
            Path = path;
            FullPath = full_path;
            DbId = db_id;
        }

        public string Name => System.IO.Path.GetFileName(FullPath);
        /// <summary>
        /// The folder as the host names it: the schedules folder as the host config gives it,
        /// and the folder's name.
        /// </summary>
        public string Path { get; private set; }
        public string FullPath { get; private set; }
        public uint DbId { get; private set; }
        /// <summary>
        /// The folder's advanced settings (e.g. its "video_channel" devices): the file
        /// "advanced.xml" beside the day files, in the settings file's form; null without it.
        /// </summary>
        public IValueContainer AdvancedNode
        {
            get
            {
                var file = System.IO.Path.Combine(FullPath, "advanced.xml");
                if (!File.Exists(file))
                    return null;
                var node = new ValueNode("advanced");
                node.LoadFromXmlStr(File.ReadAllText(file));
                return node;
            }
        }

        public ISchedule OpenSchedule(DateTime date)
        {
            return new HostSchedule(this, date);
        }

        public ISchedule OpenScheduleExclusive(DateTime date)
        {
            return new HostSchedule(this, date);
        }

        /// <summary>
        /// The day files from today on are opened, and announced as SCHEDULE_CHANGED as the host
        /// announces a schedule it has loaded.
        /// </summary>
        public void AskOpenAhead()
        {
            foreach (var file in Directory.GetFiles(FullPath, "*.txt"))
            {
                DateTime date;
                if (DateTime.TryParseExact(System.IO.Path.GetFileNameWithoutExtension(file), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && date >= DateTime.Today)
                    _manager.NotifyChanged(this, date);
            }
        }
    }
}
