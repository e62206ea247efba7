/*
 * Conflict value whose display name is built by MediaPlannerUtils.ConflictToString from its
 * conflict, not kept as a stored string.
 */
namespace MediaPlanner.ObjectModel {
	public class NamedConflictValue : ConflictValue {
		public NamedConflictValue() { }

		public NamedConflictValue(Conflicts conflict) : base(conflict) { }

		public NamedConflictValue(Conflicts conflict, bool check) : base(conflict, check) { }

		public override string Name {
			get {
				return MediaPlanner.MediaPlannerUtils.ConflictToString(Conflict);
			}
		}
	}
}
