/*
 * Holds a matrix type alone; its type field is the serialized data member.
 */
using System;
using System.Runtime.Serialization;
using Solrovan;

namespace MatrixTypes
{
	[DataContract]
	public class MatrixType : IMatrixType
	{
		[DataMember]
		private MatrixTypes type;
	
		public MatrixType()
		{

		}

		public MatrixTypes Type
		{
			get{ return type; }
			set{ type = value; }
		}
	}
}
