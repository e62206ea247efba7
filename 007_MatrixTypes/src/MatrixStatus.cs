/*
 * Standalone matrix status and type; only the status flag is a data member, so type is left out of
 * the serialized contract.
 */
using System;
using System.Runtime.Serialization;
using Solrovan;

namespace MatrixTypes 
{
	[DataContract]
	public class MatrixStatus : IMatrixStatus
	{
		[DataMember]
		bool status;

		private MatrixTypes type;

		public MatrixStatus()
		{
		}

		public bool Status
		{
			get{ return status;}
			set{ status = value; }
		}

		public MatrixTypes Type
		{
			get{ return type; }
			set{ type = value; }
		}
	}
}
