/*
 * Holds one account's billing details, links to its parties, its media plans through
 * AccountMediaPlan rows and its extra services as AccountService items. Values live in plain
 * fields. Only PaymentsSum reads stored data, through the accessor passed in.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel {
	public class Account : BusinessEntity {
		private DateTime? date;
		private decimal? price;
		private int? spotsCount;
		private string number;
		private bool barter;
		private Covenantee covenantee;
		private Organization organization;
		/// <summary>
		/// New accounts start in Auto edit mode until a caller sets EditType.
		/// </summary>
		private AccountEditType editType = AccountEditType.Auto;
		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them at once; the setters
		/// can still replace them.
		/// </summary>
		private List<AccountMediaPlan> accountMediaplans = new List<AccountMediaPlan>();
		private List<AccountService> additionServices = new List<AccountService>();

		public Account() { }

		public Account(int id)
			: base(id) {
		}

		public DateTime? Date {
			get { return date; }
			set { date = value; }
		}

		/// <summary>
		/// Sum gives back the same value as Price, null included.
		/// </summary>
		public decimal? Sum {
			get {
				try {
					return price;
				} catch {
					return null;
				}
			}
		}

		public decimal? Price {
			get { return price; }
			set { price = value; }
		}

		public int? SpotsCount {
			get { return spotsCount; }
			set { spotsCount = value; }
		}

		public string Number {
			get { return number; }
			set { number = value; }
		}

		public bool Barter {
			get { return barter; }
			set { barter = value; }
		}

		public Covenantee Covenantee {
			get { return covenantee; }
			set { covenantee = value; }
		}

		public Organization Organization {
			get { return organization; }
			set { organization = value; }
		}

		public List<AccountMediaPlan> AccountMediaplans {
			get { return accountMediaplans; }
			set { accountMediaplans = value; }
		}

		/// <summary>
		/// Asks the accessor for this account's payments on every call and adds up their Price
		/// values; with no payments the result is 0.
		/// </summary>
		public decimal PaymentsSum(MediaPlanDBAccessor db) {
			decimal sum = 0;
			foreach (Payment payment in db.GetPayments(this))
				sum += payment.Price;
			return sum;
		}

		public List<AccountService> AdditionServices {
			get { return additionServices; }
			set { additionServices = value; }
		}

		public AccountEditType EditType {
			get { return editType; }
			set { editType = value; }
		}
	}
}
