/*
 * Named parameter entity with a text value, a type code and a modify date.
 */
using System;

namespace MediaPlanner.ObjectModel {
	public class SolrovanParameter : BusinessEntity, ICloneable {

		public string Name { get; set; }
		public string Value { get; set; }
		public int Type { get; set; }

		public DateTime ModifyDate { get; set; }

		public SolrovanParameter() { }

		public SolrovanParameter(int id) : base(id) { }

		public object Clone() {
			// MemberwiseClone makes a shallow copy of all fields, including those of the base
			// class.
			return MemberwiseClone();
		}
	}
}
