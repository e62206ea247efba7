/*
 * A filter is a list of FieldOperation entries, each naming a field, an operation string and an
 * argument; the constants are the operation names that string may take.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace D23API.Fields
{
	[DataContract(Namespace = "http://solrovan.ru")]
	[KnownType(typeof(List<string>))]
	[KnownType(typeof(List<int>))]
	public class FieldOperation
	{
		[DataMember]
		public string FieldName { get; set; }

		[DataMember]
		public string Operation { get; set; }

		[DataMember]
		public object Argument { get; set; }

		public const string OpContains = "Contains";
		public const string OpContainsAll = "ContainsAll";
		public const string OpContainsAny = "ContainsAny";
		public const string OpEq = "Equals";
		public const string OpLess = "<";
		public const string OpGreate = ">";
		public const string OpLessEq = "<=";
		public const string OpGreateEq = ">=";
		public const string OpIn = "In";
		public const string OpIsEmpty = "IsEmpty";
		/// <summary>
		/// Separator for several values packed into one string.
		/// </summary>
		public const string MultipleValuesSeparator = ";";
	}

	[DataContract(Namespace = "http://solrovan.ru")]
	public class FieldFilter
	{
		[DataMember]
		public List<FieldOperation> Operations;
	}

}
