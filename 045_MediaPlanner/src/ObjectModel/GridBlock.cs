/*
 * Models one scheduled block in a broadcast grid. The block is a time slot built from a date, an
 * hour and a millisecond offset, and it holds a reference set of spots (phonograms) that may come
 * from several media plans. The combined DateTime drives equality, hashing, ordering and the
 * comparison operators. AcceptChanges snapshots the reference set and RejectChanges restores that
 * snapshot, so edits made between the two calls can be undone. CanAddSpot runs an ordered chain of
 * checks before a spot is added, handing the overflow rule to a caller-supplied delegate and the
 * placement rule to CanChangeSpotAttributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NetHelpers;

namespace MediaPlanner.ObjectModel
{
    public class GridBlock : IComparable<GridBlock>
    {
        /// <summary>
        /// Starts with an empty reference set; Name, Clock, Date and the timing fields are left for
        /// the caller to fill.
        /// </summary>
        public GridBlock(int id)
        {
            Phonograms = new ReferenceSet<Phonogram>();
            Id = id;
            
        }
        public ReferenceSet<Phonogram> Phonograms { get; private set; }
        public string Name { get; set; }
        public Clock Clock { get; set; }
        public int Id { get; private set; }

        #region Hour

        private int hour;
        /// <summary>
        /// Setting Hour marks the cached begin time as stale, so GetBeginTime rebuilds it on its
        /// next call.
        /// </summary>
        public int Hour
        {
            get { return hour; }
            set 
            { 
                hour = value;
                beginTimeNeedUpdate = true;
            }
        }

        #endregion

        public DateTime Date { get; set; }
        /// <summary>
        /// Absolute start of the block, Date plus DayOffset: for example Hour 14 with Offset 90000
        /// gives a DayOffset of 14:01:30, which is added to Date.
        /// </summary>
        public DateTime DateTime
        {
            get { return Date.Add(DayOffset); }
        }

        #region Offset

        private int offset;
        /// <summary>
        /// Offset is in milliseconds from the start of Hour; like Hour, setting it invalidates the
        /// cached begin time.
        /// </summary>
        public int Offset
        {
            get { return offset; }
            set 
            { 
                offset = value;
                beginTimeNeedUpdate = true;
            }
        }

        #endregion

        public int Duration { get; set; }
        public GridBlockType Type { get; set; }

        #region BeginTime

        /// <summary>
        /// Cache for GetBeginTime, rebuilt whenever it is null or Hour or Offset has changed since
        /// it was built.
        /// </summary>
        private DateTime? beginTime;
        private bool beginTimeNeedUpdate;
        /// <summary>
        /// Returns the time of day on day 1/1/1, with minutes and seconds taken from Offset and its
        /// leftover milliseconds dropped: Hour 9 with Offset 125750 gives 09:02:05.
        /// </summary>
        public DateTime GetBeginTime()
        {
            if (beginTime == null || beginTimeNeedUpdate)
            {
                TimeSpan offsetTimeSpan = TimeSpan.FromMilliseconds(offset);
                beginTime = new DateTime(1, 1, 1, hour, offsetTimeSpan.Minutes, offsetTimeSpan.Seconds);
                beginTimeNeedUpdate = false;
            }
            return (DateTime)beginTime;
        }

        public TimeSpan DayOffset
        {
            get { return TimeSpan.FromHours(hour) + TimeSpan.FromMilliseconds(offset); }
        }

        #endregion

        public int RunTime { get; set; }
        public int? BroadcastId { get; set; }
        /// <summary>
        /// One entry per referenced phonogram, so a plan appears once for each of its spots in the
        /// block.
        /// </summary>
        public IEnumerable<MediaPlan> Mediaplans 
        {
            get { return Phonograms.Select(x => x.Value.MediaPlan); }
        }

        #region BASE METHODES
        /// <summary>
        /// Two blocks are equal when both their DateTime and their Type match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is GridBlock)
            {
                GridBlock obj_media_plan_block = (GridBlock)obj;
                return this.DateTime == obj_media_plan_block.DateTime &&
                    this.Type == obj_media_plan_block.Type;
            }
            return false;
        }

        /// <summary>
        /// Hashes DateTime only, so blocks that Equals treats as equal always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DateTime.GetHashCode();
        }

        #endregion

        #region IComparable<GridBlock> Members

        /// <summary>
        /// Orders blocks by DateTime; a null argument throws ArgumentNullException.
        /// </summary>
        public int CompareTo(GridBlock other)
        {
            if (other == null)
            {
                throw new ArgumentNullException();
            }

            return this.DateTime.CompareTo(other.DateTime);
        }
        #endregion

        #region Compare Operators
        
        /// <summary>
        /// &lt; and &lt;= reject null operands with ArgumentNullException; &gt;= and &gt; are
        /// defined as their negations, so they throw on null as well.
        /// </summary>
        public static bool operator <(GridBlock a, GridBlock b)
        {
            if (Object.Equals(a, null) || Object.Equals(b, null))
            {
                throw new ArgumentNullException();
            }
            return a.DateTime < b.DateTime;
        }
        public static bool operator <=(GridBlock a, GridBlock b)
        {
            if (Object.Equals(a, null) || Object.Equals(b, null))
            {
                throw new ArgumentNullException();
            }
            return a.DateTime <= b.DateTime;
        }
        /// <summary>
        /// Compares DateTime alone and leaves Type out; two null references are equal, and exactly
        /// one null makes the result false.
        /// </summary>
        public static bool operator ==(GridBlock a, GridBlock b)
        {
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.DateTime == b.DateTime;
        }
        public static bool operator !=(GridBlock a, GridBlock b)
        {
            return !(a == b);
        }
        public static bool operator >=(GridBlock a, GridBlock b)
        {
            return !(a < b);
        }
        public static bool operator >(GridBlock a, GridBlock b)
        {
            return !(a <= b);
        }

        /// <summary>
        /// When both DateTimes are equal, Max and Min each return a; both throw on null through the
        /// operators they use.
        /// </summary>
        public static GridBlock Max(GridBlock a, GridBlock b)
        {
            return (a < b) ? b : a;
        }
        public static GridBlock Min(GridBlock a, GridBlock b)
        {
            return  (a > b) ? b : a;
        }

        #endregion

        #region ObservableObject Members

        /// <summary>
        /// Snapshots the current references so that RejectChanges can restore them. Given a media
        /// plan id, only that plan's removed spots are dropped; those of other plans stay pending
        /// until their own plan is saved.
        /// </summary>
        public void AcceptChanges(int? mediaplanId = null)
        {
            if (mediaplanId.HasValue)
                Phonograms.ClearRemovedItems(x => x.Value.MediaPlan.Id == mediaplanId.Value);
            else
                Phonograms.ClearRemovedItems();
            phonogramsCopy = new List<ReferenceSet<Phonogram>.ReferenceItem>(Phonograms);
        }

        /// <summary>
        /// Empties the set and its record of removed items, then re-adds the snapshot from the last
        /// AcceptChanges; if AcceptChanges was never called, the block is left empty.
        /// </summary>
        public void RejectChanges()
        {
            Phonograms.Clear();
            Phonograms.ClearRemovedItems();
            if (phonogramsCopy == null)
            {
                return;
            }
            foreach (var spotRef in phonogramsCopy)
            {
                Phonograms.Add(spotRef);
            }
        }

        #endregion

        /// <summary>
        /// Snapshot taken by AcceptChanges; it is a separate list, so later adds and removals on
        /// Phonograms do not alter it.
        /// </summary>
        private List<ReferenceSet<Phonogram>.ReferenceItem> phonogramsCopy = null;

        /// <summary>
        /// Counts references of the given version across every media plan in the block.
        /// </summary>
        public int GetSpotsCount(int version)
        {
            int count = 0;
            foreach (var spotRef in Phonograms)
            {
                if (spotRef.Version == version)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// References that are null or have no value are written to the debug log and skipped; the
        /// rest are kept when their plan is == to mediaPlan and their version matches.
        /// </summary>
        public List<Phonogram> GetPhonograms(MediaPlan mediaPlan, int version)
        {
            var phonograms = new List<Phonogram>();
            foreach (var spotRef in Phonograms)
            {
                if (spotRef == null)
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", "Error while spot reading (spotRef == null)", Solrovan.Sys.EVT_LOG_TYPE.ErrorText);
                    continue;
                }
                if (spotRef.Value == null)
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", "Error while spot reading (spotRef.Value == null)", Solrovan.Sys.EVT_LOG_TYPE.ErrorText);
                    continue;
                }
                if (spotRef.Value.MediaPlan == mediaPlan && spotRef.Version == version)
                {
                    phonograms.Add(spotRef.Value);
                }
            }
            return phonograms;
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, leaving the reason in msg. A
        /// true result can still carry text in msg, because CanChangeSpotAttributes reports a
        /// same-position conflict only as a warning when SpotsWithSamePositions is not Disallow.
        /// </summary>
        public bool CanAddSpot(ReferenceSet<Phonogram>.ReferenceItem newPhonogram, MediaPlannerComponentSettings settings,
            Func<GridBlock, Phonogram, int, bool> allowAddToOverflowBlock,
            ICollection<int /* id of attribute */> checkedDisallowDuplicateAttributesIds, int schedule_id, out String msg)
        {
            msg = string.Empty;

            //-------blockOverflow-------
            if (newPhonogram == null)
            {
                msg = "spotRef is null";
                return false;
            }
            if (newPhonogram.Value == null)
            {
                msg = "spotRef.Value is null";
                return false;
            }


            // The overflow rule is left to the caller's delegate, which is called with this block,
            // the new spot and 0.
            if (!allowAddToOverflowBlock(this, newPhonogram.Value, 0))
            {
                msg = String.Format(Properties.Resources.AlertBlockOverflow, DateTime.ToString());
                return false;
            }
            // Only spots whose plan covers schedule_id and whose version equals the new spot's
            // take part in the attribute and duplicate checks below.
            List<ReferenceSet<Phonogram>.ReferenceItem> blockPhonograms = Phonograms
                // grid's block can be consist of items from different media plans, which only one contain selected schedule
                // the selected schedule must be only in one media plan, as far as I seen before
                    .Where(x => x.Value.MediaPlan.ScheduleExists(schedule_id)) 
                // try to avoid traslation conflict, cause we can add a few clips with the same text
                // this happens when we add clip to block which contain a few clips with same text
                // but from different mediaplans
                    .Where(x => x.Version == newPhonogram.Version)
                .ToList();

            // Every attribute conflict is collected, one per line, before the method decides, so
            // msg lists all of them.
            foreach (var conflict in SpotConflicts.GetAttributeConflicts(blockPhonograms.Select(x => x.Value).ToList(),
                checkedDisallowDuplicateAttributesIds, newPhonogram.Value))
            {
                msg += conflict.FullDescription + "\n";
            }
            if (!String.IsNullOrEmpty(msg))
            {
                return false;
            }

            // Each of the three broadcast checks runs only when its setting is Disallow, and each
            // tests just the new spot against this block.
            if (settings.PhonogramBroadcastNotEqualsToBlockBroadcast == ConflictWorkType.Disallow)
            {
                List<Phonogram> l = new List<Phonogram>();
                l.Add(newPhonogram.Value);
                if (SpotConflicts.GetBroadcastEqualsConflict(this, settings, l).Any())
                {
                    msg = Properties.Resources.AlertBroadcastNotEqualError;
                    return false;
                }
            }

            if (settings.PhWithBroadcastInBlockWithoutBroadcast == ConflictWorkType.Disallow)
            {
                List<Phonogram> l = new List<Phonogram>();
                l.Add(newPhonogram.Value);
                if (SpotConflicts.GetPhWithBroadcastInBlockWithoutBroadcastConflict(this, settings, l).Any())
                {
                    msg = Properties.Resources.AlertBlocWithoutBroadcastError;
                    return false;
                }
            }

            if (settings.PhWithoutBroadcastInBlockWithBroadcast == ConflictWorkType.Disallow)
            {
                List<Phonogram> l = new List<Phonogram>();
                l.Add(newPhonogram.Value);
                if (SpotConflicts.GetPhWithoutBroadcastInBlockWithBroadcastConflict(this, settings, l).Any())
                {
                    msg = Properties.Resources.AlertPhWithoutBroadcastError;
                    return false;
                }
            }

            // This call resets msg, so the placement check starts from an empty message.
            if (!CanChangeSpotAttributes(newPhonogram, settings, schedule_id, out msg))
            {
                return false;
            }

            //не добавляет два повторяющихся ролика в одном блоке
            if (settings.SeveralSpotsInBlock == ConflictWorkType.Disallow)
            {
                // Show spots count as duplicates when their DDB_ID matches, other spots when their
                // phonograms' GetHashCode values match; the version test repeats the earlier
                // filter. The new item itself is skipped when it is already in the block.
                var dupfound = blockPhonograms.Find(ph =>
                {
                    if (Object.Equals(newPhonogram, ph))
                        return false; //если добавляемый и сравниваемый элементы являются одним и тем же объектом, выполнять сравнение не нужно

                    if (newPhonogram.Value.Type.IsShowSpot())
                    {
                        if (ph.Value.DDB_ID == newPhonogram.Value.DDB_ID
                            && ph.Version == newPhonogram.Version)// show-spots are compared by DDB_ID
                        {
                            return true;
                        }
                    }
                    else if (ph.Value.GetHashCode() == newPhonogram.Value.GetHashCode()
                        && ph.Version == newPhonogram.Version)
                    {
                        return true;
                    }
                    return false;
                });
                if (dupfound != null)
                {
                    msg = String.Format(Properties.Resources.AlertSpotDuplicateError,
                        newPhonogram.Value.DDB_ID, newPhonogram.Value.Text);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails when another spot in this block with the same version and schedule, the spot
        /// itself excluded by Id, uses the same placement method. Each spot's placement comes from
        /// its private parameters for schedule_id when it has them, and from its public ones
        /// otherwise.
        /// </summary>
        public bool CanChangeSpotAttributes(ReferenceSet<Phonogram>.ReferenceItem spot, MediaPlannerComponentSettings settings,
            int schedule_id, out string msg)
        {
            msg = string.Empty;
            var blockPhonograms = Phonograms
                //can not send to grid spots from diff media plans with the same schedule
                .Where(x => x.Value.MediaPlan.ScheduleExists(schedule_id))
                .Where(x => x.Version == spot.Version)
                .Where(x => x.Id != spot.Id)
                .ToList();
            // проверяем совпадающие блоки
            try
            {
                var trPMdict = blockPhonograms.Select(x =>
                    x.ContainsPrivateParam(schedule_id) ? x[schedule_id].Placement : x.PublicParams.Placement)
                     .GroupBy(x => x, x => x).ToDictionary(x => x.Key, y => y.Count());

                var trailerplacementMethod = spot.ContainsPrivateParam(schedule_id) ? 
                    spot[schedule_id].Placement : spot.PublicParams.Placement;
                // Only placement methods at or above AnotherBlock in enum order can clash; for
                // lower values the count stays 1 and no message is produced. Example: two spots
                // that both use AnotherBlock raise the count to 2, which is a conflict.
                int count_to_add_new_spot_to_block = 1;
                if ((int)trailerplacementMethod >= (int)TrailerPlacementMethod.AnotherBlock
                    && trPMdict.ContainsKey(trailerplacementMethod))
                {
                    count_to_add_new_spot_to_block++;
                }
                if (count_to_add_new_spot_to_block > 1)
                {
                    // The schedule name in the message comes from ScheduleItems when the plan has
                    // any and from its single Schedule otherwise; if neither yields a schedule,
                    // the id is used as text.
                    Schedule sched = spot.Value.MediaPlan.ScheduleItems.Count > 0 ?
                        spot.Value.MediaPlan.ScheduleItems.FirstOrDefault(x => x.Id == schedule_id) : spot.Value.MediaPlan.Schedule;
                    msg = String.Format(Properties.Resources.Str_SpotsWithSamePositions2, DayOffset.ToString(),
                        sched != null ? sched.Name : schedule_id.ToString());
                    // Under any other setting the conflict is only reported: msg keeps the text
                    // and the method returns true.
                    if (settings.SpotsWithSamePositions == ConflictWorkType.Disallow)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception thrown while reading spot parameters becomes a false result, with
                // the exception message in msg.
                msg = exc.Message;
                return false;
            }
            return true;

        }
    }
}
