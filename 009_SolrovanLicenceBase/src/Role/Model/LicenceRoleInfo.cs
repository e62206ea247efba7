/*
 * Pairs a role key name with a licence type.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Solrovan.Licence.Base.Role.Model
{
	/// <summary>
	/// Personal is 0 and Concurrent is 1.
	/// </summary>
	public enum LicenceType
	{
		Personal,
		Concurrent
	}

	[DataContract]
	public class LicenceRoleInfo
	{
		[DataMember]
		public string KeyName { get; private set; }

		/// <summary>
		/// This property lacks DataMember, so it is not sent, and a deserialized instance reads
		/// Personal.
		/// </summary>
		public LicenceType LicenceRoleType { get; private set; }

		public LicenceRoleInfo(string key_name, LicenceType licence_role_type)
		{
			KeyName = key_name;
			LicenceRoleType = licence_role_type;
		}
	}
}
