/*
 * Holds one read-only media plan row: its From and To times, a type string and a fail-cell flag.
 */
using System;

namespace storm.controls.planningGrid {
	public sealed class MediaPlanRow {
		public readonly TimeSpan From;
		public readonly TimeSpan To;
		public readonly string Type;
		public readonly bool FailCell;

		public MediaPlanRow(TimeSpan from, TimeSpan to, string type, bool fail_cell) {
			From = from;
			To = to;
			Type = type;
			FailCell = fail_cell;
		}
	}
}
