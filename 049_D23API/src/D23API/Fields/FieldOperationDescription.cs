/*
 * Describes an operation that can be applied to a field, with equality and hashing based on UID
 * alone, so instances with the same UID match each other in sets and dictionaries.
 */
using System;
using System.Runtime.Serialization;

namespace D23API.Fields
{
	[DataContract(Namespace = "http://solrovan.ru")]	
	public class FieldOperationDescription
	{
		/// <summary>
		/// Not serialized directly; ArgumentTypeString carries its full name instead.
		/// </summary>
		public Type ArgumentType;

		[DataMember]
		public string UID { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public bool OnlyEnumeratedValues;

		[DataMember]
		private string ArgumentTypeString
		{
			get
			{
				if (ArgumentType == null) return null;
				return ArgumentType.FullName;
			}
			set
			{
				if (value == null) { ArgumentType = null; return; }

				try
				{
					// On failure the error is logged and ArgumentType keeps its previous value.
					ArgumentType = Type.GetType(value);
				}
				catch
				{
					Solrovan.DigiException.AssertAndLog("Can not restore type:" + value);
				}
			}

		}

		public bool IsValid
		{
			get { return string.IsNullOrEmpty(UID) == false; }
		}

		public override bool Equals(object obj)
		{
			// Exact type match, so an instance of a subclass never equals this type.
			if (obj == null || obj.GetType() != typeof(FieldOperationDescription)) return false;

			return UID == ((FieldOperationDescription)obj).UID;
		}

		public override int GetHashCode()
		{
			if (UID == null) return 0;
			return UID.GetHashCode();
		}
	}
}
