/*
 * Shows one media plan's spots on a grid whose columns are days and whose rows are block start
 * offsets within the day, paired with block type. BuildView loads each day's blocks from
 * mediaGrid, builds the sorted row keys and places every block into the cells array. The read
 * paths (GetPhonogramReleases, GetActiveSpots, GetMediaBlock, GetConflicts and the row and column
 * summaries) filter each block's spot references by media plan, version range and schedule, and
 * cache results in costs, conflicts, rowCost, rowCount and columnSummary. The edit paths (add,
 * remove, move, replace, release, bonus, placement, versioning) change block phonogram sets,
 * record the blocks in modifiedBlocks and clear caches through OnBlockChanged or
 * OnMetadataChanged. SaveChanges writes modifiedBlocks through mediaGrid and RejectChanges
 * restores them. BeginBatchModifications and EndBatchModifications bracket bulk edits so that
 * per-block events are held back and Changed is raised once at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using storm.controls.planningGrid;
using Wintellect.PowerCollections;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using System.Windows.Forms;
using MediaPlanner.Forms;
using MediaPlanner.Properties;
using MediaPlanner.ImportExcel;

namespace MediaPlanner
{    
    /// <summary>
    /// The constructor is private, so instances come only from Build or BuildWithProgress. Both
    /// subscribe to filter changes and run BuildView before returning, so rows, cells and the cache
    /// arrays exist before any other member is used.
    /// </summary>
    public class MediaGridView : GridViewBase, IMediaPlanSource, IDisposable
    {        
        /// <summary>
        /// Of these values, only MediaplanGrid changes behaviour in the code shown:
        /// GetCurrentMpSpots narrows its result only for that grid type.
        /// </summary>
        public enum MediaGridType
        {
           MediaplanGrid = 0,
           ScheduleGrid = 1,
           MediaGridViewTypeResult = 2
        };

        private MediaPlan mediaPlan;
        /// <summary>
        /// Both dates are stored without a time of day, by the Begin and End setters and by
        /// SetPeriod. ColumnsCount counts both ends, so each column index is a day offset from
        /// beginDate.
        /// </summary>
        private DateTime beginDate, endDate;
        /// <summary>
        /// Keyed by RowInfo, so row indices follow start offset first and block type second. Index
        /// i in rows.Keys is the second index of cells, and RowVisible, ImportExcel and GetIDOfCell
        /// all rely on that match.
        /// </summary>
        private SortedList<RowInfo, MediaPlanRow> rows;
        /// <summary>
        /// Per-column cached totals as strings. Null marks a stale entry, which GetColumnSummary
        /// recomputes on the next read. BuildView reallocates the array to ColumnsCount.
        /// </summary>
        private string[] columnSummary;
        private IMediaPlanEditor mediaPlanEditor;
        /// <summary>
        /// rowCount and rowCost are per-row caches of the same kind, where null means recompute.
        /// OnBlockChanged clears a single row, and OnMetadataChanged clears every row.
        /// </summary>
        private int?[] rowCount;
        private decimal?[] rowCost;
        /// <summary>
        /// The version window used by GetPhonogramIndices. When the two bounds are equal, exactly
        /// that version is shown. When they differ, each plan number shows its highest version
        /// inside the window.
        /// </summary>
        private int fromVersion, toVersion;
        /// <summary>
        /// The earliest and latest blocks in the period that hold a phonogram of this media plan,
        /// in any version. Both are null when there are none. BuildView sets them, and
        /// OnTrailerAdded, OnTrailersMoved and OnTrailersRemoved keep them current.
        /// </summary>
        private GridBlock firstBlock, lastBlock;        

        /// <summary>
        /// Nesting depth of batch modifications. OnBlockChanged raises events only at depth zero.
        /// </summary>
        private int suspendEvents;
        private bool editOthersMediaplans;
        private bool showAir;
        /// <summary>
        /// Selects how occupancy is computed. In GetMediaBlock and CheckOnlyCurrentSpotsFunc, the
        /// Medicaplan value keeps only this plan's spots.
        /// </summary>
        private BlockOccupationType blockOccupationType;
        /// <summary>
        /// Compared after adding one: GetMediaBlock tests for a release whose placement method has
        /// the value highLightPlacementPosition + 1.
        /// </summary>
        private int highLightPlacementPosition;
        private bool currentIsBonus;
        private MediaGridView.MediaGridType GridType;
        private bool isDragAndDropActive;
        private bool doClosedDay;

        private readonly MediaGridFilterSet filters = new MediaGridFilterSet();

        /// <summary>
        /// Blocks whose references must be written by SaveChanges or restored by RejectChanges.
        /// Being a set, a block edited several times is saved once. UnlockUnusedDays also keeps the
        /// day lists of these blocks alive.
        /// </summary>
        private Set<GridBlock> modifiedBlocks = new Set<GridBlock>();
        /// <summary>
        /// Position ids that ArrangeInvalidBlocks skips, and that SaveChanges deletes from
        /// mp_positions before the set is cleared.
        /// </summary>
        private Set<int> invalidBlocksRemoved = new Set<int>();

        /// <summary>
        /// Per-block cost from mediaPlanEditor.GetBlockPureCost, filled lazily by GetCost. An entry
        /// is removed when its block changes, and the whole cache is cleared on metadata changes
        /// and in BuildView.
        /// </summary>
        private Dictionary<GridBlock, decimal> costs = new Dictionary<GridBlock, decimal>();
        /// <summary>
        /// Per-block conflict lists filled lazily by GetConflicts. OnBlockChanged removes the entry
        /// for a changed block.
        /// </summary>
        private Dictionary<GridBlock, List<ConflictBlock>> conflicts = new Dictionary<GridBlock, List<ConflictBlock>>();

        /// <summary>
        /// The three permissions checked by the edit methods. ReadOnly reads and writes all three
        /// together.
        /// </summary>
        private bool allowAdd = true;
        private bool allowRemove = true;
        private bool allowMove = true;

        /// <summary>
        /// A grid row key. Blocks at the same offset but of different types get separate rows.
        /// Ordering compares time first, then type.
        /// </summary>
        struct RowInfo : IComparable<RowInfo>
        {
            public readonly TimeSpan Time;
            public readonly GridBlockType BlockType;

            public RowInfo(TimeSpan time, GridBlockType blockType)
            {
                this.Time = time;
                this.BlockType = blockType;
            }

            public override int GetHashCode()
            {
                // XOR of the same two fields that Equals compares, so keys that are equal hash
                // equally, as the SortedList and Dictionary lookups require.
                return Time.GetHashCode() ^ BlockType.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // The argument must be a boxed RowInfo for this unboxing cast to succeed.
                RowInfo rowInfo = (RowInfo)obj;

                return Time == rowInfo.Time && BlockType == rowInfo.BlockType;
            }

            public int CompareTo(RowInfo other)
            {
                // Example: (07:30, any type) sorts before (08:00, any type). Two keys at 08:00 are
                // then ordered by the numeric value of their GridBlockType.
                int result = Time.CompareTo(other.Time);

                if (result != 0)
                    return result;

                return BlockType.CompareTo(other.BlockType);
            }
        }                
        
        /// <summary>
        /// Списки блоков по дням, которые нужно освободить
        /// </summary>
        LinkedList<GridBlockList> disposeList = new LinkedList<GridBlockList>();        

        /// <summary>
        /// Snapshots of spot parameters (release, bonus, placement) taken after successful edits.
        /// RestoreSpotStates applies them again after SetPeriod reloads the blocks, and Dispose
        /// clears the list.
        /// </summary>
        private List<RecycleSpotData> RecycleList = new List<RecycleSpotData>();

        /// <summary>
        /// When false, GetMediaBlock passes an empty trailer list, so cells draw no per-spot
        /// markers.
        /// </summary>
        private bool blockOccupation = true;

        /// <summary>
        /// Begin and End go through their setters, so the time of day is dropped at construction.
        /// Broadcasts starts as an empty filter, so GetMediaBlock and the visibility checks apply
        /// no broadcast restriction until items are added.
        /// </summary>
        private MediaGridView(MediaGrid mediaGrid, MediaPlan mediaPlan, IMediaPlanEditor mediaPlanEditor,
            DateTime begin, DateTime end)
        {
            this.mediaGrid = mediaGrid;
            this.mediaPlan = mediaPlan;
            this.mediaPlanEditor = mediaPlanEditor;

            Begin = begin;
            End = end;

            this.Broadcasts = new BroadcastFilters();
        }

        /// <summary>
        /// Builds without a progress display and without cancel. BuildView's result is not checked,
        /// so a failed load still returns a view.
        /// </summary>
        public static MediaGridView Build(MediaGrid mediaGrid, MediaPlan mediaPlan, IMediaPlanEditor mediaPlanEditor,
            DateTime begin, DateTime end)
        {
            MediaGridView mgv = new MediaGridView(mediaGrid, mediaPlan, mediaPlanEditor, begin, end);
            // Subscribed before BuildView so that later filter edits raise Changed. The handler
            // only forwards the notification.
            mgv.filters.FiltersChanged += mgv.filters_FiltersChanged;

            mgv.BuildView(false);

            return mgv;
        }

        /// <summary>
        /// Returns null when BuildView reports that loading was cancelled or failed, so callers
        /// must test the result before use.
        /// </summary>
        public static MediaGridView BuildWithProgress(MediaGrid mediaGrid, MediaPlan mediaPlan, 
            IMediaPlanEditor mediaPlanEditor, DateTime begin, DateTime end, bool allowCancel)
        {
            MediaGridView mgv = new MediaGridView(mediaGrid, mediaPlan, mediaPlanEditor, begin, end);
            mgv.filters.FiltersChanged += mgv.filters_FiltersChanged;

            if (mgv.BuildView(true, allowCancel))
            {
                return mgv;
            }
            return null;
        }

        public bool CurrentIsBonus
        {
            get { return currentIsBonus; }
            set { currentIsBonus = value; }
        }

        public MediaGridView.MediaGridType MediaGridViewType
        {
            get { return GridType; }
            set { GridType = value; }
        }

        public bool IsDragAndDropActive
        {
            get { return isDragAndDropActive; }
            set { isDragAndDropActive = value; }
        }

        public bool DoClosedDay
        {
            get { return doClosedDay; }
            set { doClosedDay = value; }
        }

        public override Schedule Schedule
        {
            get { return this.MediaPlan.Schedule; }
        }

        /// <summary>
        /// Counts the plan's rows in mp_positions for one version with begDate &lt;= date &lt;
        /// endDate, so the end date is excluded. For MultiLocal plans the count is multiplied by
        /// the number of schedule items minus one. Example: 10 positions and 4 schedule items give
        /// 30. With exactly one schedule item the multiplier would be 0, so the count stays 10.
        /// </summary>
        public static int GetPhonogramsCount(MediaPlan selectedMediaPlan, IMediaPlannerComponent component, DateTime begDate, DateTime endDate, int version)
        {
            if (selectedMediaPlan == null)
            {
                // A null plan raises a plain Exception before any query runs.
                throw new Exception("mediaplan null reference exception");
            }

            Dictionary<string, object> args = new Dictionary<string, object>();
            args["@mediaplan_id"] = selectedMediaPlan.Id;
            args["@version"]=version;
            args["@begDate"] = begDate;
            args["@endDate"] = endDate;

            // The values are bound as named parameters, not spliced into the SQL text. The scalar
            // result goes through Convert.ToInt32.
            var count = Convert.ToInt32(component.DataAccessor.SelectScalar(@"select count(*) from mp_positions where mediaplans_id = @mediaplan_id and version = @version and @begDate<=date and date<@endDate", args));

            if (selectedMediaPlan.PlanType == MediaPlanType.MultiLocal)
            {
                var count2 = selectedMediaPlan.ScheduleItems.Count - 1;
                if (count2 != 0)
                {
                    count = count * count2;
                }
            }
            return count;
        }

        #region IMediaPlanSource Members

        /// <summary>
        /// The setter raises Changed directly, whatever the suspendEvents depth, because occupancy
        /// changes how every cell is drawn.
        /// </summary>
        public BlockOccupationType BlockOccupationType
        {
            get
            {
                return blockOccupationType;
            }
            set
            {
                blockOccupationType = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Like BlockOccupationType, this setter raises Changed at once, since GetMediaBlock reads
        /// the value for every cell.
        /// </summary>
        public int HighLightPlacementPosition
        {
            get
            {
                return highLightPlacementPosition;
            }
            set
            {
                highLightPlacementPosition = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }




        #endregion

        public bool AllowAdd
        {
            get { return allowAdd; }
            set
            {
                allowAdd = value;
            }
        }

        public bool AllowRemove
        {
            get { return allowRemove; }
            set
            {
                allowRemove = value;
            }
        }

        public bool AllowMove
        {
            get { return allowMove; }
            set
            {
                allowMove = value;
            }
        }

        /// <summary>
        /// True only when add, remove and move are all disallowed. Setting true clears all three
        /// permissions, and setting false grants all three.
        /// </summary>
        public bool ReadOnly
        {
            get { return (!AllowMove && !AllowAdd && !AllowRemove); }
            set { AllowAdd = AllowRemove = AllowMove = !value; }
        }

        public bool EditOthersMediaplans
        {
            get
            {
                return editOthersMediaplans;
            }
            set
            {
                editOthersMediaplans = value;
            }
        }

        /// <summary>
        /// The version window decides which references count as visible, so every cached total and
        /// conflict list is dropped through OnMetadataChanged. The UpdateVersionEventArgs tells
        /// MetadataChanged listeners the new bounds, and Changed follows.
        /// </summary>
        public void SetVersionRange(int fromVersion, int toVersion)
        {

            this.fromVersion = fromVersion;
            this.toVersion = toVersion;
            this.OnMetadataChanged(new UpdateVersionEventArgs(fromVersion, toVersion));
            OnChanged(EventArgs.Empty);
        }

        public IMediaPlanEditor MediaPlanEditor
        {
            get { return mediaPlanEditor; }
        }

        public MediaPlan MediaPlan
        {
            get
            {
                return mediaPlan;
            }
        }

        public int FromVersion
        {
            get { return fromVersion; }
        }

        public int ToVersion
        {
            get { return toVersion; }
        }

        public BroadcastFilters Broadcasts { get; set; }

        #region Initialize grid

        /// <summary>
        /// Rebuilds rows, cells and caches for beginDate..endDate. Day lists that hold no modified
        /// block are released first, and the per-block costs are dropped. If LoadBlocks returns
        /// false (for example when the user cancels), the method returns false before cells and the
        /// cache arrays are rebuilt.
        /// </summary>
        private bool BuildView(bool showProgress, bool allowCancel = false)
        {
            UnlockUnusedDays();

            costs.Clear();

            rows = new SortedList<RowInfo, MediaPlanRow>();
            // Cache all rows
            if (!mediaGrid.LoadBlocks(beginDate, endDate, -1, showProgress, allowCancel))
            {
                return false;
            }

            // First pass: keeps each day's block list alive in disposeList and collects every
            // distinct (offset, type) pair into rows. The first block seen for a key supplies that
            // row's label and times.
            foreach (var day in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                var day_blocks = mediaGrid[day];
                disposeList.AddLast(day_blocks);

                foreach (GridBlock block in day_blocks)
                {
                    if (!this.mediaGrid.SpotSimpleLoad)
                    {
                        // Spot order inside each block is normalised on load unless the grid is in
                        // SpotSimpleLoad mode.
                        SortTrailers(block);
                    }
                    var rowInfo = new RowInfo(block.DayOffset, block.Type);
                    if (!rows.ContainsKey(rowInfo))
                    {
                        rows[rowInfo] = GridBlockToRow(block);
                    }
                }
            }

            // One column per day and one row per row key. Positions that have no block for that
            // day and row stay null.
            cells = new GridBlock[ColumnsCount, RowsCount];

            // The current column index, advanced once per day in step with EachDay.
            int end_dates = 0;
            foreach (var day in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    // проходим одновременно по блокам дня и по строкам, упорядоченным по времени,
                    // и ставим блок в ячейку, когда время и тип совпадают

                    int j = 0, i = 0;
                    // A merge of two ordered sequences, the day's blocks and the row keys. A block
                    // is placed only when its offset and type both equal the row key, and only if
                    // the day list follows the same time-then-type order. Example: rows
                    // (08:00,A),(08:00,B),(09:00,A) and blocks (08:00,B),(09:00,A). First i moves
                    // to 1 on the type mismatch, then block 0 goes to row 1, then block 1 goes to
                    // row 2.
                    while (j < day_blocks.Count && i < rows.Count)
                    {
                        TimeSpan day_block_time = day_blocks[j].DayOffset;
                        TimeSpan row_time = rows.Keys[i].Time;
                        GridBlockType day_block_type = day_blocks[j].Type;
                        GridBlockType rows_block_type = rows.Keys[i].BlockType;

                        // двигаем таблицу с датами, пока она не дойдёт до значения таблицы со строками
                        if (day_block_time < row_time)
                        {
                            j++;
                            continue;
                        }

                        // если таблица со строками дошла до значения таблицы с датами
                        if (day_block_time > row_time)
                        {
                            i++;
                            continue;
                        }

                        // таблица со строками встала на равное значение таблицы с датами
                        // мы сохраняем это значение и двигаем обе таблицы вперёд
                        if (day_block_type == rows_block_type)
                        {
                            // Both indices advance after a match, so each block fills at most one
                            // cell and each row takes at most one block per day.
                            cells[end_dates, i] = day_blocks[j++];
                            i++;
                        }
                        else
                        {
                            // Same offset but a different type: only the row index moves on, and
                            // the block is tried against the next row key.
                            i++;
                        }
                    }
                    end_dates++;                    
                }
            }

            // The caches are reallocated to the new dimensions, with every entry null so that it
            // is computed on first read.
            columnSummary = new string[ColumnsCount];
            rowCost = new decimal?[RowsCount];
            rowCount = new int?[RowsCount];

            // The first and last blocks are looked up only for a plan that already exists. For a
            // new plan both fields keep their previous values.
            if (!mediaPlan.IsNew())
            {
                // Для оптимизации запросов
                firstBlock = FindFirstBlock(beginDate, endDate);
                // With no first block there can be no last block, so the backward scan is skipped.
                if (firstBlock == null)
                {
                    lastBlock = null;
                }
                else
                {
                    lastBlock = FindLastBlock(beginDate, endDate);
                }
            }

            return true;
        }

        /// <summary>
        /// Walks days forward and each day's blocks in list order. Returns the first block that
        /// holds any phonogram of this media plan, in any version. Returns null when none is found.
        /// </summary>
        GridBlock FindFirstBlock(DateTime fromDate, DateTime toDate)
        {
            foreach (DateTime date in MediaPlannerUtils.EachDay(fromDate, toDate))
            {
                using (GridBlockList day_blocks = mediaGrid[date])
                {
                    foreach (GridBlock block in day_blocks)
                    {
                        // ищем блоки этой медиаплании
                        foreach (Phonogram ph in block.Phonograms.Items)
                            if (ph.MediaPlan == mediaPlan)
                                return block;
                    }
                }
            }

            return null; // блоков нету
        }

        GridBlock FindLastBlock(DateTime fromDate, DateTime toDate)
        {
            // Enumerates days through EachDay with the bounds passed in swapped order. Within each
            // day the blocks are scanned from the highest index down, and the first block holding
            // one of this plan's phonograms is returned.
            foreach (DateTime date in MediaPlannerUtils.EachDay(toDate, fromDate))
            {
                using (GridBlockList day_blocks = mediaGrid[date])
                {
                    // делаем проход с конца
                    for (int i = day_blocks.Count - 1; i >= 0; --i)
                    {
                        GridBlock block = day_blocks[i];

                        // ищем блоки этой медиаплании
                        foreach (Phonogram ph in block.Phonograms.Items)
                            if (ph.MediaPlan == mediaPlan)
                                return block;
                    }
                }
            }

            return null; // блоков нету
        }

        #endregion

        #region Iteration

        /// <summary>
        /// The order matters. BuildView reloads the blocks, RestoreSpotStates then puts the
        /// recycled spot parameters back onto the freshly loaded references, and only then are
        /// caches cleared and Changed raised. BuildView's return value is ignored here.
        /// </summary>
        public void SetPeriod(DateTime begin, DateTime end, bool showProgress)
        {
            this.beginDate = begin.Date;
            this.endDate = end.Date;
            BuildView(showProgress);
            RestoreSpotStates();

            OnMetadataChanged(EventArgs.Empty);
            OnChanged(EventArgs.Empty);
        }
        
        /// <summary>
        /// Filters change only visibility, not block contents, so a plain Changed is enough.
        /// </summary>
        private void filters_FiltersChanged(object sender, EventArgs e)
        {
            OnChanged(EventArgs.Empty);
        }

        public int ColumnsCount
        {
            // Inclusive day count. Example: beginDate Jan 1 and endDate Jan 7 give 7 columns.
            get { return (int)(endDate - beginDate).Days + 1; }
        }

        public int RowsCount
        {
            get { return rows.Count; }
        }

        public MediaGridFilterSet Filters
        {
            get
            {
                return filters;
            }
        }

        public DateTime? FirstBlockDateTime
        {
            get
            {
                if (this.firstBlock == null) return null;

                return firstBlock.DateTime;
            }
        }

        public DateTime? LastBlockDateTime
        {
            get
            {
                if (this.lastBlock == null) return null;

                return lastBlock.DateTime;
            }
        }

        /// <summary>
        /// Checks only that the column x and row y lie inside cells. A true result does not mean
        /// the cell holds a block.
        /// </summary>
        public bool HasBlock(int x, int y)
        {
            if (x < 0 || x > cells.GetUpperBound(0))
                return false;
            if (y < 0 || y > cells.GetUpperBound(1))
                return false;
            return true;
        }

        /// <summary>
        /// Takes its phonograms from GetPhonogramReleases, so the same version, schedule and plan
        /// filtering applies.
        /// </summary>
        public IList<Phonogram> GetPhonograms(GridBlock block, bool allPhonograms)
        {
            List<Phonogram> result = new List<Phonogram>();
            foreach (PhonogramRelease release in GetPhonogramReleases(block, allPhonograms, null))
            {
                result.Add(release.Phonogram);
            }

            return result;
        }

        /// <summary>
        /// Returns indices into block.Phonograms rather than references, so callers can read or
        /// remove by position. Other plans' spots are included only when allPhonograms is true and
        /// their version equals GetMaxVersionFormMediaplan for their plan. This plan's spots follow
        /// the version window.
        /// </summary>
        public IList<int> GetPhonogramIndices(GridBlock block, bool allPhonograms)
        {                        
            if (block == null)
            {
                return new int[0];
            }

            //0024612: После обновления расписания тариф в округе не изменился
            //коллекция используется для определения версии, на которую нужно смотреть
            Dictionary<short, int> dict = null;
            // With a version range, the first pass records for each plan number the highest
            // version inside the window. Example: plan number 3 at versions 1 and 2 with window
            // 1..2 gives dict[3] = 2, so only the version 2 reference is returned.
            if (this.fromVersion != this.toVersion)
            {
                dict = new Dictionary<short, int>();
                // в таком случае показываем все версии
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                {
                    // References are compared through the phonogram that GetLocalSpot returns for
                    // this plan's schedule, both here and in the main loop.
                    Phonogram phonogram = item.Value.GetLocalSpot(mediaPlan.Schedule);
                    if (phonogram.MediaPlan == this.mediaPlan && item.Version >= this.fromVersion && item.Version <= this.toVersion)
                    {                        
                        int planNumber;
                        if (!dict.TryGetValue(phonogram.PlanNumber, out planNumber) || item.Version > planNumber)
                        {
                            //В случае если на блоке было много фонограмм с одинаковым номером, то показываются только последние
                            dict[phonogram.PlanNumber] = item.Version;
                        }
                    }
                }
            }
            List<int> phonogramIndices = new List<int>();
            for (int i = 0; i < block.Phonograms.Count; ++i)
            {
                ReferenceSet<Phonogram>.ReferenceItem item = block.Phonograms[i];

                Phonogram phonogram = item.Value.GetLocalSpot(mediaPlan.Schedule);

                // Spots of other plans are matched against their own plan's shown version: 1 for
                // Confirmed status and above, otherwise 0. The fromVersion..toVersion window does
                // not apply to them.
                if (phonogram.MediaPlan != mediaPlan & allPhonograms && item.Version == this.GetMaxVersionFormMediaplan(phonogram.MediaPlan))
                {
                    phonogramIndices.Add(i);
                    continue;
                }

                if (phonogram.MediaPlan == mediaPlan)
                {
                    int planNumber;
                    // In single-version mode dict is null, and the left branch decides. In range
                    // mode the index is kept only if this reference is the newest version recorded
                    // for its plan number.
                    if (this.fromVersion == this.toVersion && this.fromVersion == item.Version ||
                        this.fromVersion != this.toVersion && 
                        dict.TryGetValue(phonogram.PlanNumber, out planNumber) && planNumber == item.Version)
                    {
                        phonogramIndices.Add(i);
                    }
                }
            }

            return phonogramIndices;
        }

        /// <summary>
        /// Turns the visible references into PhonogramRelease objects. A reference is skipped when
        /// its plan's schedule is neither federal nor this plan's schedule, unless that schedule id
        /// equals dontExcludeScheduleId. It is also skipped when checkFunc returns true. Release
        /// parameters come from the schedule-specific private set when one exists for the chosen
        /// schedule, otherwise from PublicParams.
        /// </summary>
        public IList<PhonogramRelease> GetPhonogramReleases(
            GridBlock block, 
            bool allPhonograms, 
            Func<BlockOccupationType, Phonogram, bool> checkFunc = null,
            int? dontExcludeScheduleId = null)
        {
            var settings = this.MediaGrid.Component.Settings;
            
            List<PhonogramRelease> result = new List<PhonogramRelease>();
            
            foreach (int i in GetPhonogramIndices(block, allPhonograms))
            {
                ReferenceSet<Phonogram>.ReferenceItem item = block.Phonograms[i];

                Phonogram phonogram = item.Value.GetLocalSpot(mediaPlan.Schedule);

                var sch_id = phonogram.MediaPlan.Schedule.Id;

                // The exception lets GetConflictSpots, GetMediaBlock and GetPhonogramDuration
                // include the spots of the schedule that GetTrafficLongestScheduleId picked.
                if (sch_id != dontExcludeScheduleId)
                {
                    // если это федеральный релиз, то данный спот идёт в это расписание.
                    // если нет, то нам нужен специфичный спот, который идёт только в одно расписание
                    // в обоих случаях совпадать не должны только расписания медиапланов
                    if (!phonogram.MediaPlan.Schedule.IsFederalSchedule && phonogram.MediaPlan.Schedule != this.MediaPlan.Schedule)
                        continue;
                }

                if (checkFunc != null && checkFunc.Invoke(this.blockOccupationType, phonogram))
                    continue;

                // The plan's own schedule is used when there is one; otherwise the phonogram's
                // current schedule decides which private parameters apply.
                var scheduleId = (this.mediaPlan.Schedule != null) ? mediaPlan.Schedule.Id : phonogram.CurrentSchedule.Id;
                PositionAttribute pp = item.ContainsPrivateParam(scheduleId) ? item[scheduleId] : item.PublicParams;
                var presult = new PhonogramRelease(phonogram, (bool)pp.Bonus, settings.AlphaIdentifierCheck);  
                var released = pp.Released;
                // A null Released means not marked either way, as distinct from false.
                presult.Released = released;
                presult.ReleasedDate = pp.ReleaseDate;
                presult.PlacementMethod = pp.Placement;
                presult.Version = item.Version;
                presult.ReferenceItemNumber = item.Number;
                // A 1-based position among the releases returned so far, so filtered-out
                // references leave no gaps in the numbering.
                presult.OrdinalNumber = result.Count + 1;
                presult.Vocal = phonogram.Voice;
                presult.Activity = phonogram.Activity;
                presult.SortPosition = pp.SortPosition;

                // When the resolved phonogram's PlanIdentifier is "-1", the plan number and
                // identifier come from the reference's own phonogram. The resolved phonogram's
                // PlanNumber is overwritten as well, which changes that shared object.
                if (phonogram.PlanIdentifier.Equals("-1"))
                {
                    presult.PlanNumber = item.Value.PlanNumber;
                    presult.PlanIdentifier = item.Value.PlanIdentifier;
                    presult.Phonogram.PlanNumber = item.Value.PlanNumber;
                }
                    
                result.Add(presult);
            }

            return result;
        }

        /// <summary>
        /// Builds one release from one reference using the same mapping as GetPhonogramReleases,
        /// with some differences. There is no plan, version or schedule filtering. This plan's
        /// schedule is always used for the private parameters. OrdinalNumber and SortPosition are
        /// not set, and the resolved phonogram is not modified.
        /// </summary>
        public PhonogramRelease ConvertPhRefToPhRelease(ReferenceSet<Phonogram>.ReferenceItem reference)        
        {
            var settings = this.MediaGrid.Component.Settings;

            Phonogram phonogram = reference.Value.GetLocalSpot(mediaPlan.Schedule);
            PositionAttribute pp = reference.ContainsPrivateParam(mediaPlan.Schedule.Id) ? reference[mediaPlan.Schedule.Id] : reference.PublicParams;            
            PhonogramRelease phonogram_release = new PhonogramRelease(phonogram, (bool)pp.Bonus, settings.AlphaIdentifierCheck);
            var released = pp.Released;
            phonogram_release.Released = released;
            phonogram_release.ReleasedDate = pp.ReleaseDate;
            phonogram_release.PlacementMethod = pp.Placement;
            phonogram_release.Version = reference.Version;
            phonogram_release.ReferenceItemNumber = reference.Number;
            phonogram_release.Vocal = phonogram.Voice;
            phonogram_release.Activity = phonogram.Activity;
            
            if (phonogram.PlanIdentifier.Equals("-1"))
            {
                phonogram_release.PlanNumber = reference.Value.PlanNumber;
                phonogram_release.PlanIdentifier = reference.Value.PlanIdentifier;
            }

            return phonogram_release;
        }

        /// <summary>
        /// The version of another plan's references that the grid shows: 1 once that plan's status
        /// is Confirmed or later, otherwise 0.
        /// </summary>
        private int GetMaxVersionFormMediaplan(MediaPlan mediaPlan)
        {
            return mediaPlan.Status >= MediaPlanStatus.Confirmed ? 1 : 0;
        }

        #endregion

        #region Modifications

        public void BeginBatchModifications()
        {
            // Nestable. Example: two Begin calls followed by two End calls raise Changed once, at
            // the second End.
            suspendEvents++;
        }

        public void EndBatchModifications()
        {
            // An End without a matching Begin is ignored, so the counter never goes negative.
            if (suspendEvents < 1)
                return;
            suspendEvents--;
            if (suspendEvents == 0 && Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Перерасчитывает итоги по столбцу, в котором находится блок и строке, в которой находится блок
        /// </summary>
        /// <param name="e"></param>
        private void OnBlockChanged(MediaBlockEventArgs e)
        {
            // помечаем блок модифицированным, чтобы можно было сохранять его в БД
            var block = GetBlock(e.Column, e.Row);
            // Only an existing block is queued for saving. The row and column caches are still
            // cleared, so totals are recomputed on next read.
            if (block != null)
                modifiedBlocks.Add(block);

            // Сбрасываем кэш
            columnSummary[e.Column] = null;
            rowCost[e.Row] = null;
            rowCount[e.Row] = null;
            conflicts.Remove(block);
            costs.Remove(block);

            // During a batch, neither BlockChanged nor BlockContentChanged is raised.
            // EndBatchModifications raises only Changed, so listeners refresh as a whole.
            if (BlockChanged != null && suspendEvents == 0)
                BlockChanged(this, e);

            if (BlockContentChanged != null && suspendEvents == 0)
                BlockContentChanged(this, e);
        }

        /// <summary>
        /// Сбрасывает кэшированные итоговые значения
        /// </summary>
        /// <param name="e"></param>
        private void OnMetadataChanged(EventArgs e)
        {
            // Clears every cached total and every per-block cache. This relies on BuildView having
            // allocated the arrays.
            for (int i = 0; i < rowCost.Length; ++i)
            {
                rowCost[i] = null;
                rowCount[i] = null;
            }

            for (int i = 0; i < columnSummary.Length; ++i)
                columnSummary[i] = null;

            costs.Clear();
            conflicts.Clear();

            if (MetadataChanged != null)
                MetadataChanged(this, e);
        }

        private void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        private void OnCostChanged(EventArgs e)
        {
            if (CostChanged != null)
                CostChanged(this, e);
        }

        /// <summary>
        /// Bounds are checked with (column, row), in the order HasBlock expects. The conflict list
        /// is computed once per block and cached until that block changes or metadata changes.
        /// Out-of-range or empty cells get a new empty list that is not cached.
        /// </summary>
        public List<ConflictBlock> GetConflicts(int row, int column)
        {
            var conflictsResult = new List<ConflictBlock>();
            if (!HasBlock(column, row))
                return conflictsResult;
            var block = GetBlock(column, row);
            if (block == null)
                return conflictsResult;

            if (!conflicts.TryGetValue(block, out conflictsResult))
            {
                conflictsResult = GetConflictSpots(block, row, column);

                conflicts[block] = conflictsResult;
            }

            return conflictsResult;
        }

        bool SpotContains(GridBlock block, TrailerPlacementMethod placement)
        {
            if(block == null) return false;

            // True when the block holds any reference at CurrentVersion, whatever its media plan.
            // The placement argument does not affect the result.
            return block.Phonograms.FindReference(ph => ph.Version == this.CurrentVersion) != null;
        }

        List<Phonogram> GetCurrentMpSpots(IList<PhonogramRelease> allPhonogramsReleases)
        {
            // Resolves each release to its local spot for this plan's schedule. In MediaplanGrid
            // mode the full list is returned if it contains at least one spot of this plan, and an
            // empty list otherwise.
            var result = new List<Phonogram>(Algorithms.Convert(allPhonogramsReleases, r => r.Phonogram.GetLocalSpot(this.mediaPlan.Schedule)));
            if (this.MediaGridViewType == MediaGridType.MediaplanGrid)
            {
                var existCurrentMediaPlan = result.Exists(ph => this.mediaPlan.Id == ph.MediaPlan.Id);
                if (!existCurrentMediaPlan)
                {
                    result.RemoveAll(ph => this.mediaPlan.Id != ph.MediaPlan.Id);
                }
            }
            return result;
        }

        public List<ConflictBlock> GetConflictSpots(GridBlock block, int row, int column)
        {
            var conflictsResult = new List<ConflictBlock>();

            // A failed block yields only the ProcessFailure conflict with code -11, and no spot
            // checks run.
            if (IsBlockFail(block))
            {
                conflictsResult.Add(new ConflictBlock(-11, Conflicts.ProcessFailure));
                return conflictsResult;
            }

            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;

            // For federal plans, picks the schedule with the most traffic in this block, so its
            // local spots count toward occupancy. For other plans the value is null.
            var trafficLongestScheduleId = GetTrafficLongestScheduleId(block);

            var allPhonogramsReleases = GetActiveSpots(GetPhonogramReleases(block, true, null, trafficLongestScheduleId), trafficLongestScheduleId);
            var allPhonograms = GetCurrentMpSpots(allPhonogramsReleases);

            int minimalRepeatInterval = (int)mediaGrid.Component.CallbackTable.GetDefaultFrequency();

            // Превышение длительности фонограмм над длительностью блока
            int durationOverride = GetPhonogramsDuration(
                this.MediaPlan.Schedule.IsFederalSchedule ? GetPhonogramsFromRelease(allPhonogramsReleases) : allPhonograms, false) - block.Duration;

            // Static reserved time, and RunTime when enabled, add to the overrun. Example: 35000
            // ms of spots in a 30000 ms block with 2000 static gives 7000, which is passed negated
            // as -7000.
            durationOverride += MediaPlanUtils.GetStaticBlockValue(this.MediaPlan.Network.Id, new List<StaticBlock>(settings.StaticSpotsInBlock.ToArray()));
            
            if (settings.UseStaticSpotsInBlockCheck)
            {
                durationOverride += block.RunTime;
            }

            // Counts spots per placement method. Example: two Static and one ClockBound give
            // {Static: 2, ClockBound: 1}.
            var repeatIntervalsOverride = allPhonogramsReleases
                .Select(x => x.PlacementMethod)
                .GroupBy(x => x, x => x)
                .ToDictionary(x => x.Key, y => y.Count());

            // With maxDuration 0 and type 0, this checks only inside the block: it is true when
            // two different spots share a non-empty Cast. Since notRecursion is true whenever
            // maxDuration is 0 or less, no neighbouring block is examined.
            bool activeMpSpotsInBlock = TimeRepeatableConflictsCrossBlocks(allPhonograms, block, row, column, 0, 0, 1);

            conflictsResult.AddRange(
                SpotConflicts.GetConflicts(
                    block,
                    GetPhonogramsFromRelease(allPhonogramsReleases),
                    settings,
                    minimalRepeatInterval,
                    -durationOverride,
                    // количество допустимых повторений
                    repeatIntervalsOverride,
                    allPhonograms,
                    activeMpSpotsInBlock,
                    this.DoClosedDay,                    
                    CheckedAttributesIds,
                    CheckedDisallowDuplicateAttributesIds,
                    allPhonograms,
                    true));

            return conflictsResult;
        }

        /// <summary>
        /// Returns null at once for non-federal plans. Otherwise it considers the version 1
        /// references visible through GetPhonogramIndices whose plan shares one of this plan's
        /// schedule items. It then sums their Duration per non-federal schedule and returns the
        /// schedule with the largest total. Example: schedule 5 summing 60 against schedule 7
        /// summing 45 returns 5. The result is null when nothing qualifies.
        /// </summary>
        private int? GetTrafficLongestScheduleId(GridBlock block, bool check_only_current_mediaplan = false)
        {
            //чтобы не тратить время понапрасну, сразу выходим
            if (!this.MediaPlan.Schedule.IsFederalSchedule) return null;

            const int version = 1;
            // словарь, в котором хранятся колекции фонограмм отдельного расписания(ключ=идентификатор расписания)
            Dictionary<int, List<ReferenceSet<Phonogram>.ReferenceItem>> spotsBySchedule = new Dictionary<int, List<ReferenceSet<Phonogram>.ReferenceItem>>();

            var phonogramIndices = GetPhonogramIndices(block, true);
            var items = phonogramIndices.Select(index => block.Phonograms[index]).
                Where(x => x.Version == version && this.MediaPlan.ScheduleItems.Any(y => x.Value.MediaPlan.ScheduleExists(y.Id))).ToList();

            foreach (var item in items)
            {
                if (check_only_current_mediaplan && item.Value.MediaPlan.Id != this.MediaPlan.Id)
                    continue;

                // A federal plan's spot counts toward every non-federal schedule of that plan. A
                // local plan's spot counts toward its one schedule.
                if (item.Value.MediaPlan.Schedule.IsFederalSchedule)
                {
                    foreach (var schedule in item.Value.MediaPlan.ScheduleItems)
                    {
                        if (!schedule.IsFederalSchedule)
                        {
                            if (!spotsBySchedule.ContainsKey(schedule.Id))
                            {
                                spotsBySchedule[schedule.Id] = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                            }
                            spotsBySchedule[schedule.Id].Add(item);
                        }
                    }
                }
                else
                {
                    var key = item.Value.MediaPlan.Schedule.Id;
                    if (!spotsBySchedule.ContainsKey(key))
                    {
                        spotsBySchedule[key] = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                    }
                    spotsBySchedule[key].Add(item);
                }
            }
            var result = spotsBySchedule.Select(g => new { ScheduleId = g.Key, TotalDuration = g.Value.Sum(y => y.Value.Duration) })
                .OrderByDescending(x => x.TotalDuration).FirstOrDefault();
            return result != null ? (int?)result.ScheduleId : null;
        }
        
        /// <summary>
        /// Метод создан для проверки конфликтов смещённых блоков на проверку времени повторения
        /// </summary>
        /// <param name="checkedSpots">Фоны, для которых выполняется проверка</param>
        /// <param name="checkedBlock">Блок, в котором проверяются фоны</param>
        /// <param name="row">Строка блока</param>
        /// <param name="column">Столбец блока</param>
        /// <param name="maxDuration">Максимальная длительность перекрытия</param>
        /// <param name="type">0 - проверка по актёру, иначе по DDB ID</param>
        /// <param name="cursor">Указатель смещения: 1 - вперед, 0 - назад</param>
        /// <returns>true - если 2 спота с одинаковым DDB_ID или актёром имеют перекрытие повторения</returns>
        private bool TimeRepeatableConflictsCrossBlocks(List<Phonogram> checkedSpots, GridBlock checkedBlock, int row, int column, int maxDuration, int type, int cursor)
        {
            // notRecursion is true when the overlap limit fits inside this block, so neighbouring
            // blocks are examined only when maxDuration exceeds checkedBlock.Duration.
            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;
            bool notRecursion = maxDuration <= checkedBlock.Duration;
            
            int period = 0;
            foreach (var ph in checkedSpots)
            {
                // For each spot, looks for another spot sharing Cast (type 0) or DDB_ID (other
                // types). With maxDuration <= 0 any such pair matches, and both casts must be
                // non-empty. Otherwise period grows by ph.Duration for each other spot passed, and
                // it is not reset between outer spots. Example with limit 60 and spots A 20, B 30,
                // C 25, where A and C share a cast: period is 20 after B and 40 at C, so a match
                // is found.
                if (checkedSpots.Exists(phItem =>
                {
                    if (maxDuration <= 0 && ph != phItem)
                    {
                        if (type == 0)
                            return !String.IsNullOrEmpty(ph.Cast) && !String.IsNullOrEmpty(phItem.Cast) && ph.Cast == phItem.Cast;
                        else
                            return ph.DDB_ID == phItem.DDB_ID;
                    }
                    else
                    {
                        if (ph != phItem)
                            period += ph.Duration;
                        if (type == 0)
                            return ph != phItem && period <= maxDuration && ph.Cast == phItem.Cast;
                        else if (ph != phItem && period <= maxDuration)
                            return ph.DDB_ID == phItem.DDB_ID;
                        else
                            return false;
                    }
                }))
                    return true;
            }

            // Neighbour checks run only when VoiceRepeatCheck is enabled. They start from this
            // block's Duration as the length already covered.
            if (settings.VoiceRepeatCheck.Value > 0 && !notRecursion)//Рекурсия включается только при(checkedBlock.Duration < maxDuration)
            {
                return CheckNextBlockForConflicts(checkedSpots, row, column, checkedBlock.Duration, maxDuration, type, cursor);
            }
            
            return false;
        }

        /// <summary>
        /// Проверяет повторение по актёрам или DDB ID в заданном блоке
        /// </summary>
        /// <param name="checkedSpots">Список проверяемых спотов</param>        
        /// <param name="checkedBlock">Блок, в котором выполняется проверка</param>
        /// <param name="curDurationPos">Уже пройденное время</param>        
        /// <param name="maxDuration">Максимальная длительность перекрытия</param>
        /// <param name="type">0 - проверка по актёру, иначе по DDB ID</param>        
        /// <returns></returns>
        private bool ContainsVoiceRepeatConflict(List<Phonogram> checkedSpots, GridBlock checkedBlock,
            int curDurationPos, int maxDuration, int type)
        {
            // Each neighbouring block is loaded with all plans' spots and narrowed as in
            // GetCurrentMpSpots. Unlike the in-block check, the same phonogram appearing in the
            // neighbour counts as a repeat.
            var phonogramReleases = GetPhonogramReleases(checkedBlock, true, null);

            var allPhonograms = GetCurrentMpSpots(phonogramReleases);

            // spotPeriod starts at the length already covered and grows by the checked spot's
            // Duration each time a different spot is passed. A match counts only while spotPeriod
            // is still within maxDuration.
            int spotPeriod = curDurationPos;

            foreach (var ph in checkedSpots)
            {
                if (allPhonograms.Exists(phItem =>
                    {
                        if (ph != phItem)
                            spotPeriod += ph.Duration;
                        if (type == 0)
                        {
                            return spotPeriod <= maxDuration && ph.Cast == phItem.Cast;
                        }
                        else
                        {
                            return spotPeriod <= maxDuration && ph.DDB_ID == phItem.DDB_ID;
                        }
                    }))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Проверяет соседние блоки в том же столбце, пока суммарная длительность не достигнет maxDuration
        /// </summary>        
        private bool CheckNextBlockForConflicts(List<Phonogram> checkedSpots, int row, int column, int curDurationPos, 
            int maxDuration, int type, int cursor)
        {
            // Walks up or down the same column (day) from the given row. It stops at the grid
            // edge, at an empty cell, or once the covered length reaches maxDuration. Example:
            // start 30000, limit 90000, neighbours of 30000 each: the block at row+1 is checked at
            // 30000 and the block at row+2 at 60000, then 90000 stops the walk.
            var tCol = column;
            var tRow = row;
            var period = curDurationPos;

            // When moving backward, the upper bound never stops the loop; HasBlock ends it once
            // tRow reaches -1.
            while (tRow < this.RowsCount)
            {
                if (0 < cursor)
                {
                    ++tRow;
                }
                else
                {
                    --tRow;
                }

                if (!HasBlock(tCol, tRow))
                    break;

                var nextBlock = GetBlock(tCol, tRow);
                if (nextBlock == null)
                    break;

                if (ContainsVoiceRepeatConflict(checkedSpots, nextBlock, period, maxDuration, type))
                    return true;

                period = period + nextBlock.Duration;

                if (period >= maxDuration)
                    break;
            }
            return false;
        }

        public override int GetPhonogramsDuration(IEnumerable<Phonogram> phonograms, bool checkForTariffication = false)
        {
            var totalDuration = 0;
            foreach(var phonogram in phonograms)
            {
                // checkForTariffication switches to PlannedDuration. A zero duration falls back to
                // the template's default length, which is added without the ×1000 scaling.
                // Example: durations 20 and 0 give 20000 plus the default for the second spot's
                // template.
                var duration = checkForTariffication ? phonogram.PlannedDuration : phonogram.Duration;
                totalDuration += (duration == 0) ? 
                                        MediaPlannerControlHelper.GetDefaultSpotDuration(
                                            this.MediaGrid.Component, phonogram.Type.Template) 
                    : (duration * 1000);
            }
            return totalDuration;
        }

        private int GetReservedPhonogramsDuration(IEnumerable<Phonogram> phonograms)
        {            
            // Same scaling and default rule as GetPhonogramsDuration, but only spots whose plan
            // has Reserved status are summed. The result feeds the occupation figure in
            // GetMediaBlock.
            return phonograms.Where(x => x.MediaPlan.Status == MediaPlanStatus.Reserved)
                .Sum(p => (p.Duration == 0) ? MediaPlannerControlHelper.GetDefaultSpotDuration(this.MediaGrid.Component, p.Type.Template) : (p.Duration * 1000));             
        }


        private void RefreshBlock(int row, int column)
        {
            // Raises BlockChanged without clearing caches and without checking the batch depth.
            if (BlockChanged != null)
                BlockChanged(this, new MediaBlockEventArgs(row, column));
        }

        public void RefreshMetadata()
        {
            // Drops every cache with the current version bounds and then redraws. RefreshAll only
            // redraws from the existing caches.
            this.OnMetadataChanged(new UpdateVersionEventArgs(fromVersion, toVersion));
            OnChanged(EventArgs.Empty);
        }

        public void RefreshAll()
        {
            OnChanged(EventArgs.Empty);
        }

        #region Events

        public event EventHandler ChangesSaved;
        public event EventHandler Changed;
        public event EventHandler MetadataChanged;
        public event EventHandler CostChanged;
        public event MediaBlockEventHandler TrailerAdded;
        public event MediaBlockEventHandler BlockChanged;
        public event MediaBlockEventHandler BlockContentChanged;
        public event BeforeSpotChanged OnBeforeSpotChanged;

        #endregion

        #endregion

        #region Row summary

        List<PhonogramRelease> GetActiveSpots(IList<PhonogramRelease> spotReleases, int? dontExcludeScheduleId = null)
        {
            // Decides, in order, which other plans' releases count. This plan's are always kept.
            // Plans with Version 0 are dropped, and so are plans whose Version differs when this
            // plan is at version 1. Plans without a schedule are dropped. A plan that includes
            // this plan's schedule is kept, one unrelated to this plan is dropped, and the rest
            // are kept only if their schedule is dontExcludeScheduleId. The result is then sorted
            // by SortPosition.
            List<PhonogramRelease> spots = new List<PhonogramRelease>(spotReleases);
            var result = spots.FindAll(
                phRel =>
                {
                    if (phRel.MediaPlan == MediaPlan) return true;
                    if (phRel.MediaPlan.Version == 0) return false;
                    if (phRel.MediaPlan.Version != MediaPlan.Version & MediaPlan.Version == 1) return false;
                    if (phRel.MediaPlan.Schedule == null || this.MediaPlan.Schedule == null) return false;
                    if (phRel.MediaPlan.ScheduleExists(this.MediaPlan.Schedule.Id)) return true;
                    if (!phRel.MediaPlan.ScheduleExists(this.MediaPlan)) return false;
                    if (dontExcludeScheduleId != null) return phRel.MediaPlan.Schedule.Id == dontExcludeScheduleId;
                    return false;
                }
            );

            result.Sort((x, y) => x.SortPosition.CompareTo(y.SortPosition));
            return result;
        }

        public MediaBlockInfo GetMediaBlock(int row, int column)
        {
            // Builds everything a cell needs for drawing. All three lookups accept a missing
            // block: GetPhonogramIndices returns nothing for null.
            var block = GetBlock(column, row);
            var trafficLongestScheduleId = GetTrafficLongestScheduleId(block);
            var spotReleases = GetActiveSpots(GetPhonogramReleases(block, true, null, trafficLongestScheduleId), trafficLongestScheduleId);

            // When a longest-traffic schedule was chosen, only spots whose plan runs in that
            // schedule count toward filling.
            if (trafficLongestScheduleId != null)
            {
                spotReleases.RemoveAll(x => !x.Phonogram.MediaPlan.ScheduleExists(trafficLongestScheduleId.Value));
            }
            
            if (this.blockOccupationType == BlockOccupationType.Medicaplan)
                spotReleases.RemoveAll(x => x.MediaPlan.Id != mediaPlan.Id);

            var spots = GetPhonogramsFromRelease(spotReleases);
            int filling = GetPhonogramsDuration(spots, false);

            MediaBlockFillType fillType = MediaBlockFillType.Doesnotmatch; // недопись по времени
            if (block != null && !IsBlockFail(block))
            {
                // Example: a 30000 ms block holding 20 s and 15 s spots has filling 35000 and free
                // time -5000, so the type is Overflow. An exact fit (free time 0) is also
                // Overflow.
                if (spots.Count > 0)
                    fillType = block.Duration - filling <= 0 ? MediaBlockFillType.Overflow : MediaBlockFillType.Fill; // перехлёст времени - перепись по времени
                else
                    fillType = MediaBlockFillType.Clean;

                // An empty weekend block gets the weekend mark alone. An occupied weekend block
                // keeps its fill type with the weekend flag OR-ed in.
                if(fillType == MediaBlockFillType.Clean)
                {
                    if (block.DateTime.DayOfWeek == DayOfWeek.Saturday || block.DateTime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        fillType = MediaBlockFillType.MarkStartSat_Sun;
                    }
                }

                if (fillType != MediaBlockFillType.Clean)
                {
                    if (block.DateTime.DayOfWeek == DayOfWeek.Saturday || block.DateTime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        fillType |= MediaBlockFillType.MarkStartSat_Sun;
                    }
                }

                // A closed day replaces every other fill state, including the weekend mark.
                if (this.IsDayClosed(block))
                {
                    fillType = MediaBlockFillType.CloseDay;
                }
            }
            else if (IsBlockFail(block))
            {
                fillType = MediaBlockFillType.BlockInaccessible;
            }

            int staticInBlock = MediaPlanUtils.GetStaticBlockValue(mediaPlan.Network.Id, 
                    new List<StaticBlock>(MediaGrid.Component.Settings.StaticSpotsInBlock.ToArray()));
            // Свободное время в блоке
            int duration = block == null ? 0 : block.Duration - filling;
            int runtime = 
                (block != null && MediaGrid.Component.Settings.UseStaticSpotsInBlockCheck) ? block.RunTime : 0;
            runtime += staticInBlock;

            // цвет фона блока               
            IList<TrailerInfo> trailers = !this.blockOccupation ? (IList<TrailerInfo>)new TrailerInfo[0] : new List<TrailerInfo>(GetCellTrailers(spotReleases));
           
            // спроты конфликтуют
            bool error = GetConflicts(row, column).Count > 0;
            // спроты медиаплана
            bool own = spots.Exists(ph => ph.MediaPlan == mediaPlan);
            // спроты содержат нужный позиционный спрот
            int ihighLightPlacementPosition = -1;
            if (spots.Count > 0)
            {
                // Example: highLightPlacementPosition 2 looks for a release with placement value
                // 3. If none exists, the index is 0 when any release is Static or higher,
                // otherwise -1. An empty cell always gets -1.
                if (ContainsPlacement(spotReleases, (TrailerPlacementMethod)(this.highLightPlacementPosition + 1)))
                    ihighLightPlacementPosition = this.highLightPlacementPosition;
                else
                    ihighLightPlacementPosition = GetMaxPlacement(spotReleases) >= TrailerPlacementMethod.Static ? 0 : -1;
            }

            float aspectValue = this.MediaGrid.Component.Settings.HorizontalGridScaleValue;
            // Millisecond totals are rounded to whole seconds for display. Example: 35400 becomes
            // 35.
            var dur = (int)Math.Round(filling / 1000.0);
            var occTime = 0;
            if(this.MediaGrid.Component.Settings.OccupationTimeExtendedInfo)
                occTime = (int)Math.Round(GetReservedPhonogramsDuration(spots) / 1000.0);
            var durOver = (int)Math.Round(runtime / 1000.0);
            var durAd = (int)Math.Round(duration / 1000.0);
            var fillingProgressEnabled = this.MediaGrid.Component.Settings.FillingProgressEnabled;
            var fillingProgressScale = (float)this.MediaGrid.Component.Settings.FillingProgressScale;

            var bckMatched = false;
            // Computed only for blocks without a BroadcastId while broadcast filters are set; in
            // every other case the flag stays false.
            if (block != null
                && (block.BroadcastId == null && Broadcasts.BroadcastItems.Any()))
            {
                bckMatched = Broadcasts.BroadcastItems.All(x => x.Id != block.BroadcastId);
            }

            return new MediaBlockInfo(fillType, error, ihighLightPlacementPosition, dur, occTime, durAd, durOver, 
                this.blockOccupationType, trailers, this.MediaPlan.Id, own, aspectValue, fillingProgressEnabled, fillingProgressScale, bckMatched);
        }

        public override bool IsDayClosed(GridBlock block)
        {
            // Version 0 never treats a day as closed, so a draft remains editable. Other versions
            // defer to the base rule.
            if (this.CurrentVersion == 0)
            {
                return false;
            }
            return base.IsDayClosed(block);
        }

        /// <summary>
        /// Метод нахождения максимально приоритетного спрота по методу размещения 
        /// </summary>
        /// <param name="releases"></param>
        /// <returns></returns>
        TrailerPlacementMethod GetMaxPlacement(IList<PhonogramRelease> releases)
        {
            // Starts from ClockBound, so an empty list returns ClockBound, and any result is at
            // least its numeric value.
            var result =  TrailerPlacementMethod.ClockBound;
            foreach (var release in releases)
            {
                result = (TrailerPlacementMethod)Math.Max((int)result, (int)release.PlacementMethod);
            }
            return result;
        }

        bool ContainsPlacement(IList<PhonogramRelease> releases, TrailerPlacementMethod item)
        {
            foreach (var release in releases)
            {
                if (release.PlacementMethod == item) return true;
            }

            return false;
        }

        /// <summary>
        /// Lazy. It yields markers only for this plan's releases, indexed by PlanNumber - 1. In air
        /// mode a marker carries the release state and no version or bonus. Otherwise it carries
        /// version and bonus, with the release state left null.
        /// </summary>
        IEnumerable<TrailerInfo> GetCellTrailers(IList<PhonogramRelease> releases)
        {
            var settings = this.MediaGrid.Component.Settings;
            
            foreach (var release in releases)
            {
                var phonogram = release.Phonogram;
                if (phonogram.MediaPlan != this.MediaPlan) continue;
                if (showAir)
                {
                    yield return new TrailerInfo(release.PlanNumber - 1, null, release.Released, false,
                        (int)release.PlacementMethod, release.ReferenceItemNumber, settings.AlphaIdentifierCheck);
                }
                else
                {
                    yield return new TrailerInfo(release.PlanNumber - 1, release.Version, null, release.Bonus, 
                        (int)release.PlacementMethod, release.ReferenceItemNumber,
                        settings.AlphaIdentifierCheck);
                }
            }
        }

        public string GetColumnSummary(int column)
        {
            // Counts this plan's visible spots (allPhonograms false) over every block of that day,
            // not just blocks shown in rows, and caches the count as text until the column is
            // invalidated.
            string result = columnSummary[column];
            if (result == null)
            {
                DateTime date = beginDate.AddDays(column);
                int count = 0;
                using (GridBlockList day_blocks = mediaGrid[date])
                {
                    foreach (GridBlock block in day_blocks)
                        count += GetPhonograms(block, false).Count;
                }
                result = count.ToString();
                columnSummary[column] = result;
            }
            return result;
        }

        public DateTime Begin
        {
            get { return beginDate; }
            // The private setter drops the time of day, so column arithmetic works in whole days.
            private set { beginDate = value.Date; }
        }

        public DateTime End
        {
            get { return endDate; }
            private set { endDate = value.Date; }
        }

        public IList<MediaPlanRow> Rows
        {
            // Values come in row-index order, matching the second index of cells.
            get { return rows.Values; }
        }

        /// <summary>
        /// A cell identity that survives a rebuild: the day and the row key, not their positions.
        /// GetIDOfCell produces it and GetLocationByID maps it back to the current indices.
        /// </summary>
        struct CellID
        {
            public readonly DateTime Date;
            public readonly RowInfo RowInfo;

            public CellID(DateTime date, RowInfo rowInfo)
            {
                this.Date = date;
                this.RowInfo = rowInfo;
            }
        }

        MediaPlanRow GridBlockToRow(GridBlock block)
        {
            // Start is the block's begin time of day and stop adds block.Duration as milliseconds.
            // The label and failure flag come from the first block met for this row key.
            var starttime = block.GetBeginTime().TimeOfDay;
            var stoptime = starttime + TimeSpan.FromMilliseconds(block.Duration);
            return new MediaPlanRow(starttime, stoptime, MediaPlannerUtils.GridBlockTypeToString(block.Type), IsBlockFail(block));
        }

        #region Drag and drop

        /// <summary>
        /// Проверяет возможность начала перетаскивания ячейки
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool IsDragSource(int row, int column)
        {
            // Dragging needs move permission and a cell with at least one of this plan's spots in
            // the current version window.
            if (!AllowMove)
                return false;

            var block = GetBlock(column, row);
            if (block == null)
                return false;
            return GetPhonograms(block, false).Count > 0;
        }

        /// <summary>
        /// Проверяет может ли блок вмещать spot
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="newPhonogram"></param>
        /// <returns></returns>
        public override bool CanAddSpot(GridBlock dest, ReferenceSet<Phonogram>.ReferenceItem newPhonogram)
        {
            // The checks run in order: the base rules, then failed block, then closed day (with an
            // alert), then the per-schedule checks in the block. A Local plan is checked against
            // this view's schedule only; other plan types are checked against every schedule item.
            // The first refusal sends its error and stops. A non-empty error on success is sent as
            // a warning.
            if (!base.CanAddSpot(dest, newPhonogram))
                return false;

            if (IsBlockFail(dest))
                return false;

            if (IsDayClosed(dest))
            {
                MediaGrid.Component.SendAlert(string.Format(Resources.AlertAddingBlockIsClosed));
                return false;
            }

            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;

            List<Schedule> schedules = new List<Schedule>();
            if (this.MediaPlan.PlanType == MediaPlanType.Local)
                schedules.Add(this.Schedule);
            else schedules.AddRange(this.MediaPlan.ScheduleItems);
            foreach (Schedule schedule in schedules)
            {                
                if (!dest.CanAddSpot(newPhonogram, settings, AllowAddToOverflowBlock, CheckedDisallowDuplicateAttributesIds, schedule.Id, out string error))
                {
                    MediaGrid.Component.SendAlert(error);

                    return false;
                }

                if (!string.IsNullOrEmpty(error))
                {
                    MediaGrid.Component.SendAlert(error);
                }
            }
            return true;
        }

        public bool CanDrop(int fromRow, int fromColumn, int toRow, int toColumn)
        {
            // Drops are limited to the same day.
            if (fromColumn != toColumn)
                return false;

            var sourceBlock = GetBlock(fromColumn, fromRow);
            var destBlock = GetBlock(toColumn, toRow);

            if (sourceBlock != null && destBlock != null)
            {
                // Если в блоке есть спот с привязкой ко времени, то перетаскивать можно только в пределах того же часа
                if (sourceBlock.Phonograms.Any(x => x.PublicParams.Placement == TrailerPlacementMethod.ClockBound))
                {
                    return sourceBlock.Hour == destBlock.Hour;
                }               
            }

            return destBlock != null && destBlock.Id > 0;
        }

        public bool CanMove(int sourceRow, int sourceColumn, PhonogramRelease release, int destRow, int destColumn, PhonogramRelease beforeRelease)
        {
            // Moving needs move permission, ownership (unless EditOthersMediaplans), the same day,
            // and a release at toVersion, the version being edited.
            if (!AllowMove || (!EditOthersMediaplans && release.Phonogram.MediaPlan != MediaPlan) ||
                (sourceColumn != destColumn || release.Version != toVersion))
                return false;
            var sourceBlock = GetBlock(sourceColumn, sourceRow);
            if (sourceBlock == null)
                return false;
            var destBlock = GetBlock(destColumn, destRow);
            if (destBlock == null)
                return false;

            if (IsDayClosed(sourceBlock) || IsDayClosed(destBlock))
                return false;

            // Finds the stored reference for the release, so CanAddSpot can judge the spot with
            // its real parameters.
            var spotMovedRef = GetSpotRefrence(sourceRow, sourceColumn, release);

            return CanAddSpot(destBlock, spotMovedRef);
        }

        public bool CanRemoveTrailer(int row, int column, Phonogram trailer, int version)
        {
            // Removal needs permission and, unless EditOthersMediaplans, a spot of this plan. The
            // reference must be the same phonogram object at the given version.
            if ((!AllowRemove) || (!EditOthersMediaplans && trailer.MediaPlan != this.MediaPlan))
                return false;

            GridBlock block = GetBlock(column, row);
            if (block == null)
                return false;

            // Фонограмма существует
            ReferenceSet<Phonogram>.ReferenceItem spot =
                block.Phonograms.FindReference(
                    phRef => ReferenceEquals(phRef.Value, trailer) && phRef.Version == version);

            return spot != null;
        }

        public void DoDragAndDrop(int fromRow, int fromColumn, int toRow, int toColumn)
        {
            if (fromColumn != toColumn)
                return;

            // Any subscriber may veto the change before the grid is touched.
            if(this.OnBeforeSpotChanged != null)
            {
                if (!this.OnBeforeSpotChanged())
                {
                    return;
                }
            }

            GridBlock sourceBlock = GetBlock(fromColumn, fromRow);
            if (sourceBlock == null)
                return;
            GridBlock destBlock = GetBlock(toColumn, toRow);
            if (destBlock == null)
                return;

            if (IsDayClosed(sourceBlock))
                return;

            if (IsBlockFail(destBlock))
                return;
            // The flag stays set for the whole move, and the finally block clears it even if an
            // exception escapes.
            IsDragAndDropActive = true;
            try
            {
                // перемещаем только те фонограммы, которые относятся к текущему медиаплану
                List<ReferenceSet<Phonogram>.ReferenceItem> elements = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in sourceBlock.Phonograms)
                {
                    // Only this plan's references at toVersion move. Other plans' spots and other
                    // versions stay in the source block.
                    if (phRef.Value.MediaPlan != this.mediaPlan || phRef.Version != toVersion)
                        continue;

                    if (CanMove(sourceBlock, destBlock, phRef))
                    { // Фонограмма может быть скопирована в блок
                        elements.Add(phRef);
                        // копируем уже существующий спот, чтобы сохранить его параметры(Релиз и Упоминания)
                        ReferenceSet<Phonogram>.ReferenceItem differentialSpot = CloneSpot(phRef);
                        differentialSpot.BlockId = destBlock.Id;
                        destBlock.Phonograms.Add(differentialSpot);
                    }
                }

                if (elements.Count > 0)
                {
                    foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in elements)
                    {
                        // Each removal goes through RemoveTrailer with events on, so it is logged
                        // and updates bounds and caches. A refused removal ends the move.
                        if (!RemoveTrailer(fromRow, fromColumn, phRef.Value, toVersion, true))
                        {
                            return;
                        }
                    }
                    // The destination is re-sorted once after all inserts, then the first and last
                    // block bounds and both cells are refreshed.
                    SortTrailers(destBlock.Phonograms);
                    OnTrailersMoved(sourceBlock, destBlock);
                    OnBlockChanged(new MediaBlockEventArgs(fromRow, fromColumn));
                    OnBlockChanged(new MediaBlockEventArgs(toRow, toColumn));
                }
            }
            finally
            {
                IsDragAndDropActive = false;
            }
        }

        void OnTrailersMoved(GridBlock sourceBlock, GridBlock destBlock)
        {
            // Keeps firstBlock and lastBlock correct after spots move between blocks, using
            // GridBlock ordering. A boundary is re-scanned only when the moved spots left that
            // very block.
            if (sourceBlock != destBlock)
            {
                GridBlock lowerBlock;
                GridBlock greaterBlock;
                if (sourceBlock < destBlock)
                {
                    lowerBlock = sourceBlock;
                    greaterBlock = destBlock;
                }
                else
                {
                    lowerBlock = destBlock;
                    greaterBlock = sourceBlock;
                }

                if (lowerBlock < this.firstBlock)
                {
                    this.firstBlock = lowerBlock;
                }
                else if (lowerBlock == this.firstBlock)
                {
                    // The old first block may now be empty of this plan's spots. The scan runs
                    // from its date up to the later of lastBlock and the other block.
                    this.firstBlock = FindFirstBlock(this.firstBlock.Date, GridBlock.Max(lastBlock, greaterBlock).Date);
                }

                if (greaterBlock > this.lastBlock)
                {
                    this.lastBlock = greaterBlock;
                }
                else if (greaterBlock == this.lastBlock)
                {
                    this.lastBlock = FindLastBlock(this.firstBlock.Date, this.lastBlock.Date);
                }
            }
        }

        void OnTrailersRemoved(GridBlock block)
        {
            // When the removed spot was in a boundary block, that boundary is found again by
            // scanning between the current bounds.
            if (this.firstBlock == block)
            {
                this.firstBlock = FindFirstBlock(this.firstBlock.Date, this.lastBlock.Date);
            }
            // No remaining block means the plan has no spots in the period, so both bounds become
            // null.
            if (this.firstBlock == null)
            {
                this.lastBlock = null;
                return;
            }
            if (this.lastBlock == block)
            {
                this.lastBlock = FindLastBlock(this.firstBlock.Date, this.lastBlock.Date);
            }
        }

        void OnTrailerAdded(GridBlock block)
        {
            // The first spot added sets both bounds to its block. After that a block only widens
            // the range.
            if (this.firstBlock == null || this.lastBlock == null)
            {
                this.firstBlock = this.lastBlock = block;
                return;
            }
            if (block < this.firstBlock)
                this.firstBlock = block;
            else if (block > this.lastBlock)
                this.lastBlock = block;
        }

        private void OnTrailerChange(GridBlock blok)
        {
            
        }

        #endregion

        public bool RemoveAllFromVersion(int version)
        {
            // Removes this plan's references with the given version from every block in the view
            // and marks those blocks modified. Events are batched. Exceptions are caught and
            // discarded, and the return value reflects the removals made up to that point.
            bool anyRemoved = false;
            try
            {
                BeginBatchModifications();

                for (int i = 0; i < ColumnsCount; ++i)
                {
                    for (int j = 0; j < RowsCount; ++j)
                    {
                        var block = GetBlock(i, j);

                        if (block == null)
                            continue;
                        // Фонограммы, которые нужно удалить
                        var item = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                        // Формируем список того, что удалять
                        foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                        {
                            if (phRef.Version == version && phRef.Value.MediaPlan == mediaPlan)
                            {
                                item.Add(phRef);
                            }
                        }
                        // Удаляем
                        foreach (ReferenceSet<Phonogram>.ReferenceItem ph in item)
                        {
                            // Removal happens after the scan because the set cannot change while
                            // it is being enumerated.
                            block.Phonograms.Remove(ph);
                        }
                        // Если удаление прошло успешно, блок модифицировался и нужно его сохранить
                        if (item.Count > 0)
                            modifiedBlocks.Add(block);

                        if (item.Count > 0 && !anyRemoved)
                            anyRemoved = true;
                    }
                }
                this.EndBatchModifications();
            }
            catch { }
            return anyRemoved;
        }

        /// <summary>
        /// Replaces one spot in a block with a list of spots, keeping the others in place. Example:
        /// [A, B, C] with B replaced by [X, Y] becomes [A, X, Y, C]. Each candidate is checked
        /// against those accepted before it, and any refusal aborts without changing the block.
        /// </summary>
        public bool ChangeTrailers(int row, int column, Phonogram replaceableSpot, IList<Phonogram> replacementSpots, int version)
        {
            GridBlock block;
            if (!TryGetNotDayClosedBlock(row, column, out block)) return false;

            // Only this plan's spots of the given version are rebuilt; the replaced spot must be
            // among them.
            var phonograms = block.GetPhonograms(mediaPlan, version);
            if (!phonograms.Contains(replaceableSpot)) return false;

            var changedSpotsForLog = new List<KeyValuePair<Phonogram, Phonogram>>();
            var spotsChanging = new List<Phonogram>();

            for (int i = 0; i < phonograms.Count; ++i)
            {
                var spot = phonograms[i];
                if (!Equals(replaceableSpot, spot))
                {
                    if (!TryAddToResult(block, spotsChanging, spot, spot, changedSpotsForLog)) return false;

                    continue;
                }

                for (int j = 0; j < replacementSpots.Count; ++j)
                {
                    var newSpot = replacementSpots[j];
                    if (!TryAddToResult(block, spotsChanging, newSpot, spot, changedSpotsForLog)) return false;
                }
            }

            if (spotsChanging.Count == 0)
                return false;

            // The whole new set is tested as one combined duration against the block. The spots'
            // current duration is passed negated, so the space they free counts as available.
            var tempPhonogram = CreateTempPhonogram(spotsChanging);
            var additionalDuration = GetPhonogramDuration(block, false);
            if (!AllowAddToOverflowBlock(block, tempPhonogram, -additionalDuration))
            {
                this.mediaGrid.Component.SendAlert(string.Format(Resources.AlertBlockOverflow, block.DateTime.ToString()));
                return false;
            }

            // The block is cleared and refilled by plan number. AddTrailer creates fresh
            // references, so the old release and bonus parameters are not carried over.
            RemoveTrailers(row, column);

            foreach (var s in spotsChanging)
            {
                AddTrailer(row, column, s.PlanNumber);
            }
            WriteSpotReplacementLog(changedSpotsForLog, block);

            return true;
        }

        void WriteSpotReplacementLog(List<KeyValuePair<Phonogram, Phonogram>> changedSpotsForLog, GridBlock block)
        {
            // One log line per pair. Key is the spot placed and Value the spot it replaced;
            // unchanged spots appear paired with themselves.
            foreach (var changedSpots in changedSpotsForLog)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("@ Replace spot result @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                sb.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                sb.AppendFormat("Position={0}, ", block.DateTime.ToString());
                sb.AppendFormat("SpotFrom={0}({1}), ", changedSpots.Value.Id, changedSpots.Value.Text);
                sb.AppendFormat("SpotTo={0}({1})", changedSpots.Key.Id, changedSpots.Key.Text);
                this.mediaGrid.Component.WriteLog(sb.ToString(), Actions.ChangesSpots);
            }            
        }

        bool TryGetNotDayClosedBlock(int row, int column, out GridBlock block)
        {
            block = null;
            // Editing needs an editor and add permission, a block at the cell, and a day that is
            // not closed.
            if (mediaPlanEditor == null || !AllowAdd)
                return false;

            block = GetBlock(column, row);
            if (block == null) return false;

            if (IsDayClosed(block))
                return false;
            return true;
        }

        Phonogram CreateTempPhonogram(List<Phonogram> replacedSpots)
        {
            // Builds an unsaved phonogram holding one text inner phonogram whose Duration is the
            // sum of the given spots' durations. This lets the overflow check judge the whole set
            // at once. The list must not be empty, because its first element supplies the media
            // plan.
            var spot = new Phonogram(null);
            spot.MediaPlan = replacedSpots[0].MediaPlan;
            var textObj = new TextPhonogram
            {
                Text = "tmpTextPh",
                Duration = replacedSpots.Sum(x => x.Duration)
            };
            spot.InnerPhonograms.Add(null, null, textObj);
            return spot;
        }

        bool TryAddToResult(GridBlock block, List<Phonogram> spotsChanging, Phonogram spot, Phonogram existingSpot,
            List<KeyValuePair<Phonogram, Phonogram>> changedSpotsForLog)
        {
            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;

            // The checks run in order, and the first failure sends its alert and returns false.
            // Duplicate attributes and the three broadcast rules are checked against the spots
            // already accepted and the block.
            if (SpotConflicts.GetAttributeConflicts(spotsChanging, CheckedDisallowDuplicateAttributesIds, spot).Any())
            {
                mediaGrid.Component.SendAlert(string.Format(Resources.AlertAttributeDuplicate, ""));
                return false;
            }

            if (settings.PhonogramBroadcastNotEqualsToBlockBroadcast == ConflictWorkType.Disallow)
            {
                if (SpotConflicts.GetBroadcastEqualsConflict(block, settings, new List<Phonogram>() { spot }).Any())
                {
                    mediaGrid.Component.SendAlert(Resources.AlertBroadcastNotEqualError);
                    return false;
                }
            }

            if (settings.PhWithBroadcastInBlockWithoutBroadcast == ConflictWorkType.Disallow)
            {
                if (SpotConflicts.GetPhWithBroadcastInBlockWithoutBroadcastConflict(block, settings, new List<Phonogram>() { spot }).Any())
                {
                    mediaGrid.Component.SendAlert(Resources.AlertBlocWithoutBroadcastError);
                    return false;
                }
            }

            if (settings.PhWithoutBroadcastInBlockWithBroadcast == ConflictWorkType.Disallow)
            {
                if (SpotConflicts.GetPhWithoutBroadcastInBlockWithBroadcastConflict(block, settings, new List<Phonogram>() { spot }).Any())
                {
                    mediaGrid.Component.SendAlert(Resources.AlertPhWithoutBroadcastError);
                    return false;
                }
            }

            // With duplicates disallowed, the same phonogram may not appear twice in the new list.
            if (settings.SeveralSpotsInBlock == ConflictWorkType.Disallow && spotsChanging.Contains(spot))
            {
                mediaGrid.Component.SendAlert(string.Format(
                    Resources.AlertSpotDuplicateError, existingSpot.DDB_ID, existingSpot.Text));
                return false;
            }

            // только для клокбаунд и фиксированного места
            if (settings.SpotsWithSamePositions == ConflictWorkType.Disallow && spot.PlacementMethod >= TrailerPlacementMethod.Static)
            {
                // For Static or higher placements, the block may not already hold another
                // phonogram at CurrentVersion with the same placement, checked in each of the
                // plan's schedules. The spot being replaced is excluded by Id.
                List<Schedule> schedules = new List<Schedule>();
                if (mediaPlan.PlanType == MediaPlanType.Local)
                    schedules.Add(mediaPlan.Schedule);
                else
                    schedules.AddRange(mediaPlan.ScheduleItems);

                foreach (Schedule item in schedules)
                {
                    var alert = block.Phonograms.Exists(x => x.Version == CurrentVersion && x.Value.Id != existingSpot.Id && x.Value.MediaPlan.ScheduleExists(item.Id) &&
                        ((x.ContainsPrivateParam(item.Id) && x[item.Id].Placement == spot.PlacementMethod)
                        || (x.PublicParams.Placement == spot.PlacementMethod)));

                    if (alert)
                    {
                        var message = string.Format(Resources.Str_SpotsWithSamePositions2, block.DayOffset.ToString(), item.Name.ToString());
                        mediaGrid.Component.SendAlert(message);
                        return false;
                    }
                }
            }

            spotsChanging.Add(spot);
            changedSpotsForLog.Add(new KeyValuePair<Phonogram, Phonogram>(spot, existingSpot));
            return true;
        }

        public void SetPhonogramReleased(int row, int column, int? planNumber, bool? value)
        {
            // A refItemNum of -1 applies the change to every matching reference in the block.
            SetPhonogramReleased(row, column, planNumber, value, -1);
        }

        public void SetSpotReleased(int row, int column, ReferenceSet<Phonogram>.ReferenceItem phRef, bool? value)
        {            
            // SetReleased returns false when nothing was stored, and then neither the recycle
            // snapshot nor the block event happens.
            if(!SetReleased(GetBlock(column, row), phRef, value))
            {
                return; // Данные не сохранились в БД
            }

            AddSpotStateToRecycle(row, column, phRef);

            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        // refItemNum = -1 - для всех ссылок блока
        public void SetPhonogramReleased(int row, int column, int? planNumber, bool? value, int refItemNum)
        {
            // Without an editor, or in read-only mode, nothing changes and no event is raised.
            if (ReadOnly || this.MediaPlanEditor == null) return;

            var block = GetBlock(column, row);
            if (block == null) return;

            foreach (ReferenceSet<Phonogram>.ReferenceItem r in block.Phonograms)
            {
                var phonogram = r.Value;

                // Only this plan's references are touched, in every version. planNumber null
                // matches all of them, and refItemNum selects a single reference number.
                if (phonogram.MediaPlan != mediaPlan) continue;

                if (refItemNum == -1 || r.Number == refItemNum)
                {
                    if (!planNumber.HasValue || planNumber.Value == phonogram.PlanNumber)
                    {
                        if (SetReleased(block, r, value))
                        {
                            AddSpotStateToRecycle(row, column, r);
                        }
                    }
                }
            }
            // The block event is raised even when no reference matched.
            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        public bool AddSpotToIndex(int row, int column, ReferenceSet<Phonogram>.ReferenceItem spotRef, int index)
        {
            // A MultiLocal plan without schedule items cannot take spots, and the user is told
            // with a modal warning.
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal && mediaPlan.ScheduleItems.Count == 0)
            {
                MessageBox.Show(Resources.Str_MultiLocalCantSpotAdded
                    , Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (MediaPlanEditor == null || !AllowAdd)
            {
                return false;
            }

            var block = GetBlock(column, row);
            if (block == null)
            {
                return false;
            }

            if (!CanAddSpot(block, spotRef))
            {
                return false;
            }

            // The reference is cloned with the target BlockId. The index only chooses where to
            // insert, and SortTrailers then decides the final order.
            var differentialPhRef = CloneSpot(spotRef);
            differentialPhRef.BlockId = block.Id;
            if (index >= block.Phonograms.Count)
            {
                block.Phonograms.Add(differentialPhRef);
            }
            else
            {
                block.Phonograms.Insert(index, differentialPhRef);
            }
            OnTrailerAdded(block);
            SortTrailers(block.Phonograms);
            OnBlockChanged(new MediaBlockEventArgs(row, column));
            return true;
        }

        List<Phonogram> GetPhonogramsFromRelease(List<PhonogramRelease> releases)
        {
            var phonograms = new List<Phonogram>();
            foreach (var item in releases)
            {
                phonograms.Add(item.Phonogram);
            }
            return phonograms;
        }

        bool CheckOnlyCurrentSpotsFunc(BlockOccupationType occupation, Phonogram ph)
        {
            // The decision uses the view's blockOccupationType field. It returns true to exclude
            // other plans' spots when occupancy is limited to this plan.
            return blockOccupationType == BlockOccupationType.Medicaplan && ph.MediaPlan != this.mediaPlan;
        }

        int GetBlockRunTime(GridBlock block, int excludeTime = 0)
        {
            var settings = this.MediaGrid.Component.Settings;

            // Time available for spots, in milliseconds: block length minus static reserve minus
            // excludeTime, and minus RunTime when that setting is on. Example: 60000 − 5000 − 0 −
            // 10000 = 45000.
            int staticInBlock = MediaPlanUtils.GetStaticBlockValue(this.MediaPlan.Network.Id,
                new List<StaticBlock>(settings.StaticSpotsInBlock.ToArray()));

            // Из резервируемого времени в блоке вычитаем статическое время
            int freeTime = block.Duration - staticInBlock - excludeTime;
            if (settings.UseStaticSpotsInBlockCheck)
            {
                freeTime -= block.RunTime;
            }
            return freeTime;
        }

        protected override int GetFreeTime(GridBlock block, int excludeTime = 0)
        {
            // Filling includes the longest-traffic schedule's local spots. The difference is
            // turned into whole seconds by integer division, which truncates toward zero. Example:
            // 45000 − 44500 gives 0, and −1500 gives −1.
            int filling = GetPhonogramDuration(block, true);
            
            int freeTime = GetBlockRunTime(block, excludeTime);

            // доступное время в блоке в секундах
            freeTime = (freeTime - filling) / 1000;
            return freeTime;
        }

        public bool CheckAnyBlockHaveOverflow()
        {
            // Scans every cell through GetConflicts, which computes and caches the conflict lists,
            // and stops at the first OverTime conflict.
            for (int i = 0; i < ColumnsCount; ++i)
            {
                for (int j = 0; j < RowsCount; ++j)
                {
                    var conflicts = GetConflicts(j, i);
                    if (conflicts.Any(x => x.ConflictType == Conflicts.OverTime))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public int GetPhonogramDuration(GridBlock block, bool includeLongestSchedule = false)
        {            
            // When includeLongestSchedule is true, the busiest schedule's local spots also count.
            int? trafficLongestScheduleId = includeLongestSchedule ? this.GetTrafficLongestScheduleId(block) : null;
            var releases = GetActiveSpots(GetPhonogramReleases(block, true, null, trafficLongestScheduleId), trafficLongestScheduleId);

            var phonograms = this.GetPhonogramsFromRelease(releases);
            return GetPhonogramsDuration(phonograms, false);
        }

        public override Phonogram GetPhonogram(int number)
        {
            // Goes straight to the editor, so a view built without an editor cannot resolve
            // numbers here.
            return this.MediaPlanEditor.GetPhonogram(number);
        }

        /// <summary>
        /// index is a plan number, passed on to MediaPlanEditor.GetPhonogram.
        /// </summary>
        public void AddTrailer(int row, int column, int index)
        {
            if (!CheckBeforeAddTrailer())
                return;

            var block = GetBlock(column, row);

            if (block == null)
            {
                return;
            }

            var phonogram = this.MediaPlanEditor.GetPhonogram(index);
            if (phonogram == null)
            {
                return;
            }

            // A new reference at CurrentVersion is built first so CanAddSpot can check it with its
            // placement and sort position.
            var phRef = GetPhonogramRef(block, phonogram);
            if (CanAddSpot(block, phRef))
                AddPhonogramRefToBlockPhonograms(row, column, block, phRef);
        }

        public bool CanMove(GridBlock sourceBlock, GridBlock destBlock, 
            ReferenceSet<Phonogram>.ReferenceItem spotMovedRef)
        {
            // Same permission rules as the cell-based CanMove. The destination's closed-day and
            // capacity checks happen inside CanAddSpot.
            if (!AllowMove || (!EditOthersMediaplans && spotMovedRef.Value.MediaPlan != this.MediaPlan) ||
                spotMovedRef.Version != toVersion)
                return false;
            
            if (IsDayClosed(sourceBlock))
                return false;

            return CanAddSpot(destBlock, spotMovedRef);
        }

        public bool SpotsExist(GridBlock block, Phonogram spot)
        {
            if (block == null) return false;
            // True only for this exact phonogram object of this plan at CurrentVersion.
            ReferenceSet<Phonogram>.ReferenceItem spotRef
                = block.Phonograms.FindReference(ph =>
                    ph.Value.MediaPlan == mediaPlan && ph.Value == spot && ph.Version == CurrentVersion);
            return spotRef != null;
        }

        public void AddBlock(int row, int column, GridBlock block)
        {
            // Used for a block whose references were filled elsewhere. It widens the bounds,
            // sorts, queues the block for saving, clears caches and raises BlockChanged without
            // checking the batch depth.
            OnTrailerAdded(block);
            SortTrailers(block.Phonograms);

            if (block != null)
                modifiedBlocks.Add(block);

            // Сбрасываем кэш
            columnSummary[column] = null;
            rowCost[row] = null;
            rowCount[row] = null;
            conflicts.Remove(block);
            costs.Remove(block);

            if (BlockChanged != null)
                BlockChanged(this, new MediaBlockEventArgs(row, column));
        }

        #endregion

        #region SortTrailers

        public void SortTrailers(int row, int column)
        {
            // Sorting needs an editor. Cells with one or no spots are left alone and raise no
            // event.
            if (MediaPlanEditor == null)
            {
                return;
            }
            GridBlock block = GetBlock(column, row);
            if (block == null)
            {
                return;
            }
            if (block.Phonograms.Count <= 1)
                return;

            SortTrailers(block.Phonograms);

            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        public void ImportExcel(IEnumerable<DayItem> day_items)
        {
            if (!CheckBeforeAddTrailer())
            {
                return;
            }
            //первый Key - это время, второй Value - это порядковый номер этого времени 
            ILookup<TimeSpan, int> row_index_lookup = rows.Select((x, i) => new { Key = x.Key.Time, Value = i })
                .ToLookup(x => x.Key, x => x.Value);

            // Materialised once, because the lazy sequence is read three times: valid entries,
            // errors and the total.
            List<PhonogramRefData> import_results = GetPhonogramRefData(row_index_lookup, day_items).ToList();

            List<PhonogramRefData> importable_phonograms = import_results.Where(x => !x.HasError)
                .ToList();

            List<PhonogramRefData> import_errors = import_results.Where(x => x.HasError)
                .ToList();

            //коды всех, которые не нашлись
            if (import_errors.Any())
            {
                // The user sees every failed identifier and may cancel the whole import before
                // anything is added.
                using (ImportExcelErrorsForm form = new ImportExcelErrorsForm(import_errors.Select(x => x.ErrorInfo).ToList(), importable_phonograms.Any()))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            int imported_count = 0, not_imported_count = 0;
            // All additions run inside one batch, so the grid gets a single Changed. Entries
            // refused by CanAddSpot are counted, not reported one by one.
            this.BeginBatchModifications();

            foreach (var info in importable_phonograms)
            {
                ReferenceSet<Phonogram>.ReferenceItem phRef = GetPhonogramRef(info.GridBlock, info.Phonogram);
                if (CanAddSpot(info.GridBlock, phRef))
                {
                    AddPhonogramRefToBlockPhonograms(info.Row, info.Column, info.GridBlock, phRef);
                    ++imported_count;
                    continue;
                }

                ++not_imported_count;
            }

            this.EndBatchModifications();

            string total_info = String.Join(Environment.NewLine, new string[]
            {
                $"{Resources.Str_TotalNumberOfElements}: {import_results.Count}", 
                $"{Resources.Str_Imported}: {imported_count}", 
                $"{Resources.Str_NotImportedConflict}: {not_imported_count}",
                $"{Resources.Str_NotImportedNotFound}: {import_errors.Count()}",
            });

            MessageBox.Show(total_info, Resources.Str_ImportExcel);
        }

        IEnumerable<PhonogramRefData> GetPhonogramRefData(ILookup<TimeSpan, int> row_index_lookup, IEnumerable<DayItem> day_items)
        {            
            foreach (var day_item in day_items)
            {
                var date = day_item.Date;
                // Column is the day offset from Begin. A day with offset greater than ColumnsCount
                // yields one error entry and stops processing all later days.
                var column = (int?)(date - this.Begin).Days;
                if(column > this.ColumnsCount)
                {
                    yield return new PhonogramRefData(null, 0, date, -1, TimeSpan.Zero, 0);
                    break;
                }

                foreach (var time_item in day_item.TimeItems)
                {
                    var time = time_item.TimeOfDay;
                    // A time matching no row yields an error entry. A matching time is tried in
                    // every row with that start.
                    IEnumerable<int> row_index_enumer = row_index_lookup.Contains(time) ? row_index_lookup[time] : null;
                    if (row_index_enumer != null)
                    {
                        foreach (var row in row_index_enumer)
                        {
                            var block = this.GetBlock(column.Value, row);

                            if (block != null)
                            {
                                // The identifier text is split on '/', ',', space and ';'. A cell
                                // with no identifiers yields an entry carrying the raw text and no
                                // phonogram.
                                var identifiers = time_item.Identifiers.Split(new char[] { '/', ',', ' ', ';' }
                                    , StringSplitOptions.RemoveEmptyEntries);

                                if (identifiers.Length == 0)
                                {
                                    yield return new PhonogramRefData(time_item.ColumnName,
                                                                     time_item.RowIndex,
                                                                     date,
                                                                     column.Value,
                                                                     time,
                                                                     row,
                                                                     block,
                                                                     time_item.Identifiers);
                                }

                                foreach (var identifier in identifiers)
                                {
                                    int planNumber;
                                    // The first run of digits is the plan number. Example: "A12/7"
                                    // gives "A12" and "7", which parse to 12 and 7. A token with
                                    // no digits yields an entry without a phonogram.
                                    if (!int.TryParse(Regex.Match(identifier, @"\d+").Value, out planNumber))
                                    {
                                        yield return new PhonogramRefData(time_item.ColumnName,
                                                                     time_item.RowIndex,
                                                                     date,
                                                                     column.Value,
                                                                     time,
                                                                     row,
                                                                     block,
                                                                     identifier);
                                        continue;
                                    }

                                    // A plan number that the editor does not know yields an entry
                                    // without a phonogram.
                                    Phonogram ph = this.MediaPlanEditor.GetPhonogram(planNumber);
                                    if (ph == null)
                                    {
                                        yield return new PhonogramRefData(time_item.ColumnName,
                                                                     time_item.RowIndex,
                                                                     date,
                                                                     column.Value,
                                                                     time,
                                                                     row,
                                                                     block,
                                                                     identifier);
                                        continue;
                                    }

                                    yield return new PhonogramRefData(time_item.ColumnName,
                                                                     time_item.RowIndex,
                                                                     date,
                                                                     column.Value,
                                                                     time,
                                                                     row,
                                                                     block,
                                                                     time_item.Identifiers,
                                                                     ph);
                                }
                            }
                            else
                            {
                                yield return new PhonogramRefData(time_item.ColumnName,
                                                                  time_item.RowIndex,
                                                                  date,
                                                                  column.Value,
                                                                  time,
                                                                  row);
                            }
                        }
                    }
                    else
                    {
                        yield return new PhonogramRefData(time_item.ColumnName,
                                                         time_item.RowIndex,
                                                         date,
                                                         column.Value,
                                                         time);
                    }
                }
            }
        }

        private ReferenceSet<Phonogram>.ReferenceItem GetPhonogramRef(GridBlock block, Phonogram phonogram)
        {
            // Example: existing references with a maximum SortPosition of 4 give 5, and an empty
            // block gives 1. The maximum is taken over every reference in the block, whatever its
            // plan or version. Released starts null (not set), and Bonus follows currentIsBonus.
            var pp = new PositionAttribute
            {
                Bonus = currentIsBonus,
                Placement = phonogram.PlacementMethod,
                Released = null,
                ReleaseDate = null,
                SortPosition = (block.Phonograms.Count > 0 ? block.Phonograms.Max(x => x.PublicParams.SortPosition) : 0) + 1
            };

            return new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Id, block.DayOffset, block.Phonograms.GetNewNumber())
            {
                Version = this.CurrentVersion,
                PublicParams = pp,
            };
        }

        bool CheckBeforeAddTrailer()
        {
            // Checks in order: a MultiLocal plan with no schedule items, a subscriber veto, a
            // missing editor and add permission. Each failure reports back and returns false.
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal && mediaPlan.ScheduleItems.Count == 0)
            {
                MessageBox.Show(Resources.Str_MultiLocalCantSpotAdded
                    , Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (this.OnBeforeSpotChanged != null)
            {
                if (!this.OnBeforeSpotChanged())
                {
                    return false;
                }
            }

            if (MediaPlanEditor == null)
            {
                mediaGrid.Component.SendMessage(1, "Can`t add spot to grid, because MediaPlanEditor is null");
                return false;
            }
            if (!AllowAdd)
            {
                mediaGrid.Component.SendAlert(string.Format(Resources.AlertAddingOperationDisallowed));
                return false;
            }
            return true;
        }

        void AddPhonogramRefToBlockPhonograms(int row, int column, GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phonogram_ref)
        {
            // Steps: add, widen the bounds, sort, refresh the cell, notify TrailerAdded and log.
            // TrailerAdded is raised even inside a batch.
            block.Phonograms.Add(phonogram_ref);
            this.OnTrailerAdded(block);
            this.SortTrailers(block.Phonograms);
            this.OnBlockChanged(new MediaBlockEventArgs(row, column));

            TrailerAdded?.Invoke(this, new MediaBlockEventArgs(row, column));

            MediaPlan addMp = phonogram_ref.Value.MediaPlan;
            StringBuilder sb = new StringBuilder();            
            sb.AppendFormat("@ Add spot to grid @ Mediaplan={0}({1}), ", addMp.Id, addMp.Name);
            sb.AppendFormat("Contractor={0}({1}), ", addMp.Covenantee.Id, addMp.Covenantee.Name);
            sb.AppendFormat("Spot={0}({1}), ", phonogram_ref.Value.Id, phonogram_ref.Value.Text);
            sb.AppendFormat("Position={0}, ", block.DateTime.ToString());
            sb.AppendFormat("PlacementMethod={0}", phonogram_ref.Value.PlacementMethod);
            this.mediaGrid.Component.WriteLog(sb.ToString(), Actions.AddSpotToGrid);
        }

        void SortTrailers(GridBlock block)
        {
            if (block == null)
                return;

            SortTrailers(block.Phonograms);
        }

        void SortTrailers(ReferenceSet<Phonogram> phonograms)
        {
            // The sorter is given this plan's schedule, which it receives along with the
            // references.
            SpotsSorter.SortSpots(this.MediaPlan.Schedule, phonograms);
        }

        #endregion

        #region Remove items

        /// <summary>
        /// Удаляет спот из ячейки
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="trailer"></param>
        /// <param name="version"></param>
        /// <param name="makeEvent"></param>
        public bool RemoveTrailer(int row, int column, Phonogram trailer, int version, bool makeEvent = true)
        {
            // The veto is asked before any check, so a subscriber sees every removal attempt.
            if (OnBeforeSpotChanged != null && !OnBeforeSpotChanged())
            {
                return false;
            }
            if (!AllowRemove || (!EditOthersMediaplans && trailer.MediaPlan != this.MediaPlan))
                return false;

            GridBlock block = GetBlock(column, row);
            if (block == null)
                return false;

            if (IsDayClosed(block))
                return false;

            // Фонограмма существует
            ReferenceSet<Phonogram>.ReferenceItem spot
                = block.Phonograms.FindReference(phRef =>
                    {
                        //Making the new condition for checking current iterator itemindex is belong to trailer or not.
                        bool itemIndexCheck = phRef.Value.PlanNumber == trailer.PlanNumber && phRef.Value.MediaPlan == trailer.MediaPlan && phRef.Version == version;
                        if (itemIndexCheck) return true;

                        //Or checking for iterated itemindex substspot which has the planNumber of trailer and its mediaplan is trailer mediaplan also.
                        foreach (var prSub in phRef.Value.SubstSpots)
                        {
                            if (prSub.Spot.PlanNumber == trailer.PlanNumber && prSub.Spot.MediaPlan == trailer.MediaPlan && phRef.Version == version)
                            {
                                return true;
                            }
                        }
                        return false;
                    });

            if (spot != null && block.Phonograms.Remove(spot))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("@ Delete spot from grid @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                sb.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                sb.AppendFormat("Spot={0}({1}), ", spot.Value.Id, spot.Value.Text);
                sb.AppendFormat("Position={0}({1})", spot.Id, block.DateTime.ToString());
                this.mediaGrid.Component.WriteLog(sb.ToString(), Actions.RemoveSpotFromGrid);
                // With makeEvent false, the caller is responsible for the bounds update and the
                // block event. RemoveTrailers relies on this.
                if (makeEvent)
                {
                    OnTrailersRemoved(block);
                    OnBlockChanged(new MediaBlockEventArgs(row, column));
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Очищает ячейку от спотов
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public void RemoveTrailers(int row, int column)
        {
            if (!AllowRemove)
                return;

            // Блок существует
            GridBlock block = GetBlock(column, row);
            if (block == null)
                return;

            if (IsDayClosed(block))
                return;

            // Indices are processed from highest to lowest, so removing an entry does not shift
            // the positions still to be read.
            var phonogramIndices = new List<int>(GetPhonogramIndices(block, false));

            phonogramIndices.Reverse();

            foreach (int i in phonogramIndices)
            {
                var phRef = block.Phonograms[i];

                // Only references in the edited version (toVersion) are removed. A refused removal
                // stops the loop and skips the final refresh.
                if (phRef.Version != toVersion) continue;

                if (!RemoveTrailer(row, column, phRef.Value, phRef.Version, false))
                {
                    return;
                }
            }

            OnTrailersRemoved(block); 
            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        #endregion

        #region Visual

        /// <summary>
        /// When set, the daypart's weekdays, time window, block types and hide-empty flags replace
        /// Filters in the visibility checks.
        /// </summary>
        public Daypart Daypart
        {
            get;
            set;
        }

        public bool ColumnVisible(int column)
        {
            if (RowsCount == 0)
                return false;

            bool hideEmpty;

            // A daypart hides whole weekdays. The day is taken from the block in row 0, so a day
            // with no block there is hidden.
            if (this.Daypart != null)
            {
                var block = GetBlock(column, 0);
                if (block == null)
                    return false;

                if (!Daypart.CheckWeekDay(block.DateTime.DayOfWeek))
                    return false;
            }

            hideEmpty = (this.Daypart == null) ? Filters.HideEmptyColumns : Daypart.HideEmptyColumns;

            bool hasVisibleCells = false;
            bool hasBck = false;
            var bcksPresent = Broadcasts != null && Broadcasts.BroadcastItems.Any();

            // Among the blocks allowed by type, the column records whether any has a broadcast
            // passing the filter and whether any shows this plan's spots.
            for (int row = 0; row < RowsCount; row++)
            {
                var block = GetBlock(column, row);

                if (block != null)
                {
                    //Если задан фильтр, отображать или не отображать строку
                    var rowAllowed = (this.Daypart == null) ? Filters.Contains(block.Type): Daypart.CheckBlockType(block.Type);

                    // Если разрешено отображать блок
                    if (rowAllowed)
                    {
                        if (bcksPresent)
                        {
                            if (block.BroadcastId.HasValue)
                            {
                                hasBck |= this.Broadcasts.CheckBroadcastById(block.BroadcastId.Value);
                            }
                        }

                        hasVisibleCells |= GetPhonograms(block, false).Any();
                    }
                }
            }

            // With broadcast filters set, a day without a matching broadcast is hidden even if it
            // holds spots. Otherwise spots make it visible, and an empty day shows unless
            // hide-empty is on.
            if (bcksPresent && !hasBck)
            {
                return false;
            }

            if (hasVisibleCells)
                return true;

            return !hideEmpty;
        }




        public bool RowVisible(int row)
        {
            // The daypart's time window includes both ends. Example: a window from 08:00 to 12:00
            // keeps rows at 08:00 and 12:00.
            RowInfo timeKey = this.rows.Keys[row];
            if (this.Daypart != null)
            {
                if (Daypart.TimeStart != null)
                {
                    if (Daypart.TimeStart > timeKey.Time)
                        return false;
                }

                if (Daypart.TimeEnd != null)
                {
                    if(Daypart.TimeEnd < timeKey.Time)
                        return false;
                }
            }
            

            bool rowAllowed = this.Daypart == null ? Filters.Contains(timeKey.BlockType) : Daypart.CheckBlockType(timeKey.BlockType);
            if (!rowAllowed)
                return false;

            bool hideEmpty = (this.Daypart == null) ? Filters.HideEmptyRows: Daypart.HideEmptyRows;
            bool hasVisibleCells = false;            
            bool hasBck = false;
            var bcksPresent = Broadcasts != null && Broadcasts.BroadcastItems.Any();

            for (int column = 0; column < ColumnsCount; column++)
            {
                var block = GetBlock(column, row);

                if (block != null)
                {
                    if (bcksPresent)
                    {
                        if (block.BroadcastId.HasValue)
                        {
                            hasBck |= this.Broadcasts.CheckBroadcastById(block.BroadcastId.Value);
                        }
                    }

                    hasVisibleCells |= GetPhonograms(block, false).Any();

                    // The scan ends early once both flags are known to be true.
                    if (hasVisibleCells & hasBck)
                    {
                        break;
                    }
                }
            }

            if (bcksPresent && !hasBck)
            {
                return false;
            }

            if (hasVisibleCells)
                return true;

            return !hideEmpty;
        }

        public MediaPlanRowSummary GetRowSummary(int row)
        {
            // Count and cost come from the row caches, with the cost formatted to two decimals.
            return new MediaPlanRowSummary(GetRowCount(row).ToString(), GetRowCost(row).ToString("N2"));
        }

        private decimal GetRowCost(int row)
        {
            // The cached value is used until OnBlockChanged or OnMetadataChanged clears it.
            if (rowCost[row] != null)
                return rowCost[row].Value;

            decimal result = 0;

            for (int i = 0; i < ColumnsCount; ++i)
            {
                result += GetCost(row, i);
            }

            rowCost[row] = result;
            return result;
        }

        private int GetRowCount(int row)
        {
            // кэшированный вариант
            if (rowCount[row] != null)
                return rowCount[row].Value;

            // Counts this plan's spots in the version window across the row's days.
            int result = 0;

            for (int column = 0; column < ColumnsCount; column++)
            {
                var block = GetBlock(column, row);

                if (block != null)
                {
                    result += GetPhonograms(block, false).Count;
                }
            }

            rowCount[row] = result;
            return result;
        }

        public decimal GetGridCost()
        {
            // Goes through the row caches, so it costs little once every row has been computed.
            decimal result = 0;

            for (int j = 0; j < RowsCount; j++)
            {
                result += GetRowCost(j);
            }
            return result;
        }

        #endregion

        #region Versioning
        void MakeExtendedVersion(GridBlock block, int version)
        {
            // Adds, for each of this plan's references at version - 1, a copy at the new version
            // with the same number and parameters. Private parameters are copied with Id and
            // PositionId set to -1. The copies are collected first, because the set cannot change
            // while it is enumerated.
            List<ReferenceSet<Phonogram>.ReferenceItem> elements = new List<ReferenceSet<Phonogram>.ReferenceItem>();

            foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                if (phRef.Version == version - 1 && phRef.Value.MediaPlan == mediaPlan)
                {
                    Phonogram phonogram = phRef.Value;
                    ReferenceSet<Phonogram>.ReferenceItem phVersionRef = new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Id, block.DayOffset, phRef.Number);
                    phVersionRef.PublicParams = phRef.PublicParams;
                    foreach (int scheduleId in phRef.PrivateParameters)
                    {
                        PositionAttribute p = new PositionAttribute(phRef[scheduleId]);
                        p.Id = -1;
                        p.PositionId = -1;
                        phVersionRef.AddPrivateParam(scheduleId, p);
                    }
                    phVersionRef.Version = version;
                    elements.Add(phVersionRef);
                }
            foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in elements)
                block.Phonograms.Add(phRef);

            // Помечаем блок модифицированным, если добавилось что-то
            if (elements.Count > 0)
                modifiedBlocks.Add(block);
        }

        void MakeSimpleVersion(GridBlock block, int version)
        {
            // Moves this plan's references to the new version in place. The block is marked
            // modified whenever it holds any reference, even one of another plan.
            if (block.Phonograms.Count == 0)
                return;
            foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                if (phRef.Value.MediaPlan == mediaPlan)
                    phRef.Version = version;

            modifiedBlocks.Add(block);
        }

        public void MakeVersion(int version)
        {
            for (int i = 0; i < ColumnsCount; ++i)
            {
                for (int j = 0; j < RowsCount; ++j)
                {
                    GridBlock block = GetBlock(i, j);
                    if (block == null)
                        continue;
                    // Extended mode keeps each version as separate references. Simple mode keeps
                    // one set and relabels it. Example: MakeVersion(2) adds version 2 copies of
                    // the version 1 spots in Extended mode, but relabels every spot as version 2
                    // in Simple mode.
                    if (mediaPlan.Mode == MediaPlanMode.Extended)
                        MakeExtendedVersion(block, version);
                    else
                        MakeSimpleVersion(block, version);
                }
            }
            OnMetadataChanged(EventArgs.Empty);
            OnChanged(EventArgs.Empty);
            OnCostChanged(EventArgs.Empty);
        }

        void DeleteExtendedVersion(GridBlock block, int version)
        {
            List<ReferenceSet<Phonogram>.ReferenceItem> elements = new List<ReferenceSet<Phonogram>.ReferenceItem>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                if (phRef.Version == version && phRef.Value.MediaPlan == mediaPlan)
                    elements.Add(phRef);
            foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in elements)
                block.Phonograms.Remove(phRef);

            if (elements.Count > 0)
                modifiedBlocks.Add(block);
        }

        public void DeleteVersion(int version)
        {
            for (int i = 0; i < ColumnsCount; ++i)
            {
                for (int j = 0; j < RowsCount; ++j)
                {
                    GridBlock block = GetBlock(i, j);
                    if (block == null)
                        continue;
                    // Deleting a version removes its references in Extended mode. In Simple mode
                    // it relabels this plan's references to version - 1.
                    if (mediaPlan.Mode == MediaPlanMode.Extended)
                        DeleteExtendedVersion(block, version);
                    else
                        MakeSimpleVersion(block, version - 1);
                }
            }
            OnMetadataChanged(EventArgs.Empty);
            OnCostChanged(EventArgs.Empty);
            OnChanged(EventArgs.Empty);
        }
        #endregion

        #region Save and reject

        /// <summary>
        /// Ids are integers, so the IN list text contains only their decimal forms. SaveChanges
        /// calls this only when there is at least one id, so the list is never empty.
        /// </summary>
        private void RemoveInvalidBlocks(IEnumerable<int> ids)
        {
            List<string> list = new List<string>();
            foreach (int id in ids)
                list.Add(id.ToString());

            string statement = "DELETE FROM mp_positions WHERE id IN (" + string.Join(", ", list.ToArray()) + ")";

            mediaGrid.Component.DataAccessor.Query(statement);
        }

        public void SetAllModified()
        {
            // Covers the plan's own date range, not the view period, and marks every block that
            // holds any reference.
            foreach (var day in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        if (block.Phonograms.Count > 0)
                        {
                            modifiedBlocks.Add(block);
                        }
                    }
                }
            }
        }

        public void SetMediaPlanAllModified()
        {
            var scheduleItems = this.MediaPlan.ScheduleItems;
            foreach (var day in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        // Only blocks holding at least one reference of this plan are marked.
                        if (block.Phonograms.Count == 0) continue;

                        foreach (var phRef in block.Phonograms)
                        {
                            if (phRef.Value.MediaPlan.Id == this.MediaPlan.Id)
                            {
                                modifiedBlocks.Add(block);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Позволяет сохранить все изменённые блоки. Порядок операций - вставка, обновление, удаление
        /// </summary>
        public void SaveChanges(bool update_replacement_pos = true)
        {
            // The steps run in order. Modified blocks are written, then invalid positions are
            // deleted and the grid's block store is cleared, then ChangesSaved is raised and the
            // modified set is emptied.
            mediaGrid.SaveBlocks(mediaPlan.Id, modifiedBlocks, update_replacement_pos);
            if (invalidBlocksRemoved.Count > 0)
            {
                RemoveInvalidBlocks(invalidBlocksRemoved);
                invalidBlocksRemoved.Clear();
                MediaGrid.ClearBlocks();
            }
            if (ChangesSaved != null)
            {
                ChangesSaved(this, EventArgs.Empty);
            }
            modifiedBlocks.Clear();
        }

        public void RejectChanges()
        {
            // Each modified block goes back to its loaded state. Changed is raised only if
            // something was actually undone.
            foreach (GridBlock block in modifiedBlocks)
                mediaGrid.RestoreBlock(block);
            invalidBlocksRemoved.Clear();
            if (Changed != null && (modifiedBlocks.Count > 0))
                Changed(this, EventArgs.Empty);
            modifiedBlocks.Clear();
        }

        public bool ContainsModifiedBlocks()
        {
            return modifiedBlocks.Count > 0;
        }

        #endregion

        #region Size

        public int GetVisibleRowsCount()
        {
            int result = 0;
            // Each count calls RowVisible or ColumnVisible, which scan the whole row or column.
            for (int i = 0; i < RowsCount; ++i)
            {
                if (RowVisible(i))
                    ++result;
            }
            return result;
        }

        public int GetVisibleColumnsCount()
        {
            int result = 0;
            for (int i = 0; i < ColumnsCount; ++i)
            {
                if (ColumnVisible(i))
                    ++result;
            }
            return result;
        }

        #endregion

        public DateTime GetColumnDate(int column)
        {
            return Begin.AddDays(column);
        }

        public decimal GetCost(int row, int column)
        {
            // Without an editor or a block the cost is zero and nothing is cached.
            if (mediaPlanEditor == null)
                return decimal.Zero;
            var block = GetBlock(column, row);

            if (block == null)
                return decimal.Zero;

            decimal result;
            if (!costs.TryGetValue(block, out result))
            {
                result = mediaPlanEditor.GetBlockPureCost(block);
                costs[block] = result;
            }

            return result;
        }

        #region IMediaPlanSource Members
        object IMediaPlanSource.GetIDOfCell(CellLocation location)
        {
            try
            {
                // Hidden cells and any exception give a new plain object. GetLocationByID cannot
                // cast that back to CellID, so it maps to CellLocation.Empty.
                if (!ColumnVisible(location.Column) || !RowVisible(location.Row))
                    return new object();
                return new CellID(beginDate.AddDays(location.Column), rows.Keys[location.Row]);
            }
            catch { }
            return new object();
        }

        CellLocation IMediaPlanSource.GetLocationByID(object id)
        {
            try
            {
                // Maps a saved identity back to current indices after a rebuild. A vanished row
                // (IndexOfKey returns -1), a day outside the period or a hidden cell gives Empty.
                var cellId = (CellID)id;
                int day = (cellId.Date - beginDate).Days;
                int row = rows.IndexOfKey(cellId.RowInfo);

                if (day < 0 || row < 0 || day >= ColumnsCount)
                    return CellLocation.Empty;

                if (!ColumnVisible(day) || !RowVisible(row))
                    return CellLocation.Empty;

                return new CellLocation(row, day);
            }
            catch
            {

            }
            return CellLocation.Empty;
        }

        public bool IsVisible(int row, int column)
        {
            // The bounds are checked before the visibility scans, which would otherwise index
            // outside rows and cells.
            return row >= 0 && row < RowsCount && column >= 0 && column < ColumnsCount && ColumnVisible(column) && RowVisible(row);
        }

        #endregion

        /// <summary>
        /// Выполняет action для каждого блока отображаемого периода
        /// </summary>
        /// <param name="action"></param>
        public void ForEachBlock(Action<GridBlock> action)
        {
            // Each day list is released after its blocks are visited, so the action must not keep
            // the list.
            foreach (var day in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        action(block);
                    }
                }
            }
        }

        public void ForEachMediaPlanBlock(Action<GridBlock> action)
        {
            // Uses the plan's own date range, which may differ from the view period.
            foreach (var day in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        action(block);
                    }
                }
            }
        }

        public int GetPhonogramsTotal(bool allPhonograms)
        {
            var count = 0;
            // Goes through GetPhonograms, so it follows the same version and schedule filtering.
            ForEachBlock(block => count += GetPhonograms(block, allPhonograms).Count);
            return count;
        }

        /// <summary>
        /// Освобождает списки блоков тех дней, в которых нет изменённых блоков
        /// </summary>
        void UnlockUnusedDays()
        {
            // Runs through the queue once. Each day list is taken from the front, and it goes to
            // the back if its date has a modified block, otherwise it is disposed. Example: lists
            // for days 1, 2 and 3 with a change on day 2 leave only day 2's list.
            Set<DateTime> modifiedDates = new Set<DateTime>();
            foreach (GridBlock block in modifiedBlocks)
                modifiedDates.Add(block.Date);
            int count = disposeList.Count;
            for (int i = count; i > 0; --i)
            {
                GridBlockList block = disposeList.First.Value;
                disposeList.RemoveFirst();
                if (modifiedDates.Contains(block.Date))
                {
                    disposeList.AddLast(block);
                }
                else
                {
                    block.Dispose();
                }
            }
        }

        public bool CheckInUse(Phonogram ph)
        {
            foreach (var day in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        // Matches any version of this plan's phonogram by plan number.
                        foreach (Phonogram phRef in block.Phonograms.Items)
                        {
                            if (ph.MediaPlan == phRef.MediaPlan && ph.PlanNumber == phRef.PlanNumber)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool CheckInUse(Phonogram ph, int version)
        {
            foreach (var day in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                using (GridBlockList day_blocks = mediaGrid[day])
                {
                    foreach (var block in day_blocks)
                    {
                        foreach (Phonogram phRef in block.Phonograms.Items)
                        {
                            if (ph.MediaPlan == phRef.MediaPlan && ph.PlanNumber == phRef.PlanNumber)
                            {
                                // Also requires a reference to this exact phonogram object at the
                                // given version.
                                var phReference =
                                    block.Phonograms.FindReference(phRef1 => phRef1.Value == ph && phRef1.Version == version);
                                if (phReference != null)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public void ArrangeInvalidBlocks(PhonogramArrangeType arrangeType, ref List<string> messages)
        {
            var days = MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate);

            foreach (var date in days)
            {
                using (GridBlockList day_blocks = mediaGrid[date])
                {
                    // копия списка, так как исходный список меняется при переносе спотов
                    var dayBlocksCopy = new List<GridBlockList.InvalidSpotInfo>();
                    dayBlocksCopy.AddRange(day_blocks.InvalidPhonograms);

                    foreach (var info in dayBlocksCopy)
                    {
                        // если блоки не удаляли, то лечим
                        if (!invalidBlocksRemoved.Contains(info.Spot.Id))
                        {
                            ArrangeLostPhonogram(info, arrangeType, ref messages);
                        }
                    }
                }
            }

            // Moved spots change totals and costs, so all caches and cost listeners are refreshed
            // once at the end.
            this.OnMetadataChanged(EventArgs.Empty);
            this.OnCostChanged(EventArgs.Empty);
            this.OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Переносит потерянную фонограмму в подходящий блок того же дня
        /// </summary>
        /// <param name="info"></param>
        /// <param name="arrangeType"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        bool ArrangeLostPhonogram(GridBlockList.InvalidSpotInfo info, PhonogramArrangeType arrangeType, ref List<string> messages)
        {
            // не трогаем чужие фонограммы
            if (info.Spot.Value.MediaPlan != this.mediaPlan)
                return true;

            // Other plans' spots, and the Delete arrangement, count as handled without moving
            // anything.
            if (arrangeType == PhonogramArrangeType.Delete)
                return true;

            var dayBlocks = this.MediaGrid[info.SpotDate];
            GridBlock bestBlock = null;

            // не смогли найти ни одного подходящего блока
            if ((bestBlock = this.GetTheBestBlock(dayBlocks, info, arrangeType)) == null)
            {
                messages.Add(string.Format(Resources.AlertCantArrangePhonogram, info.Spot.Value.Text, info.SpotDate
                    , info.Spot.Value.MediaPlan.Network.Name, info.Spot.Value.MediaPlan.Name));
                return false;
            }

            // добавляем в выбранный блок, помечаем модифицированным
            info.Spot.BlockId = bestBlock.Id;
            bestBlock.Phonograms.Add(info.Spot);
            modifiedBlocks.Add(bestBlock);
            this.MediaGrid.ResetCache();

            return true;
        }

        GridBlock GetTheBestBlock(GridBlockList dayBlocks, GridBlockList.InvalidSpotInfo info, PhonogramArrangeType arrangeType)
        {
            if (arrangeType == PhonogramArrangeType.MoveForward)
            {
                // Forward moves take the first block of the same type that starts strictly after
                // the spot's time, or null.
                return dayBlocks.FirstOrDefault(x => x.Type == info.BlockType && x.DateTime > info.SpotDate);
            }
            else
            {
                GridBlock retVal = null;

                // The scan runs through same-type blocks in list order, and each earlier block
                // replaces the candidate. At the first block at or after the spot's time, it
                // returns whichever of the two is closer, ties going to the later block. Example:
                // spot 10:05 with blocks 09:50, 10:00, 10:20 picks 10:00 (300 s against 900 s).
                for (int i = 0; i < dayBlocks.Count; ++i)
                {
                    var block = dayBlocks[i];
                    if (block.Type == info.BlockType)
                    {
                        var diff = (block.DateTime - info.SpotDate).TotalSeconds;

                        if (retVal == null)
                        {
                            retVal = block;
                        }
                        // блок раньше времени спота - запоминаем его как ближайший
                        else if (diff < 0)
                        {
                            retVal = block;
                        }
                        else
                        {
                            // выбираем ближайший из двух
                            var retDiff = Math.Abs((retVal.DateTime - info.SpotDate).TotalSeconds);
                            var thisDiff = Math.Abs(diff);

                            if (retDiff >= thisDiff)
                            {
                                return block;
                            }
                            else
                            {
                                return retVal;
                            }
                        }
                    }
                }

                return retVal;
            }
        }

        public bool ShowAir
        {
            get
            {
                return showAir;
            }
            set
            {
                // Air mode changes the markers GetCellTrailers produces, so the whole grid is
                // redrawn.
                showAir = value;
                OnChanged(EventArgs.Empty);
            }
        }

        internal void AddPhonograms(IEnumerable<Phonogram> phonograms)
        {
        }

        #region IDisposable Members

        // Используем только когда нужно освободить память, так как эти данные могут скоро понадобиться
        public void Dispose()
        {
            // Releases everything the view caches: the recycle snapshots, the grid caches and
            // stored blocks, the conflict and cost maps, and every held day list. cells becomes
            // null, so SetPeriod must rebuild the view before cells are read again.
            RecycleList.Clear();
            mediaGrid.ResetCache();
            mediaGrid.ClearBlocks();

            conflicts.Clear();
            costs.Clear();

            foreach (var x in disposeList)
            {
                x.Dispose();
            }
            disposeList.Clear();
            
            cells = null;
        }

        #endregion

        public string GetRightBottomText(int column)
        {
            // Количество
            if (column == 0)
            {
                int count = 0;
                for (int i = 0; i < RowsCount; i++)
                {
                    // Кэшированные данные
                    count += GetRowCount(i);
                }
                return count.ToString();
            }
            //Стоимость
            if (column == 1)
            {
                decimal sum = 0;
                for (int i = 0; i < RowsCount; i++)
                {
                    // Кэшированные данные
                    sum += GetRowCost(i);
                }
                return sum.ToString("N2");
            }

            throw new ArgumentException("column");
        }

        public ReferenceSet<Phonogram>.ReferenceItem GetSpotRefrence(int row, int column, PhonogramRelease release)
        {
            ReferenceSet<Phonogram>.ReferenceItem refItem = null;

            var videoblock = GetBlock(column, row);
            if (videoblock == null) return null;
            var references = videoblock.Phonograms;
            if (references == null) return null;

            //если в блоке запрещено несколько одинаковых спотов, номер ссылки не учитывается
            var settings = this.MediaGrid.Component.Settings;
            // When duplicate spots are disallowed, the phonogram object and version identify the
            // reference. Otherwise the reference number must match as well.
            refItem = references.FindReference(phRef =>
                settings.SeveralSpotsInBlock == ConflictWorkType.Disallow ?
                    ReferenceEquals(phRef.Value, release.Phonogram) && phRef.Version == release.Version
                    : phRef.Number == release.ReferenceItemNumber && ReferenceEquals(phRef.Value, release.Phonogram) && phRef.Version == release.Version
                );

            return refItem;
        }

        public void SetSpotBonusState(int row, int column, ReferenceSet<Phonogram>.ReferenceItem phRef, bool state)
        {
            // SetBonusState's result is not checked, so a snapshot and a block event follow every
            // call that finds the block.
            if (phRef == null) return;

            var block = GetBlock(column, row);
            if (block == null) return;
            SetBonusState(block, phRef, state);

            AddSpotStateToRecycle(row, column, phRef);

            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        public void SetBlockModify(int row, int column)
        {
            // Marks the block for saving and clears its caches through OnBlockChanged, without
            // changing any spot.
            OnBlockChanged(new MediaBlockEventArgs(row, column));
        }

        public void SetSpotBonusState(int row, int column, PhonogramRelease ph, bool state, bool refreshAll)
        {
            var phRef = GetSpotRefrence(row, column, ph);
            if (phRef == null) return;
            SetSpotBonusState(row, column, phRef, state);

            if (refreshAll)
                RefreshAll();
        }

        public bool SetSpotPlacement(int row, int column, ReferenceSet<Phonogram>.ReferenceItem phRef, TrailerPlacementMethod placement)
        {
            // A placement change can change spot order, so the block is re-sorted after the
            // snapshot. Re-sorting raises its own block event, and another follows.
            if (!SetPlacement(GetBlock(column, row), phRef, placement))
            {
                return false;
            }

            AddSpotStateToRecycle(row, column, phRef);

            SortTrailers(row, column);

            OnBlockChanged(new MediaBlockEventArgs(row, column));

            return true;
        }

        public void SetSpotPlacement(int row, int column, PhonogramRelease ph, TrailerPlacementMethod placement, bool refreshAll)
        {
            var phRef = GetSpotRefrence(row, column, ph);
            if (phRef == null) return;            
            if(!SetSpotPlacement(row, column, phRef, placement))
            {
                return;
            }

            if (refreshAll)
                RefreshAll();
        }

        bool HardSpotUpdate(ReferenceSet<Phonogram>.ReferenceItem phRef, int row, int column)
        {
            // The reference is replaced by a fresh clone added first. The old one is then removed
            // through RemoveTrailer at toVersion, which logs and refreshes the cell.
            GridBlock block = GetBlock(column, row);
            if (block == null)
                return false;
            
            ReferenceSet<Phonogram>.ReferenceItem differentialRef = CloneSpot(phRef);
            differentialRef.BlockId = block.Id;
            block.Phonograms.Add(differentialRef);
            RemoveTrailer(row, column, phRef.Value, this.toVersion);
            return true;
        }

        private void AddSpotStateToRecycle(int row, int column, ReferenceSet<Phonogram>.ReferenceItem phRef)
        {
            // Спот ещё не сохранён в БД
            if(phRef.Id < 0) return;
            // There is at most one snapshot per cell and reference: a match on row, column,
            // reference id, phonogram id and plan is replaced by the newer state.
            int index
                = RecycleList.FindIndex(
                    spotData =>
                    spotData.Row == row && spotData.Column == column && spotData.Id == phRef.Id &&
                    spotData.Spot.Id == phRef.Value.Id && spotData.Spot.MediaPlan == phRef.Value.MediaPlan);
            if (index != -1)
                RecycleList[index] = new RecycleSpotData(row, column, phRef);
            else
                RecycleList.Add(new RecycleSpotData(row, column, phRef));
        }

        private void RestoreSpotStates()
        {
            if (RecycleList.Count == 0)
                return;
            for (int col = 0; col < ColumnsCount; col++)
            {
                for (int row = 0; row < RowsCount; row++)
                {
                    GridBlock block = GetBlock(col, row);
                    if (block == null) continue;
                    foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                    {
                        // The match here also requires the version to agree. Private parameters
                        // from the snapshot are added on top of those already loaded.
                        RecycleSpotData spotData =
                            RecycleList.Find(
                                phd =>
                                phd.Row == row && phd.Column == col && phd.Id == phRef.Id && phd.Spot.Id == phRef.Value.Id
                                && phd.Spot.MediaPlan == phRef.Value.MediaPlan && phd.Version == phRef.Version);
                        if (spotData != null)
                        {
                            phRef.PublicParams = spotData.PublicParams;
                            foreach (KeyValuePair<int, PositionAttribute> element in spotData.Parameters)
                                phRef.AddPrivateParam(element.Key, element.Value);
                        }
                    }
                }
            }
        }

        public List<short> GetModifiedBlocksSpotNumbers()
        {
            List<short> result = new List<short>();
            // Collects this plan's plan numbers from every reference in the modified blocks, in
            // all versions, duplicates included.
            foreach (GridBlock block in this.modifiedBlocks)
            {
                foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
                {
                    if (phRef.Value.MediaPlan.Id == MediaPlan.Id)
                        result.Add(phRef.Value.PlanNumber);
                }
            }
            return result;
        }

        public void UpdateGrid()
        {
            // Resets the view to the plan's full date range, without a progress display.
            SetPeriod(MediaPlan.BeginDate, MediaPlan.EndDate, false);
        }

        public SpotStatistics GetSpotStatistics(Phonogram spot)
        {
            var result = new SpotStatistics();
            for (int col = 0; col < ColumnsCount; col++)
            {
                int count = 0;
                for (int row = 0; row < RowsCount; row++)
                {
                    GridBlock block = GetBlock(col, row);
                    if (block != null)
                    {
                        // Counts this plan's references at CurrentVersion that either match the
                        // spot's Id (when that Id is non-zero) or have its PlanNumber. Example: 3,
                        // 0 and 2 matches on three days give SpotsCount 5 and DaysCount 2.
                        var c = block.Phonograms.Count(x => (spot.Id != 0 && x.Value.Id == spot.Id || x.Value.PlanNumber == spot.PlanNumber)
                                    && x.Value.MediaPlan == MediaPlan && x.Version == CurrentVersion);
                        result.SpotsCount += c;
                        count += c;
                    }
                }
                if (count > 0)
                    ++result.DaysCount;
            }
            return result;
        }

        /// <summary>
        /// A flags enum: All is zero and so always tests as present, and Bonused narrows the count.
        /// </summary>
        [Flags()]
        public enum SpotsCountFlags
        {
            All = 0,

            /// <summary>
            /// Учитывать только споты с бонусностью.
            /// </summary>
            Bonused = 1
        }

        /// <summary>
        /// Подсчитывает количество спотов (все или только бонусные)
        /// </summary>
        /// <param name="flags">Флаг фильтра для количества спотов(бонусные или все)</param>
        /// <returns>Количество спотов</returns>
        public int GetSpotsCount(MediaGridView.SpotsCountFlags flags)
        {
            // Counts this plan's references at CurrentVersion over every cell, optionally only
            // those marked bonus.
            int count = 0;

            for (int i = 0; i < this.ColumnsCount; i++)
            {
                for (int j = 0; j < this.RowsCount; j++)
                {
                    var block = this.GetBlock(i, j);
                    if (block == null) continue;

                    var spots = block.Phonograms.FindAll(phRef =>
                    {
                        // A private parameter for this plan's schedule overrides the public bonus
                        // flag, and a null bonus counts as not bonus.
                        bool? bonus = phRef.PublicParams.Bonus;
                        if (phRef.ContainsPrivateParam(this.mediaPlan.Schedule.Id))
                        {
                            bonus = phRef[this.mediaPlan.Schedule.Id].Bonus;
                        }

                        //Фильтр подсчета количества спотов с бонусностью
                        if (flags.HasFlag(MediaGridView.SpotsCountFlags.Bonused))
                        {
                            if (bonus == null || bonus == false)
                                return false;
                        }
                        return phRef.Version == this.CurrentVersion &&
                               phRef.Value.MediaPlan == this.mediaPlan;
                    });

                    if (spots != null)
                    {
                        count += spots.Count;
                    }
                }
            }

            return count;
        }

        public Dictionary<Phonogram, int> GetAllBonusCountForPhonograms()
        {
            var dicPhonogramAndCount = new Dictionary<Phonogram, int>();

            for (int i = 0; i < this.ColumnsCount; i++)
            {
                for (int j = 0; j < this.RowsCount; j++)
                {
                    var block = this.GetBlock(i, j);
                    if (block == null) continue;

                    // Per block, counts this plan's bonus references at CurrentVersion. The
                    // block's count is added under the phonogram of its first such reference.
                    var spots = block.Phonograms.FindAll(phRef =>
                                                            {
                                                                bool? bonus = phRef.PublicParams.Bonus;
                                                                if (phRef.ContainsPrivateParam(this.mediaPlan.Schedule.Id))
                                                                {
                                                                    bonus = phRef[this.mediaPlan.Schedule.Id].Bonus;
                                                                }
                                                                return (bonus ?? false) && (phRef.Version == this.CurrentVersion &&
                                                                                            phRef.Value.MediaPlan == this.mediaPlan);
                                                            }
                                );

                    if (spots.Count == 0) continue;

                    var key = spots[0].Value;

                    if (!dicPhonogramAndCount.ContainsKey(key))
                        dicPhonogramAndCount.Add(key, 0);

                    dicPhonogramAndCount[key] += spots.Count;
                }
            }

            return dicPhonogramAndCount;
        }

    }
}
