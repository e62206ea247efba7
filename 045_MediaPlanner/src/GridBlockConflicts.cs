using System;
using System.Collections.Generic;
using System.Linq;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// The conflicts of one grid block in the advertising schedule: the spot conflicts of the
    /// block's spots (as the media plan grid checks them, by the settings) for the schedule
    /// shown, plus the conflicts the cells attach.
    /// </summary>
    public class GridBlockConflicts
    {
        private readonly GridBlock block;
        private readonly List<ConflictBlock> conflicts = new List<ConflictBlock>();

        public GridBlockConflicts(GridBlock block)
        {
            this.block = block;
        }

        /// <summary>
        /// Whether the conflict is among the visible conflicts and checked there.
        /// </summary>
        public static bool IsConflictVisible(ImmutableList<ConflictValue> visibleConflicts, Conflicts conflict)
        {
            return visibleConflicts.Any(x => x.Conflict == conflict && x.Checked);
        }

        /// <summary>
        /// Checks the block's spots of the editor's schedule again; with doClosedDay the spots'
        /// files must exist on disk, as when a day is closed.
        /// </summary>
        public void CheckConflicts(IAdvertisingScheduleEditor editor, bool doClosedDay)
        {
            conflicts.Clear();
            MediaPlannerControl component = editor.GetMediaPlannerControl();
            AdvertisingGridView gridView = editor.GetAdvertisingGridView();
            Schedule schedule = editor.GetCurrentSchedule();
            // With no schedule shown, the spots' public attributes count, as the cells read them.
            int scheduleId = schedule != null ? schedule.Id : -1;

            var references = block.Phonograms.Where(x => x.Version != 0).ToList();
            List<Phonogram> spots = references.Select(x => x.Value.GetLocalSpot(schedule)).ToList();
            Dictionary<TrailerPlacementMethod, int> placements = references
                .GroupBy(x => x[scheduleId].Placement)
                .ToDictionary(x => x.Key, x => x.Count());

            conflicts.AddRange(SpotConflicts.GetConflicts(
                block,
                spots,
                component.Settings,
                (int)component.CallbackTable.GetDefaultFrequency(),
                gridView.GetPhonogramsDuration(block).free * 1000,
                placements,
                spots,
                false,
                doClosedDay,
                gridView.CheckedAttributesIds,
                gridView.CheckedDisallowDuplicateAttributesIds,
                spots,
                true));
        }

        public void AttachConflict(ConflictBlock conflict)
        {
            conflicts.Add(conflict);
        }

        public bool ConflictExists()
        {
            return conflicts.Count > 0;
        }

        /// <summary>
        /// Whether the spot (by hash code) has a conflict of the kind, its own or in a group.
        /// </summary>
        public bool ConflictExists(int key, Conflicts conflict)
        {
            return conflicts.Any(x => (x.Key == key || x.ContainsInGroup(key)) && x.ConflictType == conflict);
        }

        public int GetConflictsCount()
        {
            return conflicts.Count;
        }

        public List<ConflictBlock> GetConflictsList()
        {
            return new List<ConflictBlock>(conflicts);
        }

        /// <summary>
        /// A new list of the conflicts of the spot (by hash code), its own and those of its groups.
        /// </summary>
        public List<ConflictBlock> GetConflictsListByKey(int key)
        {
            return conflicts.Where(x => x.Key == key || x.ContainsInGroup(key)).ToList();
        }

        /// <summary>
        /// The conflicts of the whole block, which concern none of its spots in particular.
        /// </summary>
        public List<ConflictBlock> GetCommonConflictsList()
        {
            List<int> spotKeys = block.Phonograms.Select(x => x.Value.GetHashCode()).ToList();
            return conflicts.Where(x => !spotKeys.Any(key => x.Key == key || x.ContainsInGroup(key))).ToList();
        }
    }
}
