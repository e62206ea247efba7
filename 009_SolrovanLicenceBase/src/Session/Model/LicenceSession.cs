/*
 * Serializable reply to a session call, holding time, status and error strings.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Solrovan.Licence.Base.Session.Model
{
	[DataContract]
	public class LicenceSession
	{
		[DataMember]
		public string Time { get; private set; }

		[DataMember]
		public string Status { get; private set; }

		[DataMember]
		public string Error { get; private set; }

		public LicenceSession(string time, string status, string error)
		{
			Time = time;
			Status = status;
			Error = error;
		}

		/// <summary>
		/// This constructor leaves Time null.
		/// </summary>
		public LicenceSession(string status, string error)
		{
			Status = status;
			Error = error;
		}
	}
}
