using System;

namespace Solrovan.AirSchedule
{
    /// <summary>
    /// The host's schedule folders, and block operations that need the host (templates, split).
    /// </summary>
    public interface IScheduleManager
    {
        IScheduleFolder[] GetScheduleFolders(bool only_user_available);
        IScheduleFolder GetDefaultSchedule();
        /// <summary>
        /// Returns null when no folder has this path.
        /// </summary>
        IScheduleFolder GetScheduleFolder(string schedule_folder);

        /// <summary>
        /// Creates a block at time_in_day, from the block template template_name if given.
        /// </summary>
        IScheduleBlock CreateBlock(FileEditInfo edit_info, ISchedule schedule, EBlockBehaviour behaviour, BlockType type, TimeSpan time_in_day, string name, string template_name);

        /// <summary>
        /// Splits block at time_in_day; the element split_elem_id (0: none) starts the second
        /// block, which is returned.
        /// </summary>
        IScheduleBlock SplitBlock(ISchedule schedule, IScheduleBlock block, TimeSpan time_in_day, uint split_elem_id, FileEditInfo edit_info);
    }
}
