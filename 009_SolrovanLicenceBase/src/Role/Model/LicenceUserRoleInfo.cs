/*
 * Holds one database row's values as SqlTypes, so each can be SQL NULL. The amounts are kept as
 * SqlString, unlike LicenceRole's int counts, and the class is not a data contract.
 */
using System.Data.SqlTypes;

namespace Solrovan.Licence.Base.Role.Model
{
	public class LicenceUserRoleInfo
	{
		public SqlInt32 LicenceTypeId { get; private set; }
		public SqlString KeyName { get; private set; }
		public SqlString PersonalAmount { get; private set; }
		public SqlString ConcurrentAmount { get; private set; }

		public LicenceUserRoleInfo(SqlInt32 LicenceTypeId, SqlString KeyName, SqlString PersonalAmount,
			SqlString ConcurrentAmount)
		{
			this.LicenceTypeId = LicenceTypeId;
			this.KeyName = KeyName;
			this.PersonalAmount = PersonalAmount;
			this.ConcurrentAmount = ConcurrentAmount;
		}
	}
}
