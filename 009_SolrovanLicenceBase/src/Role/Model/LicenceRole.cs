/*
 * Serializable licence role with a key name and personal and concurrent counts. All three are data
 * members, set once through the constructor.
 */
#region

using System.Data.SqlTypes;
using System.Runtime.Serialization;

#endregion

namespace Solrovan.Licence.Base.Role.Model
{
	[DataContract]
	public class LicenceRole
	{
		[DataMember]
		public string KeyName { get; private set; }

		[DataMember]
		public int PersonalAmount { get; private set; }

		[DataMember]
		public int ConcurrentAmount { get; private set; }

		public LicenceRole(string key_name, int personal_amount, int concurrent_amount)
		{
			KeyName = key_name;
			PersonalAmount = personal_amount;
			ConcurrentAmount = concurrent_amount;
		}
	}
}
