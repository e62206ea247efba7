// Stand-in for the native host's schedule editor as it hands a block to an action (a context
// menu action on a schedule item, a block handler): the user types the block as
// "<schedule folder> <yyyy-MM-dd> <h:mm:ss>" (the block that holds that time). The target is the
// block, its schedule and folder (IMediaScheduleContext) and the block to process of a block
// handler (BlockToProcess); disposing it disposes the schedule, which writes its changes.
using System;
using System.Globalization;
using D3API.Common.BlockHandler;
using Solrovan;
using Solrovan.AirSchedule;

namespace Host
{
    public class HostScheduleTarget : BlockToProcess, IMediaScheduleContext, IDisposable
    {
        public IScheduleBlock ContextBlock => Block;
        public ISchedule ContextSchedule { get; private set; }
        public IScheduleFolder ContextScheduleFolder { get; private set; }

        /// <summary>
        /// The block at this time of the folder's day; null when the text names no block.
        /// </summary>
        public static HostScheduleTarget Parse(string text)
        {
            var words = PluginHost.SplitLine(text ?? "");
            DateTime date;
            TimeSpan time;
            if (words.Length != 3 || !DateTime.TryParseExact(words[1], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || !TimeSpan.TryParse(words[2], CultureInfo.InvariantCulture, out time))
                return null;
            var folder = SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolder(words[0]);
            if (folder == null)
                return null;
            var schedule = folder.OpenSchedule(date);
            var block = schedule.FindBlock(null, time, null, null);
            if (block == null)
            {
                schedule.Dispose();
                return null;
            }
            return new HostScheduleTarget { ContextScheduleFolder = folder, ContextSchedule = schedule, Block = block, BlockFileName = block.FileName };
        }

        public override string ToString()
        {
            return ContextScheduleFolder.Name + " " + ContextSchedule.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + TimeSpan.FromMilliseconds(Block.Time);
        }

        public void Dispose()
        {
            ContextSchedule.Dispose();
        }
    }
}
