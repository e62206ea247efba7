/*
 * Links one account to one media plan as an entity of its own. The pair constructor sets both ends
 * and passes no id to the base class, while the id constructor sets only the id.
 */
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel {
	public class AccountMediaPlan : BusinessEntity {
		public AccountMediaPlan() { }

		public AccountMediaPlan(Account account, MediaPlan mediaPlan) {
			this.account = account;
			this.mediaPlan = mediaPlan;
		}

		public AccountMediaPlan(int id)
			: base(id) {
		}

		private MediaPlan mediaPlan;

		public MediaPlan MediaPlan {
			get { return mediaPlan; }
			set { mediaPlan = value; }
		}

		private Account account;

		public Account Account {
			get { return account; }
			set { account = value; }
		}
	}
}
