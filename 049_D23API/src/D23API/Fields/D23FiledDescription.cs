/*
 * Serializable descriptions of a data field and of a field value paired with a display title. Both
 * fall back to a second value for display: a field shows its UID when Title is empty, and a value
 * shows Value.ToString() when Title is null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Solrovan;
using System.Collections;


namespace D23API.Fields
{
	#region Описание поля, списка полей
	[DataContract(Namespace = "http://solrovan.ru")]	
	[KnownType(typeof(FieldOperationDescription))]
	[KnownType(typeof(List<FieldOperationDescription>))]
	public class FieldDescription
	{
		[DataMember]
		public string UID { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public string Type { get; set; }

		/// <summary>
		/// EmitDefaultValue false leaves a zero length out of the serialized form.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public int Length { get; set; }

		public string UserTitle
		{
			get
			{
				if (string.IsNullOrEmpty(Title)==false) return Title;
				return UID;
			}
		}

		[DataMember(EmitDefaultValue = false)]
		public List<FieldOperationDescription> AvailableOperations { get; set; }

		[DataMember]
		public FieldOptions Options;

		/// <summary>
		/// These two delegates carry no DataMember, so they exist only in the local process and are
		/// lost after serialization.
		/// </summary>
		public Func<object, IEnumerable<object>> ValuesEnumerator { get; set; }
		public Action ValueCacheReseter { get; set; }

		public override string ToString()
		{
			if(string.IsNullOrEmpty(Title) == false) return Title;
			return UID;
		}
	}
	#endregion

	#region Описание структуры данных

	[DataContract(Namespace = "http://solrovan.ru")]
	public class FieldValueWithTitle : IFieldValue
	{
		[DataMember]
		public object Value { get; set; }
		[DataMember]
		public string Title;

		public override string ToString()
		{
			if (Title != null) return Title;
			return Value.ToString();
		}
	}

	#endregion
}
