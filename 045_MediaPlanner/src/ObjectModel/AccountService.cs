/*
 * Describes one extra service billed on an account: a name, an optional cost and the owning
 * account.
 */
using System.ComponentModel;

namespace MediaPlanner.ObjectModel {
	public class AccountService : BusinessEntity {
		public AccountService() { }

		public AccountService(int id)
			: base(id) {
		}

		private Account account;

		/// <summary>
		/// Hidden from property grids, so the owning account is not offered as an editable
		/// property.
		/// </summary>
		[Browsable(false)]
		public Account Account {
			get { return account; }
			set { account = value; }
		}

		private string serviceName;

		public string ServiceName {
			get { return serviceName; }
			set { serviceName = value;}
		}

		private decimal? serviceCost;

		public decimal? ServiceCost {
			get { return serviceCost; }
			set { serviceCost = value; }
		}
	}
}
