/*
 * Presents a date range of an advertising schedule as a grid of days by time slots, and edits the
 * spots placed in it. BuildView loads each day's blocks, gathers one row per distinct slot time
 * and block type, and fills the cells array column by column with the matching blocks. The add,
 * insert, move and remove methods check the target block, change its phonogram list, refresh sort
 * positions, write a log entry, re-sort the block and mark it changed. Changed blocks collect in
 * one set, which SaveChanges writes out and then clears. The status filter decides which spots
 * count toward block occupancy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using Wintellect.PowerCollections;

namespace MediaPlanner
{
    public class AdvertisingGridView : GridViewBase
    {
        /// <summary>
        /// Row key. CompareTo orders by time of day first and block type second, so the SortedList
        /// of rows runs in time order and two block types at the same time get separate rows.
        /// </summary>
        struct RowInfo: IComparable<RowInfo>
        {
            public readonly TimeSpan Time;
            public readonly GridBlockType BlockType;

            public RowInfo(TimeSpan time, GridBlockType blockType)
            {
                Time = time;
                BlockType = blockType;
            }

            public override int GetHashCode()
            {
                return Time.GetHashCode() ^ BlockType.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                RowInfo info = (RowInfo)obj;
                return Time == info.Time && BlockType == info.BlockType;
            }

            public int CompareTo(RowInfo other)
            {
                int timeCmp = Time.CompareTo(other.Time);
                if (timeCmp != 0) return timeCmp;
                return BlockType.CompareTo(other.BlockType);
            }
        }        

        public event GridBlockUpdate BlockChanged;       

        #region Свойства объекта

        /// <summary>
        /// Blocks changed since the last SaveChanges. Because this is a set, a block edited several
        /// times is listed once.
        /// </summary>
        private Set<GridBlock> modifiedBlocks = new Set<GridBlock>();
        /// <summary>
        /// Statuses whose spots count toward block occupancy. When the list is empty,
        /// GetPhonogramsDuration counts nothing.
        /// </summary>
        private List<MediaPlanStatus> gridBlockFilter = new List<MediaPlanStatus>();

        private MediaPlanner.ObjectModel.IAdvertisingScheduleEditor scheduleEditor;
        private DateTime beginDate;
        private DateTime endDate;
        /// <summary>
        /// One row per distinct (time, block type) pair seen on any loaded day, kept sorted by
        /// RowInfo.CompareTo. A row's index here is the second index into cells.
        /// </summary>
        private SortedList<RowInfo, MediaPlanRow> rows;
        private BlockOccupationType blockOccupationType;

        public AdvertisingGridView(
            MediaPlanner.ObjectModel.IAdvertisingScheduleEditor editor,
            MediaGrid grid, DateTime begin, DateTime end,
            int version)
        {
            this.scheduleEditor = editor;
            this.mediaGrid = grid;
            this.Begin = begin;
            this.End = end;
            this.CurrentVersion = 1;            

            // Loading and layout happen in the constructor. If the load fails, rows stays empty.
            BuildView(version);
        }

        #endregion

        #region Implementation

        public override MediaPlanner.ObjectModel.Schedule Schedule
        {
            get { return this.MediaGrid.Schedule; }
        }

        public DateTime Begin
        {
            get { return beginDate; }
            // Only the date part is kept, so ColumnsCount counts whole days.
            private set { beginDate = value.Date; }
        }

        public DateTime End
        {
            get { return endDate; }
            private set { endDate = value.Date; }
        }

        public IList<MediaPlanRow> Rows
        {
            get { return rows.Values; }
        }

        public int ColumnsCount
        {
            // Inclusive day count. A begin on day 1 and an end on day 7 differ by 6 days, plus 1
            // gives 7 columns; equal dates give 1 column.
            get { return ((TimeSpan)(this.endDate - this.beginDate)).Days + 1; }
        }

        public int RowsCount
        {
            get { return rows.Count; }
        }

        public BlockOccupationType BlockOccupationType
        {
            get { return blockOccupationType; }
            set { blockOccupationType = value; }
        }

        /// <summary>
        /// Enabling adds the status without checking for duplicates, and List.Remove takes out only
        /// one occurrence. Enabling twice and disabling once therefore leaves the status counted.
        /// </summary>
        public void UpdateStatusFilter(MediaPlanStatus status, bool enable)
        {
            if (enable)
                gridBlockFilter.Add(status);
            else
                gridBlockFilter.Remove(status);
        }

        public bool ContainsStatusFilter(MediaPlanStatus status)
        {
            return gridBlockFilter.Contains(status);
        }

        /// <summary>
        /// Returns false, without building cells, when the grid cannot load the range.
        /// </summary>
        private bool BuildView(int version)
        {
            rows = new SortedList<RowInfo, MediaPlanRow>();

            //Загружаем расписание
            if (!mediaGrid.LoadBlocks(beginDate, endDate, version, false, false))
                return false;

            //Собираем временные слоты
            foreach (DateTime date in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                // First pass: each block of each day is sorted and adds a row for its (offset,
                // type) pair. The first block seen for a pair sets that row's begin, end, type
                // label and fail flag.
                GridBlockList blocks = mediaGrid[date];
                foreach (GridBlock block in blocks)
                {
                    //sorting spots
                    SortSpots(block);

                    RowInfo info = new RowInfo(block.DayOffset, block.Type);
                    if (!rows.ContainsKey(info))
                        rows[info] = GridBlockToRow(block);
                }
            }

            //Реализуем таблицу
            cells = new GridBlock[ColumnsCount, RowsCount];
            int loadedDays = 0;
            foreach(DateTime date in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                using (GridBlockList blocks = mediaGrid[date])
                {
                    int blockI = 0;
                    int rowI = 0;

                    // Merge walk over the day's blocks and the sorted rows; it relies on the day's
                    // blocks coming in ascending DayOffset order. Example: rows (10:00,A),
                    // (10:00,B), (11:00,A) and blocks (10:00,B), (11:00,A). At row 0 the time
                    // matches but the type does not, so the row advances; row 1 matches and takes
                    // block 0; row 2 takes block 1.
                    while (blockI < blocks.Count && rowI < rows.Count)
                    {
                        TimeSpan blockTime = blocks[blockI].DayOffset;
                        TimeSpan rowTime = rows.Keys[rowI].Time;

                        // Whichever side is behind in time advances. On equal times only a
                        // matching type fills a cell; otherwise the row moves on.
                        if (blockTime < rowTime)
                        {
                            blockI++;
                        }
                        else if (blockTime > rowTime)
                        {
                            rowI++;
                        }
                        else
                        {
                            if (blocks[blockI].Type == rows.Keys[rowI].BlockType)
                                cells[loadedDays, rowI++] = blocks[blockI++];
                            else
                                rowI++;
                        }
                    }

                    // The column index advances once per day, even for a day with no blocks, so
                    // columns stay aligned with dates.
                    loadedDays++;
                }
            }
            return true;
        }

        /// <summary>
        /// Re-applies the spot ordering to every cell. SortSpots ignores null cells.
        /// </summary>
        private void SortAllBlocks()
        {
            for (int i = 0; i < ColumnsCount; i++)
            {
                for (int j = 0; j < RowsCount; j++)
                {
                    SortSpots(GetBlock(i, j));
                }
            }
        }

        /// <summary>
        /// Builds a row header from a block. The end is the begin time of day plus the block's
        /// Duration read as milliseconds, so 10:00 with 180000 gives 10:03.
        /// </summary>
        private MediaPlanRow GridBlockToRow(GridBlock block)
        {
            TimeSpan begin = block.GetBeginTime().TimeOfDay;
            TimeSpan end = begin + TimeSpan.FromMilliseconds(block.Duration);
            return new MediaPlanRow(begin, end, MediaPlannerUtils.GridBlockTypeToString(block.Type), IsBlockFail(block));
        }

        /// <summary>
        /// Largest phonogram count among the column's blocks, counting every spot whatever the
        /// status filter. Returns 0 for a column with no blocks.
        /// </summary>
        public int GetMaxSpotsCountInColumn(int columnNumber)
        {
            int result = 0;
            for (int i = 0; i < RowsCount; i++)
            {
                GridBlock block = GetBlock(columnNumber, i);
                if (block != null)
                    result = block.Phonograms.Count > result ? block.Phonograms.Count : result;
            }
            return result;
        }

        /// <summary>
        /// Sums durations in milliseconds for spots whose media plan status is enabled in the
        /// filter. A spot with Duration 0 takes the component's default for its template; otherwise
        /// its Duration is multiplied by 1000, so 30 becomes 30000.
        /// </summary>
        public override int GetPhonogramsDuration(IEnumerable<Phonogram> phonograms, bool checkForTariffication = false)
        {                        
            int result = 0;
            foreach (Phonogram phonogram in phonograms)
            {
                if (ContainsStatusFilter(phonogram.MediaPlan.Status))
                {
                    result += phonogram.Duration == 0 ?
                        MediaPlannerControlHelper.GetDefaultSpotDuration(this.MediaGrid.Component, phonogram.Type.Template) :
                        phonogram.Duration * 1000;
                }
            }

            return result;
        }

        /// <summary>
        /// Occupied and free time of a block in whole seconds. Both are 0 for a null block.
        /// </summary>
        public BlockDuration GetPhonogramsDuration(GridBlock gridBlock)
        {
            BlockDuration bDuration = new BlockDuration();
            if (gridBlock == null)
                return bDuration;

            // A fixed amount of static block time for the network, added to every block's
            // occupation.
            int staticBlockDuration = MediaPlanUtils.GetStaticBlockValue(this.MediaGrid.Network.Id, new List<StaticBlock>(this.MediaGrid.Component.Settings.StaticSpotsInBlock.ToArray()));

            // With the static-spots check on, the block's RunTime is used. When that is 0, or the
            // check is off, the filtered spot durations are summed instead.
            int phonogramsDuration = this.MediaGrid.Component.Settings.UseStaticSpotsInBlockCheck ? gridBlock.RunTime : 0;
            if (phonogramsDuration == 0)
            {
                phonogramsDuration = GetPhonogramsDuration(gridBlock.Phonograms.Items);                                                                                    
            }                        
            phonogramsDuration += staticBlockDuration;
                        
            // Integer division truncates. A 60000 ms block with 45500 ms used gives occupation 45
            // and free 14; an overfilled block gives a negative free value.
            bDuration.occupation = phonogramsDuration / 1000;
            bDuration.free = (gridBlock.Duration - phonogramsDuration) / 1000;        

            return bDuration;
        }

        /// <summary>
        /// Returns true as soon as any block in the range holds a reference with the same media
        /// plan, plan number and id as ph. Each day's block list is disposed after it is scanned.
        /// </summary>
        public bool CheckInUse(Phonogram ph)
        {
            foreach (DateTime date in MediaPlannerUtils.EachDay(beginDate, endDate))
            {
                using (GridBlockList blocks = mediaGrid[date])
                {
                    foreach (GridBlock block in blocks)
                    {
                        var findReference = block.Phonograms.FindReference(phRef =>
                            phRef.Value.MediaPlan == ph.MediaPlan &&
                            phRef.Value.PlanNumber == ph.PlanNumber &&
                            phRef.Value.Id == ph.Id);

                        if (findReference != null)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The base check runs first, then the block's own check decides. Any message it returns is
        /// sent as an alert, both on refusal and as a warning when the spot is still allowed.
        /// </summary>
        public override bool CanAddSpot(GridBlock dest, ReferenceSet<Phonogram>.ReferenceItem newPhonogram)
        {
            if (!base.CanAddSpot(dest, newPhonogram))
                return false;

            MediaPlannerComponentSettings settings = mediaGrid.Component.Settings;

            string message;
            if (!dest.CanAddSpot(newPhonogram, settings, AllowAddToOverflowBlock, CheckedDisallowDuplicateAttributesIds, Schedule.Id, out message))
            {
                mediaGrid.Component.SendAlert(message);

                return false;
            }
            else if (!string.IsNullOrEmpty(message))
            {
                mediaGrid.Component.SendAlert(message);
            }

            return true;
        }

        /// <summary>
        /// Returns the phonogram with the given plan number from the media plan currently selected
        /// in the editor. Returns null when no plan is selected or no number matches.
        /// </summary>
        public override Phonogram GetPhonogram(int number)
        {
            MediaPlan mediaPlan = scheduleEditor.GetSelectedMediaPlan();
            if (mediaPlan == null)
                return null;
            return mediaPlan.Phonograms.FirstOrDefault(x => x.PlanNumber == number);
        }

        /// <summary>
        /// Same steps as AddSpot, but places the new reference at insert_pos. The reference gets a
        /// fresh number within the block and version 1, and its position attributes are attached
        /// before CanAddSpot so the check sees them.
        /// </summary>
        private bool InsertSpot(GridBlock block, int insert_pos, Phonogram spot, PositionAttribute attribs = null)
        {
            if (block == null || spot == null)
                return false;

            var newSpotRef = new ReferenceSet<Phonogram>.ReferenceItem(spot, block.Id, block.DayOffset, block.Phonograms.GetNewNumber());
            newSpotRef.Version = 1;

            CreatePositionAttributeByTemplate(newSpotRef, attribs);

            if (!CanAddSpot(block, newSpotRef))
                return false;

            block.Phonograms.Insert(insert_pos, newSpotRef);
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);

            // Any error while building or writing the log entry is swallowed, so the insertion
            // stands even if logging fails.
            try
            {
                var mpl = newSpotRef.Value.MediaPlan;

                StringBuilder sblg = new StringBuilder();
                sblg.AppendFormat("@ Insert spot to grid @ Mediaplan={0}({1}), ", mpl.Id, mpl.Name);
                sblg.AppendFormat("Contractor={0}({1}), ", mpl.Covenantee.Id, mpl.Covenantee.Name);
                sblg.AppendFormat("Spot={0}({1}), ", newSpotRef.Value.Id, newSpotRef.Value.Text);
                sblg.AppendFormat("Position={0}, ", block.DateTime.ToString());
                sblg.AppendFormat("PlacementMethod={0}", newSpotRef.Value.PlacementMethod);
                mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.ADD_SPOT_TO_ADVERTISING_SCHEDULE);
            }
            catch { }

            // Re-sorting and marking the block changed come last, so BlockChanged handlers see the
            // final order.
            SortSpots(block);
            SetChangedBlock(block);

            return true;
        }

        /// <summary>
        /// Appends a new reference to spot at the end of block. Returns false for null arguments or
        /// when CanAddSpot refuses, leaving the block unchanged.
        /// </summary>
        public bool AddSpot(GridBlock block, Phonogram spot, PositionAttribute attribs = null)
        {
            if (block == null || spot == null)
                return false;

            var newSpotRef = new ReferenceSet<Phonogram>.ReferenceItem(spot, block.Id, block.DayOffset, block.Phonograms.GetNewNumber());
            newSpotRef.Version = 1;

            CreatePositionAttributeByTemplate(newSpotRef, attribs);

            if (!CanAddSpot(block, newSpotRef))
                return false;

            block.Phonograms.Add(newSpotRef);
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);

            try
            {
                var mpl = newSpotRef.Value.MediaPlan;

                StringBuilder sblg = new StringBuilder();
                sblg.AppendFormat("@ Add spot to grid @ Mediaplan={0}({1}), ", mpl.Id, mpl.Name);
                sblg.AppendFormat("Contractor={0}({1}), ", mpl.Covenantee.Id, mpl.Covenantee.Name);
                sblg.AppendFormat("Spot={0}({1}), ", newSpotRef.Value.Id, newSpotRef.Value.Text);
                sblg.AppendFormat("Position={0}, ", block.DateTime.ToString());
                sblg.AppendFormat("PlacementMethod={0}", newSpotRef.Value.PlacementMethod);
                mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.ADD_SPOT_TO_ADVERTISING_SCHEDULE);
            }
            catch { }

            SortSpots(block);
            SetChangedBlock(block);

            return true;
        }

        /// <summary>
        /// Builds position attributes for the current schedule from attribs. When attribs is null
        /// it uses defaults: the spot's own placement, no bonus, sort position 0 and no discounts.
        /// </summary>
        private void CreatePositionAttributeByTemplate(ReferenceSet<Phonogram>.ReferenceItem spotRef, PositionAttribute attribs = null)
        {
            PositionAttribute privateParam = new PositionAttribute()
            {
                ScheduleId = this.MediaGrid.Schedule.Id,
                Placement = attribs != null ? attribs.Placement : spotRef.Value.PlacementMethod,
                Bonus = attribs != null ? attribs.Bonus : false,
                SortPosition = attribs != null ? attribs.SortPosition : 0,
                DiscountsIdentifiers = attribs != null ? attribs.DiscountsIdentifiers : new List<int>()
            };

            // Federal plans, and multi-local plans on a federal schedule, store the attributes as
            // public parameters, replacing any already there. Other spots get a private entry
            // keyed by this schedule id, and an existing entry is left untouched.
            if (spotRef.Value.MediaPlan.PlanType == MediaPlanType.Federal ||
                (spotRef.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal &&
                spotRef.Value.CurrentSchedule.IsFederalSchedule))
            {
                spotRef.PublicParams = privateParam;
            }
            else
            {
                if (!spotRef.ContainsPrivateParam(this.MediaGrid.Schedule.Id))
                    spotRef.AddPrivateParam(this.MediaGrid.Schedule.Id, privateParam);
            }
        }

        /// <summary>
        /// Places a copy of an existing reference. The check uses tmpSpotRef as given; then a new
        /// reference with a new number and version 1 takes its public parameters plus a new
        /// PositionAttribute built from each private entry.
        /// </summary>
        public bool AddSpotRef(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem tmpSpotRef)
        {
            if (!CanAddSpot(block, tmpSpotRef))
                return false;

            var spotRef = new ReferenceSet<Phonogram>.ReferenceItem(
                        tmpSpotRef.Value, block.Id, block.DayOffset, block.Phonograms.GetNewNumber());
            spotRef.Version = 1;
            spotRef.PublicParams = tmpSpotRef.PublicParams;
            foreach (var privateParamKey in tmpSpotRef.PrivateParameters)
            {
                spotRef.AddPrivateParam(privateParamKey, new PositionAttribute(tmpSpotRef[privateParamKey]));
            }

            block.Phonograms.Add(spotRef);
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);

            try
            {
                var mpl = spotRef.Value.MediaPlan;

                StringBuilder sblg = new StringBuilder();
                sblg.AppendFormat("@ Add spot to grid @ Mediaplan={0}({1}), ", mpl.Id, mpl.Name);
                sblg.AppendFormat("Contractor={0}({1}), ", mpl.Covenantee.Id, mpl.Covenantee.Name);
                sblg.AppendFormat("Spot={0}({1}), ", spotRef.Value.Id, spotRef.Value.Text);
                sblg.AppendFormat("Position={0}, ", block.DateTime.ToString());
                sblg.AppendFormat("PlacementMethod={0}", spotRef.Value.PlacementMethod);
                mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.ADD_SPOT_TO_ADVERTISING_SCHEDULE);
            }
            catch { }

            SortSpots(block);
            SetChangedBlock(block);

            return true;
        }

        /// <summary>
        /// Between different blocks it checks the destination, removes the spot from the source,
        /// then inserts a clone at insertPos, or appends it when insertPos is at or past the end,
        /// carrying this schedule's attributes. Within one block it only reorders through Swap.
        /// </summary>
        public bool MoveSpot(GridBlock srcBlock, GridBlock dstBlock, int insertPos, ReferenceSet<Phonogram>.ReferenceItem spot)
        {
            if (srcBlock == null || dstBlock == null || spot == null)
                return false;

            if (srcBlock != dstBlock)
            {
                if (!CanAddSpot(dstBlock, spot))
                    return false;

                // RemoveSpot refuses spots of multi-local plans, so such a move stops here with
                // both blocks unchanged. On success RemoveSpot has already logged the removal and
                // marked the source changed.
                if (!RemoveSpot(srcBlock, spot))
                    return false;

                ReferenceSet<Phonogram>.ReferenceItem cloned = CloneSpot(spot);
                cloned.BlockId = dstBlock.Id;

                bool added;
                if (insertPos < dstBlock.Phonograms.Count)
                    added = this.InsertSpot(dstBlock, insertPos, cloned.Value, cloned[this.MediaGrid.Schedule.Id]);
                else
                    added = this.AddSpot(dstBlock, cloned.Value, cloned[this.MediaGrid.Schedule.Id]);

                // If the destination refuses the clone, the original reference is appended back to
                // the source and re-sorted, so it does not return to its former position.
                if (!added)
                {
                    srcBlock.Phonograms.Add(spot);
                    srcBlock.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
                    SortSpots(srcBlock);
                    return false;
                }

                srcBlock.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
            }
            else
            {
                // Refreshes this schedule's position attributes from the spot's current ones
                // before moving it to insertPos.
                CreatePositionAttributeByTemplate(spot, spot[this.MediaGrid.Schedule.Id]);
                dstBlock.Phonograms.Swap(insertPos, spot);
                dstBlock.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
            }            

            try
            {
                var mpl = spot.Value.MediaPlan;

                StringBuilder sblg = new StringBuilder();
                sblg.AppendFormat("@ Move spot @ Mediaplan={0}({1}), ", mpl.Id, mpl.Name);
                sblg.AppendFormat("Contractor={0}({1}), ", mpl.Covenantee.Id, mpl.Covenantee.Name);
                sblg.AppendFormat("Spot={0}({1}), ", spot.Value.Id, spot.Value.Text);
                sblg.AppendFormat("PositionFrom={0}({1}), ", spot.Id, srcBlock.DateTime.ToString());
                sblg.AppendFormat("PositionTo={0}", dstBlock.DateTime.ToString());
                mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.MOVE_SPOT_IN_ADVERTISING_SCHEDULE);
            }
            catch { }

            // Only the destination is marked here; on a cross-block move the source was already
            // marked by RemoveSpot.
            SortSpots(dstBlock);
            SetChangedBlock(dstBlock);

            return true;
        }

        /// <summary>
        /// Refuses null arguments, spots of multi-local plans and references the block does not
        /// hold. Otherwise it removes the spot, refreshes sort positions, logs, re-sorts and marks
        /// the block changed.
        /// </summary>
        public bool RemoveSpot(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spotRef)
        {
            if (block == null || spotRef == null)
                return false;

            MediaPlan mediaPlan = spotRef.Value.MediaPlan;
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
                return false;            

            if (!block.Phonograms.Remove(spotRef))
                return false;
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);

            try
            {
                StringBuilder sblg = new StringBuilder();
                sblg.AppendFormat("@ Delete spot from grid @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                sblg.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                sblg.AppendFormat("Spot={0}({1}), ", spotRef.Value.Id, spotRef.Value.Text);
                sblg.AppendFormat("Position={0}({1})", spotRef.Id, block.DateTime.ToString());
                mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.REMOVE_SPOT_FROM_ADVERTISING_SCHEDULE);
            }
            catch { }

            SortSpots(block);
            SetChangedBlock(block);

            return true;
        }

        /// <summary>
        /// Spots of multi-local plans are skipped without error. The loop returns false at the
        /// first reference the block does not hold; earlier removals have already happened, and
        /// sort positions are not refreshed nor the block marked changed.
        /// </summary>
        public bool RemoveSpots(GridBlock block, List<ReferenceSet<Phonogram>.ReferenceItem> spotsRefs)
        {
            if (block == null)
                return false;

            foreach (var spotRef in spotsRefs)
            {
                MediaPlan mediaPlan = spotRef.Value.MediaPlan;
                if (mediaPlan.PlanType != MediaPlanType.MultiLocal)
                {
                    if (!block.Phonograms.Remove(spotRef))
                        return false;

                    StringBuilder sblg = new StringBuilder();
                    sblg.AppendFormat("@ Delete spot from grid @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                    sblg.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                    sblg.AppendFormat("Spot={0}({1}), ", spotRef.Value.Id, spotRef.Value.Text);
                    sblg.AppendFormat("Position={0}({1})", spotRef.Id, block.DateTime.ToString());
                    mediaGrid.Component.WriteLog(sblg.ToString(), MediaPlanner.Utilities.Actions.REMOVE_SPOT_FROM_ADVERTISING_SCHEDULE);
                }
            }

            // After every removal, positions are refreshed and the block is re-sorted once for the
            // whole batch.
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
            SortSpots(block);
            SetChangedBlock(block);

            return true;
        }

        /// <summary>
        /// Marks the block changed only when SetReleased reports success.
        /// </summary>
        public void SetPhonogramReleased(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spotRef, bool? value)
        {
            if (!SetReleased(block, spotRef, value))
                return;

            SetChangedBlock(block);
        }

        /// <summary>
        /// Null arguments do nothing. Otherwise the bonus flag is set, the block is marked changed
        /// and the change is logged.
        /// </summary>
        public void SetSpotBonusState(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spotRef, bool state)
        {
            if (block == null || spotRef == null)
                return;

            SetBonusState(block, spotRef, state);
            SetChangedBlock(block);
            WriteSpotPropertiesChangedToLog(block, spotRef);
        }

        /// <summary>
        /// Placement can change the spot order, so the block is re-sorted before its sort positions
        /// are refreshed from that order.
        /// </summary>
        public void SetSpotPlacement(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spotRef, TrailerPlacementMethod placement)
        {
            if (!SetPlacement(block, spotRef, placement))
                return;

            SortSpots(block);
            block.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
            SetChangedBlock(block);
        }

        /// <summary>
        /// Change tracker used by every editing method: it records the block for SaveChanges and
        /// raises BlockChanged.
        /// </summary>
        private void SetChangedBlock(GridBlock block)
        {
            if (block == null)
                return;
            modifiedBlocks.Add(block);
            if (BlockChanged != null)
                BlockChanged(block);
        }

        private void SortSpots(GridBlock block)
        {
            if (block == null)
                return;
            this.SortSpots(block.Phonograms);
        }

        /// <summary>
        /// The order is set by SpotsSorter for the grid's schedule.
        /// </summary>
        private void SortSpots(ReferenceSet<Phonogram> phonograms)
        {
            SpotsSorter.SortSpots(this.MediaGrid.Schedule, phonograms);
        }

        #endregion        

        /// <summary>
        /// Возвращает список измененных блоков расписания.
        /// </summary>
        public Set<GridBlock> GetModifiedBlocks()
        {
            return modifiedBlocks;
        }

        /// <summary>
        /// Replaces cells with blocks from mergingBlocks that match by hash code and report
        /// modified items; unmatched or unmodified cells stay as they are. Each replaced block is
        /// marked changed, re-sorted and given fresh sort positions.
        /// </summary>
        public void MergeChangedBlocks(MediaPlan mediaPlan, List<Phonogram> mediaPlanSpots, Set<GridBlock> mergingBlocks)
        {
            if (!mergingBlocks.Any())
                return;

            for (int i = 0; i < ColumnsCount; i++)
            {
                for (int j = 0; j < RowsCount; j++)
                {
                    GridBlock block = GetBlock(i, j);
                    if (block == null)
                        continue;

                    int currentBlockHashCode = block.GetHashCode();
                    // Matching relies on GetHashCode alone, and the first block in the set with
                    // the same hash is taken.
                    GridBlock mergingBlock = mergingBlocks.FirstOrDefault(x => x.GetHashCode() == currentBlockHashCode);

                    if (mergingBlock == null ||
                        !mergingBlock.Phonograms.IsItemsModified())
                    {
                        continue;
                    }

                    cells[i, j] = mergingBlock;
                    SetChangedBlock(mergingBlock);
                    SortSpots(mergingBlock);
                    mergingBlock.Phonograms.UpdateSortPositions(this.MediaGrid.Schedule.Id);
                }
            }
        }

        /// <summary>
        /// Copies ph's SubstSpots onto every spot in the grid with the same media plan id and
        /// PlanIdentifier. Blocks are not marked changed by this.
        /// </summary>
        public void UpdateFedaralSpot(Phonogram ph)
        {
            for (int i = 0; i < RowsCount; i++)
            {
                for (int j = 0; j < ColumnsCount; j++)
                {
                    GridBlock block = GetBlock(j, i);
                    if (block == null)
                        continue;

                    foreach (var spotRef in block.Phonograms)
                    {
                        if (spotRef.Value.MediaPlan.Id == ph.MediaPlan.Id &&
                            spotRef.Value.PlanIdentifier == ph.PlanIdentifier)
                        {
                            spotRef.Value.SubstSpots = ph.SubstSpots;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each changed block through the grid, empties the change set, then resets the
        /// default state of every spot in the grid.
        /// </summary>
        public void SaveChanges()
        {
            foreach (GridBlock block in modifiedBlocks)
            {
                mediaGrid.SaveBlock(block);
            }
            modifiedBlocks.Clear();
            UpdateSpotsDefaultState();
        }

        /// <summary>
        /// Free seconds left after excludeTime. When the result is negative and the overflow check
        /// is on, the check's value is added as a tolerance, so free -5 with tolerance 10 gives 5.
        /// </summary>
        protected override int GetFreeTime(GridBlock block, int excludeTime = 0)
        {
            MediaPlannerComponentSettings settings = this.MediaGrid.Component.Settings;

            BlockDuration bDuration = GetPhonogramsDuration(block);
            int result = bDuration.free - excludeTime;

            if (result < 0 && settings.LengthOverflowCheck.Enabled)
            {
                result += settings.LengthOverflowCheck.Value;
            }            

            return result;
        }

        public void UpdateSpotsDefaultState()
        {
            for (int i = 0; i < ColumnsCount; i++)
            {
                for (int j = 0; j < RowsCount; j++)
                {
                    GridBlock block = GetBlock(i, j);
                    if (block != null)
                        block.Phonograms.UpdateItemsDefaultState();
                }
            }
        }
    }
}
