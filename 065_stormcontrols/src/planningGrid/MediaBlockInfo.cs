/*
 * Holds a read-only snapshot of one media block's state for display: its fill and occupation
 * kinds, conflict flag, occupied, booked and free seconds, run time, trailers, current media plan
 * data, scale values and broadcast-filter flag. Every value is set once in the constructor and
 * never changes afterwards.
 */
using System.Collections;
using System.Collections.Generic;

namespace storm.controls.planningGrid {
	public sealed class MediaBlockInfo {
		public readonly MediaBlockFillType FillType;
		public readonly bool Conflicted;
		public readonly int HighLightPlacementPosition;
		public readonly int OccupiedSeconds;
		public readonly int BookedOccupiedSeconds;
		public readonly int FreeSeconds;
		public readonly int RunTime;
		public readonly BlockOccupationType OccupationType;
		private readonly List<TrailerInfo> trailers;
		public readonly int CurrentMediaPlanId;
		public readonly bool HasCurrentMediaPlanSpots;
		public readonly float Scale;
		public readonly bool FillingProgressEnabled;
		public readonly float FillingProgressScale;
		public readonly bool OutOfBroadcastFilter;

		public MediaBlockInfo(MediaBlockFillType fillType, bool conflicted, int highLightPosition, int occupiedSeconds, int bookedSeconds, int freeSeconds, int runTime, BlockOccupationType occupationType, IEnumerable<TrailerInfo> trailers, int currentMediaPlanId, bool hasCurrentMediaPlanSpots, float scale, bool fillingProgressEnabled, float fillingProgressScale, bool outOfBroadcastFilter)
		{
			FillType = fillType;
			Conflicted = conflicted;
			HighLightPlacementPosition = highLightPosition;
			OccupiedSeconds = occupiedSeconds;
			BookedOccupiedSeconds = bookedSeconds;
			FreeSeconds = freeSeconds;
			RunTime = runTime;
			OccupationType = occupationType;
			// Copies the incoming sequence into a private list, so later changes to the caller's
			// collection don't reach this object; a null sequence makes the List constructor
			// throw.
			this.trailers = new List<TrailerInfo>(trailers);
			CurrentMediaPlanId = currentMediaPlanId;
			HasCurrentMediaPlanSpots = hasCurrentMediaPlanSpots;
			Scale = scale;

			FillingProgressEnabled = fillingProgressEnabled;
			FillingProgressScale = fillingProgressScale;

			OutOfBroadcastFilter = outOfBroadcastFilter;
		}

		/// <summary>
		/// Returns a new read-only wrapper over the private list on each call, so callers can read
		/// the trailers but cannot add, remove or replace them.
		/// </summary>
		public IList<TrailerInfo> Trailers
		{ get { return trailers.AsReadOnly(); } }
	}

}
