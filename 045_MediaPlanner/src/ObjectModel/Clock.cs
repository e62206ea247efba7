/*
 * Named clock entity, identified by an id passed to the base class.
 */
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel {
	public class Clock : BusinessEntity {
		public Clock(int id)
			: base(id) { }

		private string name;

		public string Name {
			get { return name; }
			set { name = value; }
		}
	}
}
