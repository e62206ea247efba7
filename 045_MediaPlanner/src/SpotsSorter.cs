/*
 * Reorders a schedule's spot list in place, using each spot's placement and sort-position
 * attributes. SortSpots is the entry point and picks one of three strategies: one when no spot
 * carries a trailer placement, another when any spot has Id zero or below, and a third otherwise.
 * Every strategy reads a spot's attribute the same way: the private entry keyed by the schedule's
 * Id wins, and the public one is the fallback. GetPlacementPosition turns that placement into a
 * rank that puts the three block slots first, unplaced spots next and last-in-block spots at the
 * end. A null schedule leaves the list untouched, and the comparer returns 0 for it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using Solrovan.Sys;

namespace MediaPlanner
{
	public class SpotsSorter
	{
        /// <summary>
        /// Private so the class cannot be instantiated; every member is static.
        /// </summary>
        private SpotsSorter() { }

        /// <summary>
        /// Maps a placement to a rank where lower sorts earlier: FirstInBlock 0, SecondInBlock 1,
        /// ThirdInBlock 2, Undefined and any unlisted value 3, LastInBlock 4. Unplaced spots
        /// therefore sit between the fixed slots and the block's last spot.
        /// </summary>
        static int GetPlacementPosition(TrailerPlacementMethod placement)
        {
            switch (placement)
            {
                case TrailerPlacementMethod.FirstInBlock:
                    return 0;
                case TrailerPlacementMethod.SecondInBlock:
                    return 1;
                case TrailerPlacementMethod.ThirdInBlock:
                    return 2;
                case TrailerPlacementMethod.LastInBlock:
                    return 4;
                case TrailerPlacementMethod.Undefined:
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Comparer used by SortStatic: rank from GetPlacementPosition, then SortPosition when both
        /// attributes exist, then Number ascending, then Id descending. A SecondInBlock spot (rank
        /// 1) precedes an unplaced one (rank 3). Two unplaced spots with equal SortPosition and
        /// Numbers 2 and 7 give -1. With equal Numbers and Ids 10 and 12 the result is +1, so Id 12
        /// comes first.
        /// </summary>
        public static int SortStaticCompare(Schedule schedule, ReferenceSet<Phonogram>.ReferenceItem itemLeft, ReferenceSet<Phonogram>.ReferenceItem itemRight)
        {
            // A null schedule makes every pair compare equal.
            if (schedule == null)
            {
                return 0;
            }

            // Start from the public attribute; a private entry for this schedule's Id replaces it
            // below.
            PositionAttribute attribLeft = itemLeft.PublicParams;
            PositionAttribute attribRight = itemRight.PublicParams;

            if (itemLeft.ContainsPrivateParam(schedule.Id))
            {
                attribLeft = itemLeft[schedule.Id];
            }

            if (itemRight.ContainsPrivateParam(schedule.Id))
            {
                attribRight = itemRight[schedule.Id];
            }

            // A missing attribute ranks as unplaced (3), and its sort position is not compared
            // when both ranks are equal.
            int positionLeft = GetPlacementPosition(attribLeft != null ? attribLeft.Placement : TrailerPlacementMethod.Undefined);
            int positionRight = GetPlacementPosition(attribRight != null ? attribRight.Placement : TrailerPlacementMethod.Undefined);

            if (positionLeft < positionRight) return -1;
            if (positionLeft > positionRight) return 1;

            int comparisonResult = (attribLeft != null && attribRight != null) ? attribLeft.SortPosition.CompareTo(attribRight.SortPosition) : 0;
            if (comparisonResult != 0)
            {
                return comparisonResult;
            }

            // Number breaks ties between spots with equal rank and SortPosition, and also when
            // either attribute is missing.
            if (itemLeft.Number < itemRight.Number) return -1;
            if (itemLeft.Number > itemRight.Number) return 1;

            // Ids compare in reverse, so the larger Id sorts first.
            if (itemLeft.Id < itemRight.Id) return +1;
            if (itemLeft.Id > itemRight.Id) return -1;

            return 0;

        }

		/// <summary>
		/// Static spot sorting procedure:
		/// 1. Spots with TrailerPlacement.First are moved to the top
		/// 2. Spots with TrailerPlacement.Last are moved to the bottom
		/// 3. The rest of the spots are sorted according to the sortingValue in PositionAttribute
		/// </summary>
		/// <param name="schedule"> Specific schedule </param>
		/// 
		private static void SortStatic(Schedule schedule, ReferenceSet<Phonogram> phonograms)
		{
			// Sorts the set in place with SortStaticCompare, so ties beyond placement and
			// SortPosition fall back to Number and then Id.
			phonograms.Sort((ReferenceSet<Phonogram>.ReferenceItem itemLeft,
							 ReferenceSet<Phonogram>.ReferenceItem itemRight) =>
							 {
								return SortStaticCompare(schedule, itemLeft, itemRight);
							 });
		}

		/// <summary>
		/// Sorting procedure used when changed or new spots (Id &lt;= 0) are present:
		/// 
		/// 1. Trailer spots placed before the last position are collected and
		///    sorted by placement, then by PositionAttribute.SortPosition.
		/// 
		/// 2. Spots with TrailerPlacement.LastInBlock are collected.
		/// 
		/// 3. The list is reordered manually using both collections.
		/// 
		/// 4. Sort positions are updated for the schedule.
		/// </summary>
		/// <param name="schedule"></param>
		/// <param name="phonograms"></param>
		private static void SortChanged(Schedule schedule, ReferenceSet<Phonogram> phonograms)
		{
			// Without a schedule there is no key for private attributes, so the list is left as it
			// is.
			if (schedule == null)
			{
				return;
			}
			
			// 1.
			List<ReferenceSet<Phonogram>.ReferenceItem> phonogramsBuffer1 = phonograms.FindAll((ReferenceSet<Phonogram>.ReferenceItem phCmprRef) =>
			{
				// Same lookup as SortStaticCompare: the schedule's private entry wins over the
				// public one.
				PositionAttribute attribLeft = phCmprRef.PublicParams;
				if (phCmprRef.ContainsPrivateParam(schedule.Id))
				{
					attribLeft = phCmprRef[schedule.Id];
				}

				// Spots with no attribute are logged and left out of this buffer, which is what
				// lets the sort below dereference both attributes.
				if (attribLeft == null)
				{
					DebugLog.DoDbgLog("MEDIA_PLANNER",
									  "MSG",
									  String.Format("PositionAttribute is null for schedule:{0} and position:{1}", phCmprRef.Value.CurrentSchedule.Id, phCmprRef.Id),
									  EVT_LOG_TYPE.DEBUG_LOG);
					return false;
				}

				// Filters trailer codes.
				return (attribLeft.Placement > TrailerPlacementMethod.Undefined &&
						attribLeft.Placement < TrailerPlacementMethod.LastInBlock);
			});

			// Orders the first, second and third slot spots by rank, then by SortPosition. Unlike
			// SortStaticCompare there is no Number or Id tiebreak, so equal SortPositions compare
			// as 0.
			phonogramsBuffer1.Sort((ReferenceSet<Phonogram>.ReferenceItem itemLeft,
								   ReferenceSet<Phonogram>.ReferenceItem itemRight) =>
			{
				PositionAttribute attribLeft = itemLeft.PublicParams;
				PositionAttribute attribRight = itemRight.PublicParams;

				if (itemLeft.ContainsPrivateParam(schedule.Id))
				{
					attribLeft = itemLeft[schedule.Id];
				}

				if (itemRight.ContainsPrivateParam(schedule.Id))
				{
					attribRight = itemRight[schedule.Id];
				}

				int positionLeft = GetPlacementPosition(attribLeft != null ? attribLeft.Placement : TrailerPlacementMethod.Undefined);
				int positionRight = GetPlacementPosition(attribRight != null ? attribRight.Placement : TrailerPlacementMethod.Undefined);

				if (positionLeft < positionRight) return -1;
				if (positionLeft > positionRight) return 1;

				// Both attributes are non-null here because the filter excluded spots without one.
				return attribLeft.SortPosition.CompareTo(attribRight.SortPosition);
			});

			// 2.
			List<ReferenceSet<Phonogram>.ReferenceItem> phonogramsBuffer2 = phonograms.FindAll((ReferenceSet<Phonogram>.ReferenceItem phCmprRef) =>
			{
                PositionAttribute attribLeft = phCmprRef.PublicParams;
                if (phCmprRef.ContainsPrivateParam(schedule.Id))
                {
                    attribLeft = phCmprRef[schedule.Id];
                }

                if (attribLeft == null)
                {
                    DebugLog.DoDbgLog("MEDIA_PLANNER",
                                      "MSG",
                                      String.Format("PositionAttribute is null for schedule:{0} and position:{1}", phCmprRef.Value.CurrentSchedule.Id, phCmprRef.Id),
                                      EVT_LOG_TYPE.DEBUG_LOG);
                    return false;
                }

				// Only LastInBlock spots are collected, and this buffer is not sorted before it is
				// passed on.
				return attribLeft.Placement == TrailerPlacementMethod.LastInBlock;
			});

			// 3.
			phonograms.ManualSort(phonogramsBuffer1, phonogramsBuffer2);

			// 4.
			phonograms.UpdateSortPositions(schedule.Id);
		}

		/// <summary>
		/// Orders spots across schedule
		/// </summary>
		/// <param name="schedule"></param>
		/// <param name="phonograms"></param>
		public static void SortSpotsAcrossSchedule(Schedule schedule, ReferenceSet<Phonogram> phonograms)
		{
			// A null schedule returns without touching the list.
			if (schedule == null)
			{
				return;
			}

			// Leaves the list untouched unless at least one spot has a SortPosition above zero.
			// The private entry for this schedule is checked first, then the public one, so a
			// private entry at 0 still lets a positive public value count.
			if (!phonograms.Exists((ReferenceSet<Phonogram>.ReferenceItem x) =>
			{
				return (x.ContainsPrivateParam(schedule.Id) && x[schedule.Id].SortPosition > 0) || (x.PublicParams != null && x.PublicParams.SortPosition > 0);
			}))
			{
				return;
			}

			// Orders by SortPosition alone, ascending, and ignores placement. When called from
			// SortSpots, no spot has a placement above Undefined.
			phonograms.Sort((ReferenceSet<Phonogram>.ReferenceItem itemLeft, 
							 ReferenceSet<Phonogram>.ReferenceItem itemRight) =>
							 {
								PositionAttribute attribLeft;
								PositionAttribute attribRight;
								int result;
								try
								{
									attribLeft = itemLeft.PublicParams;
									attribRight = itemRight.PublicParams;

									if (itemLeft.ContainsPrivateParam(schedule.Id))
									{
										attribLeft = itemLeft[schedule.Id];
									}

									if (itemRight.ContainsPrivateParam(schedule.Id))
									{
										attribRight = itemRight[schedule.Id];
									}

									// A missing attribute makes this line or the next throw. The
									// catch logs both Ids and treats the pair as equal, so the
									// sort carries on.
									result = attribLeft.SortPosition;
									result = result.CompareTo(attribRight.SortPosition);
								}
								catch (Exception)
								{

									DebugLog.DoDbgLog("MEDIA_PLANNER",
													  "MSG",
												      String.Format("SortSpots. PositionAttribute is null for schedule:{0} and position:{1} || position:{2}", schedule.Id, itemLeft.Id, itemRight.Id),
													  EVT_LOG_TYPE.DEBUG_LOG);

									result = 0;
								}
								
								return result;
							 });
		}

		/// <summary>
		/// Entry point that chooses the ordering. With no trailer placement at all, spots are
		/// sorted purely by SortPosition. With trailers and any spot whose Id is zero or below,
		/// SortChanged runs and then updates sort positions. Otherwise SortStatic applies the full
		/// comparer.
		/// </summary>
		public static void SortSpots(Schedule schedule, ReferenceSet<Phonogram> phonograms)
		{
			if (schedule == null)
			{
				return;
			}

			if (phonograms.Count == 0)
			{
				return;
			}

			// Looks for any spot with a placement above Undefined, which includes LastInBlock;
			// spots lacking an attribute are logged and skipped.
			ReferenceSet<Phonogram>.ReferenceItem trailer = phonograms.FindReference((ReferenceSet<Phonogram>.ReferenceItem phCmprRef) =>
			{
				PositionAttribute attribLeft = phCmprRef.PublicParams;
				if (phCmprRef.ContainsPrivateParam(schedule.Id))
				{
					attribLeft = phCmprRef[schedule.Id];
				}

				if (attribLeft == null)
				{
					DebugLog.DoDbgLog("MEDIA_PLANNER",
						"MSG",
						String.Format("PositionAttribute is null for schedule:{0} and position:{1}", phCmprRef.Value.CurrentSchedule.Id, phCmprRef.Id),
						EVT_LOG_TYPE.DEBUG_LOG);
					return false;
				}

				return attribLeft.Placement > TrailerPlacementMethod.Undefined;
			});

			if (trailer == null)
			{
				SortSpotsAcrossSchedule(schedule, phonograms);
			}
			else
			{
				// A single spot with Id zero or below is enough to switch to SortChanged.
				ReferenceSet<Phonogram>.ReferenceItem changedSpot = phonograms.FindReference((ReferenceSet<Phonogram>.ReferenceItem phCmprRef) =>
				{
					return phCmprRef.Id <= 0;
				});

				if (changedSpot != null)
				{
					SortChanged(schedule, phonograms);
				}
				else
				{
					SortStatic(schedule, phonograms);
				}
			}
		}
	}
}
