/*
 * Maps players, player profiles, accounts with their media-plan links and services, media-plan
 * owners and covenantees between database rows and object-model types. Reads call Select or
 * GetAllRows and turn each row into an object with a RowToX method. RowToAccount issues further
 * queries for the covenantee, the organization and the account's media-plan links, so reading one
 * account runs several queries. Player and profile links are synchronised by comparing the wanted
 * list with the stored list, so only the differences are inserted or deleted. The account grid
 * views join accounts to media plans, fold repeated account rows into one, and add payment totals
 * and organization names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;

namespace MediaPlanner.DataAccess
{
	public partial class MediaPlanDBAccessor : IDisposable
	{
		/// <summary>
		/// Table names passed to the generic insert, update, delete and GetAllRows helpers; several
		/// queries below spell the same names literally instead.
		/// </summary>
		private const string AccountsTable = "mp_accounts";
		private const string AccountMediaplansTable = "mp_account_mediaplans";
		private const string AccountServiceTable = "mp_account_services";

		private const string COVENANTEES_TABLE = "mp_covenantees";
		private const string PARAMETERS_TABLE = "PARAMETERS";
		private const string DAYPART_TABLE = "mp_dayparts";
		/// <summary>
		/// Format template in which {0} is a table name and {1} a numeric id.
		/// </summary>
		private const string SELECT_BY_ID = "SELECT * FROM {0} WHERE id = {1}";
		private const string DISCOUNT_TYPES_TABLE = "mp_discount_types";
		private const string DISCOUNT_VALUES_TABLE = "mp_discount_values";
		private const string  OrganizationAttributesTable = "mp_organization_attributes";
		private const string PaymentsTable = "mp_payments";
		private const string PhonogramsTable = "mp_phonograms";
		private const string ReplacementPhTable = "mp_replacement";
		private const string ScheduleTariffScaleTable = "mp_schedule_tariff_scale";
		private const string USED_DISCOUNTS_TABLE = "mp_used_discounts";
		private const string BaseCostsTable = "mp_base_costs";
		private const string GridBlockPositionsTable = "grid_clock_pos";
		private const string MediaPlansTable = "mp_mediaplans";
		private const string OrganizationsTable = "mp_organizations";
		private const string ReportsTable = "mp_reports";
		private const string PHTable = "ph";
		private const string PositionsTable = "mp_positions";
		private const string PositionReplacementTable = "mp_position_replacement";
		private const string SchedulesTable = "schedules";
		private const string SettingsTable = "mp_settings";
		private const string TariffScalesTable = "mp_tariff_scales";
		private const string StepTariffingTable = "mp_step_tariffing_values";
		private const string AttributesTable = "ATTRIBS";
		private const string UsersTable = "users";
		private const string ClosedDaysTable = "mp_closed_days";
		private const string GridsListTable = "NETWORKS";
		private const string PaymentTypesTable = "mp_payment_types";
		private const string MediaplanSchedulesTable = "mp_mediaplan_scheds";
		private const string SpotTypesTable = "mp_spot_types";
		private const string DbVersions = "components";
		private const string OwnersMediaplansTable = "mp_owners_mediaplans";
		private const string ApiUsers = "ApiUsers";
		private const string RunningAppTable = "mp_running_app";
		private const string SyncEventsTable = "mp_sync_events";

		/// <summary>
		/// Supplies Settings.VatEnabled and Settings.VatCoeff to CreateAccountsTableView(long), so
		/// it must be set before that method runs.
		/// </summary>
		IMediaPlannerComponent component;

		/// <summary>
		/// Загрузка плееров расписания
		/// </summary>
		/// <param name="schedule_id"></param>
		public List<Player> GetPlayersBySchedule(int schedule_id)
		{
			// The schedule id is formatted straight into the SQL text; a schedule with no players
			// yields an empty list.
			DataTable dt = this.Select(string.Format("select *from dmdb_Players where scheduleId={0}", schedule_id));
			List<Player> result = new List<Player>();
			foreach (DataRow row in dt.Rows)
				result.Add(this.RowToPlayer(row));
			return result;
		}

		public List<Player> GetPlayersByMediaplan(int media_plan_id)
		{
			// The subquery keeps only players linked to the media plan through
			// dmdb_Player_MediaPlan.
			DataTable dt =
				this.Select(string.Format("select *from dmdb_Players where id in (select playerId from dmdb_Player_MediaPlan where mediaPlanId={0})", media_plan_id));
			List<Player> result = new List<Player>();
			foreach (DataRow row in dt.Rows)
				result.Add(this.RowToPlayer(row));
			return result;
		}

		/// <summary>
		/// Makes the stored links for the plan match the given list. Example: stored {1,2,3} and
		/// wanted {2,4}: player 2 matches and is dropped from the stored list, 4 is inserted, and
		/// the leftover 1 and 3 are deleted. A non-positive plan id or a null list changes nothing,
		/// and an empty list deletes every link.
		/// </summary>
		public void UpdatePlayersByMediaplan(int media_plan_id, List<Player> players)
		{
			if ((media_plan_id <= 0) || (players == null))
				return;

			// One dictionary is reused for every statement; mp_id stays fixed and only player_id
			// is reassigned before each call.
			Dictionary<string, object> paramValues = new Dictionary<string, object>();
			paramValues.Add("mp_id", media_plan_id);
			paramValues.Add("player_id", 0);
			string insertSql = @"insert into dmdb_Player_MediaPlan (playerId, mediaPlanId) values(@player_id, @mp_id)";
			string deleteSql = @"delete from dmdb_Player_MediaPlan where playerId=@player_id and mediaPlanId=@mp_id";

			List<Player> playersInBase = this.GetPlayersByMediaplan(media_plan_id);
			foreach (Player p in players)
			{
				// Matched players are removed from playersInBase, so after this loop it holds only
				// stored links missing from the input. An id repeated in the input is matched
				// once, and the repeat reaches the insert branch.
				Player inBase = playersInBase.FirstOrDefault(x => x.Id == p.Id);
				if (inBase != null)
					playersInBase.Remove(inBase);
				else
				{
					paramValues["player_id"] = p.Id;
					this.SafeExecuteQuery(insertSql, paramValues);
				}
			}
			// Whatever remains in playersInBase was not requested, so its link row is deleted.
			foreach (Player p in playersInBase)
			{
				paramValues["player_id"] = p.Id;
				this.SafeExecuteQuery(deleteSql, paramValues);
			}
		}

		/// <summary>
		/// Загрузка всех профилей
		/// </summary>
		public List<PlayerProfile> GetPlayerProfiles()
		{
			// Reads every profile with no filter.
			DataTable table = this.Select("select *from dmdb_PlayerProfiles");

			List<PlayerProfile> profiles = new List<PlayerProfile>();
			foreach (DataRow row in table.Rows)
				profiles.Add(RowToPlayerProfile(row));
			return profiles;
		}

		public List<PlayerProfile> GetPlayerProfiles(int media_plan_id)
		{
			DataTable table = this.Select(
				string.Format("select *from dmdb_PlayerProfiles where id in (select playerProfileId from dmdb_PlayerProfile_MediaPlan where mediaPlanId={0})", media_plan_id));
			List<PlayerProfile> profiles = new List<PlayerProfile>();
			foreach (DataRow row in table.Rows)
				profiles.Add(this.RowToPlayerProfile(row));
			return profiles;
		}

		/// <summary>
		/// Uses the same diff as UpdatePlayersByMediaplan on dmdb_PlayerProfile_MediaPlan: matched
		/// profiles are left alone, new ones are inserted and leftover stored ones are deleted.
		/// </summary>
		public void UpdatePlayerProfilesByMediaplan(int media_plan_id, List<PlayerProfile> profiles)
		{
			if ((media_plan_id <= 0) || (profiles == null))
				return;

			Dictionary<string, object> paramValues = new Dictionary<string, object>();
			paramValues.Add("mp_id", media_plan_id);
			paramValues.Add("player_profile_id", 0);
			string insertSql =
					@"insert into dmdb_PlayerProfile_MediaPlan (playerProfileId, mediaPlanId) values(@player_profile_id, @mp_id)";
			string deleteSql =
					@"delete from dmdb_PlayerProfile_MediaPlan where playerProfileId=@player_profile_id and mediaPlanId=@mp_id";

			List<PlayerProfile> profilesInBase = this.GetPlayerProfiles(media_plan_id);
			foreach (PlayerProfile profile in profiles)
			{
				PlayerProfile inBase = profilesInBase.FirstOrDefault(x => x.Id == profile.Id);
				if (inBase != null)
					profilesInBase.Remove(inBase);
				else
				{
					paramValues["player_profile_id"] = profile.Id;
					this.SafeExecuteQuery(insertSql, paramValues);
				}
			}
			foreach (PlayerProfile profile in profilesInBase)
			{
				paramValues["player_profile_id"] = profile.Id;
				this.SafeExecuteQuery(deleteSql, paramValues);
			}
		}

		/// <summary>
		/// id must be a non-null int. A null apiUserId stays null, and null text columns become
		/// empty strings.
		/// </summary>
		private PlayerProfile RowToPlayerProfile(DataRow row)
		{
			return new PlayerProfile((int)row["id"])
			{
				ApiUserId =row.IsNull("apiUserId")?(int?)null: (int)row["apiUserId"],
				Name =row.IsNull("name")?"":(string)row["name"],
				Address =row.IsNull("address")?"":(string)row["address"],
				PathToRootId =row.IsNull("pathToRootId")?"":(string)row["pathToRootId"]
			};
		}

		/// <summary>
		/// Null text columns become empty strings, and the extName column fills NameExt.
		/// </summary>
		private Player RowToPlayer(DataRow row)
		{
			Player player = new Player((int)row["id"])
			{
				ScheduleId=row.IsNull("scheduleId")?(int?)null: (int)row["scheduleId"],
				Name =row.IsNull("name")?"":(string)row["name"],
				NameExt =row.IsNull("extName")?"":(string)row["extName"],
				RemoteName =row.IsNull("remoteName")?"":(string)row["remoteName"],
				Description =row.IsNull("description")?"":(string)row["description"],		
			};
			return player;
		}

		/// <summary>
		/// The id must exist: if no row matches, Rows[0] throws before RowToAccount runs.
		/// </summary>
		internal Account GetAccount(int id)
		{
			DataTable dt = this.Select("SELECT * FROM mp_accounts WHERE id = " + id.ToString());
			return this.RowToAccount(dt.Rows[0]);
		}

		public List<Account> GetAccounts(MediaPlan mediaPlan)
		{
			// The inner join returns only accounts linked to this media plan, each filled by
			// RowToAccount.
			string sql = string.Format(
				@"select acc.* from mp_accounts as acc inner join mp_account_mediaplans as acc_mp on acc.id = acc_mp.account_id and acc_mp.mediaplan_id={0}",
				mediaPlan.Id);
			DataTable dt = this.Select(sql);
			List<Account> result = new List<Account>();
			foreach (DataRow row in dt.Rows)
				result.Add(this.RowToAccount(row));
			return result;
		}

		public List<Account> GetAccounts(Covenantee covenantee)
		{
			return this.GetAccounts(covenantee, null);
		}

		/// <summary>
		/// With no organization, only the covenantee filters. Example: covenantee 5 and
		/// organization 7 give "covenantee_id = 5 and organization_id = 7".
		/// </summary>
		public List<Account> GetAccounts(Covenantee covenantee, Organization organization)
		{
			return this.GetAllRows(AccountsTable, RowToAccount,
				"covenantee_id = " + covenantee.Id.ToString()
				+ ((organization != null) ? " and organization_id = " + organization.Id.ToString() : ""));
		}

		/// <summary>
		/// Each call queries the covenantee (through its cache), the organization and the account's
		/// media-plan links, and each link loads its media plan. number is cast directly, so it
		/// must not be null. AdditionServices is not filled here; GetAccountServices loads services
		/// separately.
		/// </summary>
		private Account RowToAccount(DataRow row)
		{
			int id = (int)row["id"];
			Account account = new Account(id);
			account.Covenantee = this.GetCovenantee((int)row["covenantee_id"]);
			account.Organization = row["organization_id"] == DBNull.Value ? null : this.GetOrganization((int)row["organization_id"]);
			account.Date = row["date"] == DBNull.Value ? null : (DateTime?)row["date"];
			account.Price = row["price"] == DBNull.Value ? null : (decimal?)row["price"];
			account.SpotsCount = row["amount"] == DBNull.Value ? null : (int?)row["amount"];
			account.Number = (string)row["number"];
			// A null barter column reads as false.
			account.Barter = !row.IsNull("barter") && (bool)row["barter"];

			account.AccountMediaplans = this.GetAccountMediaplans(account);
			account.EditType = (AccountEditType)row["edit_type"];
			return account;
		}

		/// <summary>
		/// Each link points back to the given account. A null mediaplan_id leaves MediaPlan unset;
		/// otherwise the plan is loaded through GetMediaPlan with true as its second argument.
		/// </summary>
		private List<AccountMediaPlan> GetAccountMediaplans(Account account)
		{
			string sql = string.Format(@"select *from mp_account_mediaplans where account_id={0}", account.Id);
			DataTable dt = this.Select(sql);
			List<AccountMediaPlan> result = new List<AccountMediaPlan>();
			foreach (DataRow row in dt.Rows)
			{
				AccountMediaPlan amp = new AccountMediaPlan
				{
					Id = (int)row["id"],
					Account = account
				};
				if (!row.IsNull("mediaplan_id"))
					amp.MediaPlan = GetMediaPlan((int)row["mediaplan_id"], true);
				result.Add(amp);
			}
			return result;
		}

		private AccountService RowToAccountService(DataRow row)
		{
			int id = (int)row["id"];
			AccountService service = new AccountService(id);
			service.ServiceName = (string)row["service_name"];
			service.ServiceCost = row["service_cost"] == DBNull.Value ? null : (decimal?)row["service_cost"];
			return service;
		}

		/// <summary>
		/// The account row is inserted first because the link and service parameters read
		/// account.Id. Each id returned by ExecuteInsertQuery is written back onto its object.
		/// </summary>
		internal int AddAccount(Account account)
		{
			account.Id = this.ExecuteInsertQuery(AccountsTable, this.GetAccountParams(account));
			foreach (AccountMediaPlan mp in account.AccountMediaplans)
				mp.Id = this.ExecuteInsertQuery(AccountMediaplansTable, this.GetAccountMediaplanParams(mp));

			foreach (AccountService service in account.AdditionServices)
				service.Id = this.ExecuteInsertQuery(AccountServiceTable, this.GetAccountServiceParams(service));

			return account.Id;
		}

		private Dictionary<string, object> GetAccountParams(Account account)
		{
			Dictionary<string, object> paramValues = new Dictionary<string, object>();
			paramValues.Add("covenantee_id", account.Covenantee.Id);
			// Null members become DBNull.Value; the object cast gives both branches of the
			// conditional one type.
			paramValues.Add("organization_id", account.Organization != null ? account.Organization.Id : (object)DBNull.Value);
			paramValues.Add("number", account.Number);
			paramValues.Add("date", account.Date.HasValue ? account.Date.Value : (object)DBNull.Value);
			paramValues.Add("price", account.Price.HasValue ? account.Price.Value : (object)DBNull.Value);
			paramValues.Add("amount", account.SpotsCount.HasValue ? account.SpotsCount.Value : (object)DBNull.Value);
			paramValues.Add("barter", account.Barter);
			paramValues.Add("edit_type", (int)account.EditType);
			return paramValues;
		}

		/// <summary>
		/// Links and services with IsNew are inserted and take their new ids; the rest are updated
		/// by id. Items removed from these collections are not deleted here, which is left to
		/// DeleteAccountMediaplan and DeleteAccountService.
		/// </summary>
		internal void UpdateAccount(Account account)
		{
			this.ExecuteUpdateQuery(AccountsTable, "id = " + account.Id.ToString(), this.GetAccountParams(account));
			foreach (AccountMediaPlan mp in account.AccountMediaplans)
			{
				if (mp.IsNew())
					mp.Id = this.ExecuteInsertQuery(AccountMediaplansTable, this.GetAccountMediaplanParams(mp));
				else
					this.ExecuteUpdateQuery(AccountMediaplansTable, "id = " + mp.Id.ToString(), this.GetAccountMediaplanParams(mp));
			}

			foreach (AccountService service in account.AdditionServices)
				if (service.IsNew())
					service.Id = this.ExecuteInsertQuery(AccountServiceTable, this.GetAccountServiceParams(service));
				else
					this.ExecuteUpdateQuery(AccountServiceTable, "id = " + service.Id.ToString(), this.GetAccountServiceParams(service));
		}

		/// <summary>
		/// The left joins keep accounts with no media plan and give one row per link.
		/// GroupAccountItems then folds these rows into one per account, and modifyView adds the
		/// payment sum and organization name.
		/// </summary>
		internal DataTable CreateAccountsTableView()
		{
			string query = @"select mp_accounts.id as id,
                         mp_accounts.number,
                         mp_accounts.date,
						 mp_accounts.organization_id,
                         mp_accounts.price AS Total,
                         mp_account_mediaplans.mediaplan_id as mediaplan_id,
	                     mp_mediaplans.name as mediaplanName
						 from mp_accounts left join mp_account_mediaplans on mp_accounts.id = mp_account_mediaplans.account_id
						 left join mp_mediaplans on mp_account_mediaplans.mediaplan_id = mp_mediaplans.id";

			DataTable dt = this.Select(query);
			GroupAccountItems(dt);
			return modifyView(dt);
		}

		/// <summary>
		/// operation is neccessary because account may be linked with several media plans
		/// identical accounts should match with them.
		/// linking is done with accmediaplan table
		/// </summary>
		/// <param name="table"></param>
		private void GroupAccountItems(DataTable table)
		{
			// Rows are bucketed by account id. Example: account 7 linked to plans "A" and "B"
			// arrives as two rows; the first keeps mediaplanName "A,B" and the second is removed.
			// An account with no plan gets an empty name, since Convert.ToString turns DBNull into
			// an empty string.
			Dictionary<int, List<DataRow>> groups = new Dictionary<int, List<DataRow>>();
			//group all rows
			foreach (DataRow row in table.Rows)
			{
				int accountId = (int)row["id"];
				if (!groups.ContainsKey(accountId))
					groups.Add(accountId, new List<DataRow>());
				groups[accountId].Add(row);
			}
			//for accounts that linked with more then one media plan
			//modify row of joined table
			foreach (KeyValuePair<int, List<DataRow>> kv in groups)
			{
				DataRow row = kv.Value[0];
				row["mediaplanName"] = string.Join(",", JoinFielsToList(kv.Value, "mediaplanName"));
				// Removal happens in this second pass over the groups, not while table.Rows is
				// being enumerated. The kept row retains the first link's mediaplan_id.
				for (int i = 1; i < kv.Value.Count; i++)
					table.Rows.Remove(kv.Value[i]);
			}
		}

		/// <summary>
		/// Returns the field of each row as a string, in the order of the list.
		/// </summary>
		private List<string> JoinFielsToList(List<DataRow> items, string fieldName)
		{
			List<string> result = new List<string>();
			foreach (DataRow row in items)
				result.Add(Convert.ToString(row[fieldName]));
			return result;
		}

		/// <summary>
		/// The WHERE on mp_mediaplans.id drops rows without a matching plan, so only this plan's
		/// links remain. No grouping is done, so an account appears once per link to this plan.
		/// </summary>
		internal DataTable CreateAccountsTableView(MediaPlan mp)
		{
			string query =
				@"select mp_accounts.id,
                         mp_accounts.number,
                         mp_accounts.date,
						 mp_accounts.organization_id,
                         mp_accounts.price  AS Total,
                         mp_account_mediaplans.mediaplan_id as mediaplan_id,
	                     mp_mediaplans.name as mediaplanName
						 from mp_accounts left join mp_account_mediaplans on mp_accounts.id = mp_account_mediaplans.account_id
						 left join mp_mediaplans on mp_account_mediaplans.mediaplan_id = mp_mediaplans.id
                         where mp_mediaplans.id = " + mp.Id.ToString();
			DataTable dt = this.Select(query);
			return this.modifyView(dt);
		}

		private Dictionary<string, object> GetAccountServiceParams(AccountService accountService)
		{
			Dictionary<string, object> paramValues = new Dictionary<string, object>();
			paramValues.Add("account_id", accountService.Account.Id);
			paramValues.Add("service_name", accountService.ServiceName);
			paramValues.Add("service_cost", accountService.ServiceCost.HasValue ? accountService.ServiceCost.Value : (object)DBNull.Value);
			return paramValues;
		}

		public List<AccountService> GetAccountServices(Account account)
		{
			List<AccountService> result = this.GetAllRows(AccountServiceTable, RowToAccountService, "account_id = " + account.Id.ToString());
			foreach (var service in result)
				service.Account = account;
			return result;
		}

		private Dictionary<string, object> GetAccountMediaplanParams(AccountMediaPlan accMp)
		{
			var paramValues = new Dictionary<string, object>();
			paramValues.Add("account_id", accMp.Account.Id);
			if (accMp.MediaPlan != null)
				paramValues.Add("mediaplan_id", accMp.MediaPlan.Id);
			return paramValues;
		}

		/// <summary>
		/// Adds PaymentsSum and organizationName. For each row it loads the whole account, with all
		/// of RowToAccount's queries, sums the Price of its payments and looks up the organization
		/// name. Any exception during the name lookup, such as no matching row, is caught and
		/// leaves the empty name.
		/// </summary>
		private DataTable modifyView(DataTable table)
		{
			DataColumn c = new DataColumn("PaymentsSum", typeof(decimal));
			table.Columns.Add(c);

			DataColumn orgName = new DataColumn("organizationName", typeof(string));
			table.Columns.Add(orgName);

			foreach (DataRow row in table.Rows)
			{
				decimal value = 0;
				Account acc = GetAccount((int)row["id"]);
				List<Payment> payments = this.GetPayments(acc);
				foreach (Payment payment in payments)
				{
					value += payment.Price;
				}
				row["organizationName"] = "";
				if (row["organization_id"] != DBNull.Value)
				{
					try
					{
						DataTable dt = Select("SELECT * FROM mp_organizations WHERE id = " + ((int)row["organization_id"]).ToString());
						row["organizationName"] = dt.Rows[0]["name"];
					}
					catch { }
				}
				row["PaymentsSum"] = value;

			}
			return table;
		}

		/// <summary>
		/// Same steps as modifyView, written inline, plus an optional VAT column. Example: payments
		/// of 100 and 50 with VatCoeff 0.2 give PaymentsSum 150 and AmountWithVat 150 × 1.2 = 180.
		/// </summary>
		internal DataTable CreateAccountsTableView(long covenanteeId)
		{
			string query = @"select mp_accounts.id,
                         mp_accounts.number,
                         mp_accounts.date,
						 mp_accounts.organization_id,
                         mp_accounts.price AS Total,
                         mp_account_mediaplans.mediaplan_id as mediaplan_id,
	                     mp_mediaplans.name as mediaplanName
						 from mp_accounts 
						 left join mp_account_mediaplans on mp_accounts.id = mp_account_mediaplans.account_id
						 left join mp_mediaplans on mp_account_mediaplans.mediaplan_id = mp_mediaplans.id
                         where mp_accounts.covenantee_id = " + covenanteeId.ToString();
			DataTable dt = this.Select(query);
			GroupAccountItems(dt);
			DataColumn c = new DataColumn();
			c.ColumnName = "PaymentsSum";
			c.DataType = typeof(decimal);
			dt.Columns.Add(c);
			DataColumn orgName = new DataColumn();
			orgName.ColumnName = "organizationName";
			orgName.DataType = typeof(string);
			dt.Columns.Add(orgName);
			// AmountWithVat exists only when VAT is enabled, so code reading the table must check
			// for the column first.
			if (this.component.Settings.VatEnabled)
			{
				DataColumn column = new DataColumn();
				column.ColumnName = "AmountWithVat";
				column.DataType = typeof(decimal);
				dt.Columns.Add(column);
			}
			foreach (DataRow row in dt.Rows)
			{
				decimal value = 0;
				Account acc = GetAccount((int)row["id"]);
				List<Payment> payments = this.GetPayments(acc);
				foreach (Payment payment in payments)
				{
					value += payment.Price;
				}
				row["organizationName"] = "";
				if (row["organization_id"] != DBNull.Value)
				{
					try
					{
						DataTable table = Select("SELECT * FROM mp_organizations WHERE id = " + ((int)row["organization_id"]).ToString());
						row["organizationName"] = table.Rows[0]["name"];
					}
					catch { }
				}
				row["PaymentsSum"] = value;
				if (this.component.Settings.VatEnabled)
				{
					decimal amouWithVat = value * (decimal.One + this.component.Settings.VatCoeff);
					row["AmountWithVat"] = amouWithVat;
				}
			}
			return dt;
		}

		/// <summary>
		/// Issues only the delete on the accounts table; link and service rows are not touched by
		/// this call.
		/// </summary>
		internal void DeleteAccount(Account account)
		{
			this.ExecuteDeleteQuery(AccountsTable, "id = " + account.Id.ToString());
		}

		internal void DeleteAccountService(AccountService accountService)
		{
			this.ExecuteDeleteQuery(AccountServiceTable, "id = " + accountService.Id.ToString());
		}

		internal void DeleteAccountMediaplan(AccountMediaPlan accountMediaplan)
		{
			this.ExecuteDeleteQuery(AccountMediaplansTable, "id = " + accountMediaplan.Id.ToString());

		}

		/// <summary>
		/// Joins the owners link table to USERS and turns each row into a User through RowToUser.
		/// </summary>
		internal List<User> OwnersGet(int id_mediaplan)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Select");
			sb.AppendLine("u.*");
			sb.AppendLine($"from {OwnersMediaplansTable} mp");
			sb.AppendLine("JOIN USERS u ON mp.id_user = u.id");
			sb.AppendLine($"where mp.id_mediaplan = {id_mediaplan}");
			DataTable table = this.Select(sb.ToString());
			List<User> users = ConvertRows(table, RowToUser);
			return users;
		}

		/// <summary>
		/// Replaces all owners of the plan in a single batch: a delete, then one multi-row insert.
		/// Example: plan 9 with users 3 and 4 ends as "VALUES (9, 3),(9, 4)" once the trailing
		/// comma is trimmed. An empty list leaves only the delete. The sequence is enumerated
		/// twice, once by Any and once by foreach.
		/// </summary>
		internal void OwnersSave(int id_mediaplan, IEnumerable<User> _ownersOfMediaplan)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine($"delete from {OwnersMediaplansTable} where id_mediaplan = {id_mediaplan};");
			if (_ownersOfMediaplan.Any())
				sb.AppendLine($"INSERT INTO {OwnersMediaplansTable} (id_mediaplan, id_user) VALUES");
			foreach (User user in _ownersOfMediaplan)
			{
				sb.AppendFormat("({0}, {1}),", id_mediaplan, user.Id);
			}
			string sql = sb.ToString().Trim(',');
			Query(sql);
		}

		#region ICRUD< Covenantee > Members

		/// <summary>
		/// Создает контрагента в БД
		/// </summary>
		/// <param name="covenantee"></param>
		/// <returns></returns>
		public int AddCovenantee(Covenantee covenantee)
		{
			// Returns the id from ExecuteInsertQuery without assigning it to covenantee.Id or
			// adding it to covenanteeCache.
			return this.ExecuteInsertQuery(COVENANTEES_TABLE, GetCovenanteeParams(covenantee));
		}

		/// <summary>
		/// Удаляет контрагента из БД
		/// </summary>
		/// <param name="covenantee"></param>
		public void DeleteCovenantee(Covenantee covenantee)
		{
			this.ExecuteDeleteQuery(COVENANTEES_TABLE, "id = " + covenantee.Id.ToString());
		}

		/// <summary>
		/// Сохраняет контрагента в базе
		/// </summary>
		/// <param name="covenantee"></param>
		public void UpdateCovenantee(Covenantee covenantee)
		{
			// covenanteeCache is not changed here; GetCovenantee keeps returning the object it
			// already cached for this id.
			this.ExecuteUpdateQuery(COVENANTEES_TABLE, "id = " + covenantee.Id.ToString(), GetCovenanteeParams(covenantee));
		}

		/// <summary>
		/// Возвращает контрагента из базы
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Covenantee GetCovenantee(int id)
		{
			// The check and the insert run under one lock, so concurrent callers loading the same
			// id cannot both add it. A missing id makes Rows[0] throw, and nothing is cached.
			lock (covenanteeCache)
			{
				if (covenanteeCache.ContainsKey(id))
					return covenanteeCache[id];
				else
				{
					DataTable dt = this.Select("SELECT * FROM mp_covenantees WHERE id = " + id.ToString());

					covenanteeCache.Add(id, this.RowToCovenantee(dt.Rows[0]));
					return covenanteeCache[id];
				}
			}
		}

		/// <summary>
		/// Возвращает всех контрагентов из базы
		/// </summary>
		/// <returns></returns>
		public List<Covenantee> GetCovenantees()
		{
			return GetAllRows(COVENANTEES_TABLE, this.RowToCovenantee);
		}

		/// <summary>
		/// The filter text goes to GetAllRows the same way GetAccounts passes its condition string.
		/// </summary>
		public List<Covenantee> GetCovenantees(string filter)
		{
			return GetAllRows(COVENANTEES_TABLE, this.RowToCovenantee, filter);
		}

		/// <summary>
		/// Параметры контрагента для записи в БД
		/// </summary>
		/// <param name="covenantee"></param>
		/// <returns></returns>
		private static Dictionary<string, object> GetCovenanteeParams(Covenantee covenantee)
		{
			// ResponsibleManager is read unconditionally, so it must be set. The modificationTime
			// entry carries the text GetDate() rather than a value, and no field here is mapped to
			// DBNull.
			Dictionary<string, object> paramValues = new Dictionary<string, object>()
			{
				{"name", covenantee.Name},
				{"contacts", covenantee.Contacts},
				{"users_id", covenantee.ResponsibleManager.Id},
				{"::modificationTime", "GetDate()"},
				{"agency", covenantee.Agency},
				{"discount_type", covenantee.DiscountType},
				{"discount_value", covenantee.DiscountValue},
				{"use_discount", covenantee.UseDiscount },
				{"ID_Number", covenantee.ID_number},
			};
			return paramValues;
		}
		#endregion
	}
}
