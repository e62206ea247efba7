/*
 * Manages the bills (accounts) and payments panes of the media planner control: it loads their
 * table views from the data accessor, trims them to the current user's media plans when the user
 * lacks manager access, and binds them to the grids. Editing, adding and deleting go through
 * permission checks and modal forms. After a successful edit the affected grids and the current
 * media plan row are rebuilt. The accountsFilter and paymentsFilter flags decide which rows load:
 * the accounts grid can follow the selected media plan, and the payments grid can follow the
 * selected account. Because of this, a change of account selection reloads payments only while
 * that filter is on. Overdue, underpaid bills are highlighted while cells are formatted, and Home,
 * End, Insert, Delete and Enter act as grid shortcuts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using storm.controls;
using MediaPlanner;
using MediaPlanner.Reports;
using MediaPlanner.ObjectModel;
using NetHelpers.Localized;
using Solrovan.Events;
using Solrovan.Plugins;
using MediaPlanner.DataAccess;
using Solrovan.Sys;
using Solrovan.Helpers;
using System.Linq;


using MediaPlanner.Utilities;

namespace MediaPlanner
{
	[LocalizedDisplayNameAttribute("PluginName_Str", typeof(MediaPlanner.Properties.Resources))]
	[LocalizedDescriptionAttribute("PluginDescription_Str", typeof(MediaPlanner.Properties.Resources))]
	[LocalizedCategoryAttribute("PlanningCategory_Str", typeof(MediaPlanner.Properties.Resources))]
	[LocalizedHelpURI("url_Mediaplaner_help", typeof(MediaPlanner.Properties.Resources))]
	[ResourceImageAttribute("MediaplannerIcon", typeof(MediaPlanner.Properties.Resources))]
	public partial class MediaPlannerControl : System.Windows.Forms.UserControl, IMediaPlannerComponent, IBasePlugin, IWindowPlugin
	{
		/// <summary>
		/// When true, the accounts grid shows only the bills of the selected media plan; it is
		/// flipped only by ChangeAccountsFilterState, which also updates the toolbar button.
		/// </summary>
		bool accountsFilter = false;
		/// <summary>
		/// When true, the payments grid shows only the payments of the selected account; it is
		/// flipped only by ChangePaymentsFilterState.
		/// </summary>
		bool paymentsFilter = false;
		int _currentMediaPlanId = 0;

		private IPluginSite PluginSite;
		
		private IEventServerConnection EventSubscription;
		private int _currentCovenanteeId = -1;
		int selectedMediaplanId = 0;
		ContentChecker contentChecker;
		SyncContext syncContext;
		
		bool phonogramsFilter = false;

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private SplitContainer topBottomSplitContainer;
		private Splitter splitter2;
		private ContextMenuStrip popupMenuStrip;
		private ToolStripMenuItem viewingGridsToolStripMenuItem;
		private ToolStripMenuItem rateShedulesToolStripMenuItem;
		private ToolStripMenuItem managersToolStripMenuItem;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripMenuItem reportsToolStripMenuItem;
		private Button popupMenuButton;
		private Panel topPanel;
		private Label dateTimeLabel;
		private TabControl trailersTabControl;
		private TabPage paymentsTabPage;
		private TabPage trailersTabPage;
		private DataGridViewEx trailersGrid;
		private GroupBox contactInfoBox;
		private Panel counterpartiesPanel;
		private ToolStrip covenanteesToolStrip;
		private ToolStripLabel covenanteeToolStripLabel;
		private ToolStripButton removeCovenanteeToolStripButton;
		private ToolStripButton changeCovenanteesToolStripButton;
		private ToolStripButton addCovenanteeToolStripButton;
		private Panel mediaplansPanel;
		private ToolStrip mediaplanToolStrip;
		private ToolStripLabel mediaplanToolStripLabel;
		private ToolStripButton removeMediaplanToolStripButton;
		private ToolStripButton changeMediaplanToolStripButton;
		private ToolStripButton addMediaplanToolStripButton;
		private Splitter splitter1;
		private DataGridViewEx covenanteesGrid;
		private DataGridViewEx accountsGrid;
		private TextBox contactsTextBox;
		private ToolTip toolTip;
		private DataGridViewEx mediaplansGrid;
		private ToolStripButton newMediaPlanBillToolStripButton;
		private ToolStripLabel covenanteeFilteredLabel;
		private ToolStripLabel mediaplanFilterLabel;
		private SplitContainer splitContainer1;
		private DataGridViewEx paymentGrid;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem closeDayToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripLabel trailersFilterLabel;
		private ToolStripButton playTrailerBtn;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton deleteTrailerBtn;
		private ToolStripDropDownButton addTrailerBtn;
		private ToolStripMenuItem addTrailerMenuItem1;
		private ToolStripMenuItem addTrailerMenuItem2;
		private ToolStripMenuItem addTrailerMenuItem3;
		private ToolStripButton editTrailerBtn;
		private ToolStripLabel toolStripLabel1;
		private ToolStripButton unselectMediaplanBtn;
		private ToolStrip toolStrip3;
		private ToolStripButton accountsFilterStrBtn;
		private ToolStripLabel toolStripLabel6;
		private ToolStripButton removeAccountStrBtn;
		private ToolStripButton changeAccountStrBtn;
		private ToolStripButton addAccountStrBtn;
		private ToolStripLabel toolStripLabel7;
		private ToolStrip toolStrip2;
		private ToolStripButton paymentFilterStrToolStripBtn;
		private ToolStripLabel toolStripLabel3;
		private ToolStripButton removePaymentStrBtn;
		private ToolStripButton changePaymentStrBtn;
		private ToolStripButton addPaymentStrBtn;
		private ToolStripLabel toolStripLabel4;
		private ToolStripButton toolStripButton1;
		private ToolStripLabel toolStripLabel2;
		private ToolStripButton toolStripButton7;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton toolStripButton8;
		private ToolStripButton toolStripButton9;
		private ToolStripDropDownButton toolStripDropDownButton2;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem toolStripMenuItem6;
		private ToolStripButton toolStripButton10;
		private ToolStripLabel toolStripLabel5;
		private BindingSource bindingSourceMediaPlans;
		private BindingSource trailersBindingSource;
		private BindingSource bindingSourceCovenantees;
		private BindingSource bindingSourceAccounts;
		private BindingSource bindingSourcePayments;
		private ToolStripButton clearFiltersBtn;
		private ToolStripButton ReporttoolStripButton;
		private GridContextMenu gridContextMenu1;
		private GridContextMenu gridContextMenu2;
		private GridContextMenu gridContextMenu3;
		private GridContextMenu gridContextMenu4;
		private GridContextMenu gridContextMenu5;
		private ToolStripButton mediaPlanAirCertificateReportBtn;
		private ToolStripButton mediaPlanReportToolStripBtn;
		private ToolStripButton moveMediaPlanButton;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton copyMediaplanButton;
		private ToolStripMenuItem refreshToolStripMenuItem;
		private ToolStripMenuItem localSettingsToolStripMenuItem;
		private ToolStripMenuItem releaseControlMenuItem;
		private ToolStripMenuItem relocatingSpotsMenuItem;
		private DataGridViewTextBoxColumnEx paymentIdColumn;
		private DataGridViewTextBoxColumnEx accountNumber;
		private DataGridViewTextBoxColumnEx payment_date;
		private DataGridViewTextBoxColumnEx price;
		private DataGridViewTextBoxColumnEx order_number;
		private ToolStripMenuItem checkMediaplansMenuItem;
		private ToolStripMenuItem extractScheduleMenuItem;
		private ToolStripMenuItem mpTransformMenuItem;
		private ToolStripButton clearContractorFiltersBtn;
		private ToolStripMenuItem FilesControlMenuItem;
		private ToolStripButton unselectContractorBtn;
		private ToolStripMenuItem frequencesMenuItem;
		private ToolStripMenuItem ChangeSchedulesMenuItem;
		private DataGridViewTextBoxColumnEx accountIdColumn;
		private DataGridViewTextBoxColumnEx billNumberColumn;
		private DataGridViewTextBoxColumnEx billArtificialPersonColumn;
		private DataGridViewTextBoxColumn acountsMPColumn;
		private DataGridViewTextBoxColumnEx billDateColumn;
		private DataGridViewTextBoxColumnEx billAmountColumn;
		private DataGridViewTextBoxColumnEx paymentsAmountColumn;
		private DataGridViewTextBoxColumnEx mediaplan_id;
		private DataGridViewTextBoxColumn organization_id;
		private ToolStripButton editMpOwnersButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem addScheduleMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton lastActivityFilterButton;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem ReferentialIntegrityToolStripMenuItem;
		private ToolStripButton changeMediaplanCardToolStripButton;
		private DataGridViewTextBoxColumn trailerIdColumn;
		private DataGridViewTextBoxColumn CovenanteeID;
		private DataGridViewTextBoxColumnEx CovenanteeColumn;
		private DataGridViewTextBoxColumnEx trailerNumberColumn;
		private DataGridViewTextBoxColumnEx trailerNameColumn;
		private DataGridViewTextBoxColumn mediaPlanNamePropertyColumn;
		private DataGridViewTextBoxColumnEx trailerTypeColumn;
		private DataGridViewTextBoxColumnEx trailerTemplateTypeColumn;
		private DataGridViewTextBoxColumn phMediaPlanColumn;
		private DataGridViewTextBoxColumn phInnerPhonogramsColumn;
		private DataGridViewTextBoxColumnEx phDurationColumn;
		private DataGridViewTextBoxColumnEx MediaPlanName;
		private DataGridViewTextBoxColumn phDDB_IDColumn;
		private DataGridViewTextBoxColumn phID_NumberColumn;
		private DataGridViewTextBoxColumnEx phCategoryColumn;
		private DataGridViewTextBoxColumnEx phCastColumn;
		private DataGridViewTextBoxColumnEx phVoiceColumn;
		private DataGridViewTextBoxColumn covenanteeIdColumn;
		private DataGridViewTextBoxColumnEx covenanteeNameColumn;
		private DataGridViewTextBoxColumn ResponsibleManagerIdColumn;
		private DataGridViewTextBoxColumnEx responsibleManagerColumn;
		private DataGridViewTextBoxColumnEx covenanteeContactsColumn;
		private DataGridViewTextBoxColumnEx InsertionTime;
		private DataGridViewTextBoxColumnEx ModificationTime;
		private DataGridViewTextBoxColumnEx Organization1;
		private DataGridViewTextBoxColumnEx Organization2;
		private DataGridViewTextBoxColumnEx Organization3;
		private DataGridViewTextBoxColumn mediaPlanIdColumn;
		private DataGridViewTextBoxColumnEx mediaplanNameColumn;
		private DataGridViewTextBoxColumnEx nameDetailedColumn;
		private DataGridViewTextBoxColumnEx dateBeginColumn;
		private DataGridViewTextBoxColumnEx dateEndColumn;
		private DataGridViewTextBoxColumnEx dateCreationColumn;
		private DataGridViewTextBoxColumnEx dateModificationColumn;
		private DataGridViewTextBoxColumnEx mediaPlanFrequencyColumn;
		private DataGridViewTextBoxColumnEx Schedules;
		private DataGridViewTextBoxColumnEx mediaPlanStatusColumn;
		private DataGridViewTextBoxColumnEx mediaPlanCostColumn;
		private DataGridViewTextBoxColumnEx ReleasedCost;
		private DataGridViewTextBoxColumnEx Bills;
		private DataGridViewTextBoxColumnEx Payments;
		private DataGridViewTextBoxColumnEx PaymentWay;
		private DataGridViewTextBoxColumnEx Covenantee;
		private DataGridViewTextBoxColumnEx Balance;
		private DataGridViewTextBoxColumnEx User;
		private DataGridViewTextBoxColumnEx MediaplanType;
		private DataGridViewTextBoxColumnEx description;
		private DataGridViewTextBoxColumnEx spots_count;
		private DataGridViewTextBoxColumnEx TariffScale;
		private ToolStripMenuItem playHistoryControlMenuItem;
		private ToolStripMenuItem linuxPlayHistoryControlMenuItem;
		private ToolStripButton simpleChangeMediaplanToolStripButton;

		/// <summary>
		/// Win32 SetParent reparents the window whose handle is child under newParent and returns
		/// the previous parent's handle.
		/// </summary>
		[DllImport("user32.dll")]
		static private extern IntPtr SetParent(IntPtr child,IntPtr newParent);
		#endregion

		/// <summary>
		/// Every permission check, data accessor call, settings read and log write in the methods
		/// below goes through this instance.
		/// </summary>
		private readonly MediaPlannerControl component;
		
		private ListDictionary openedMediaPlanForms = new ListDictionary();
		private Dictionary<ReportTypes, IReportParams> reports = new Dictionary<ReportTypes, IReportParams>();
		
		private GridSettings gridSettings;
		private System.Windows.Forms.Timer dateChangeTimer;

		/// <summary>
		/// Deletes the selected bill only if the user has the finance right, the bill has no
		/// payments and the user confirms. It then logs the deletion and rebuilds both financial
		/// grids.
		/// </summary>
		private void removeBillButton_Click(object sender, System.EventArgs e)
		{
			Account account = GetSelectedAccount();
			if (account == null)
				return;

			if (!component.CheckPermission(RIGHTS.TMP_MEDIAPLANNER_FINANCE_ACCOUNTS_PAYMENTS, false))
				return;
			
			// A bill that already has payments is never deleted; the message shows its number so
			// the user can find and remove those payments first.
			if (component.DataAccessor.GetPayments(account).Count > 0)
			{
				MessageBox.Show(string.Format(MediaPlanner.Properties.Resources.Str_AccountDontRemoveUsedPayments, account.Number));
				return;
			}

			if (MessageBox.Show(MediaPlanner.Properties.Resources.Str_AccountRemoveConfirmation, 
				MediaPlanner.Properties.Resources.Str_Confirmation, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				component.DataAccessor.DeleteAccount(account);

				// Writes one Delete log entry per media plan linked to the bill, so a bill linked
				// to two plans produces two entries, each naming the plan, its contractor and the
				// bill.
				foreach (AccountMediaPlan r in account.AccountMediaplans)
				{
					StringBuilder message = new StringBuilder();

					message.AppendFormat("@ Delete bill @ Mediaplan={0}({1}), ", r.MediaPlan.Id, r.MediaPlan.Name);
					message.AppendFormat("Contractor={0}({1}), ", r.MediaPlan.Covenantee.Id, r.MediaPlan.Covenantee.Name);
					message.AppendFormat("Account={0}({1}), ", account.Id, account.Number);
					// The date is appended only when set; without it the message ends after the
					// account part.
					if (account.Date.HasValue)
						message.AppendFormat("Date={0}", account.Date);
					component.WriteLog(message.ToString(), Utilities.Actions.Delete);
				}

				// The selected row is dropped at once, then both grids are reloaded from the data
				// accessor and the media plan row is refreshed so its figures reflect the removed
				// bill.
				accountsGrid.Rows.Remove(accountsGrid.SelectedRows[0]);
				UpdateAccountsGrid();
				UpdatePaymentsGrid();
				RefreshCurrentMediaPlanRow();
			}
		}

		/// <summary>
		/// Opens the bill form for the selected bill; both grids and the current media plan row are
		/// rebuilt only when the form returns OK.
		/// </summary>
		private void changeBillButton_Click(object sender, System.EventArgs e)
		{
			Account account = GetSelectedAccount();
			if (account == null)
				return;
			
			if (!component.CheckPermission(RIGHTS.TMP_MEDIAPLANNER_FINANCE_ACCOUNTS_PAYMENTS, false))
				return;
			
			using (HourGlassCursor cursor = new HourGlassCursor())
			using (MediaPlanner.Forms.BillForm billForm = new MediaPlanner.Forms.BillForm(component, account, this))
			{
				// Disposing the cursor here ends the wait cursor once the form is built, so it
				// does not stay on while the modal dialog is open.
				cursor.Dispose();

				var result = billForm.ShowDialog();
				if (result == DialogResult.OK)
				{
					UpdateAccountsGrid();
					UpdatePaymentsGrid();
					RefreshCurrentMediaPlanRow();
				}
			}
		}

		/// <summary>
		/// Creates a new bill for the selected media plan; with no plan selected nothing happens.
		/// </summary>
		private void newMediaPlanBillToolStripButton_Click(object sender, System.EventArgs e)
		{
			using (HourGlassCursor cursor = new HourGlassCursor())
			{
				MediaPlan mediaplan = GetSelectedMediaPlan();
                if (mediaplan != null)
				{
					// Returning here leaves both using blocks, so the wait cursor is still
					// released when the permission check fails.
					if (!component.CheckPermission(RIGHTS.TMP_MEDIAPLANNER_FINANCE_ACCOUNTS_PAYMENTS, false))
						return;
					
					using (MediaPlanner.Forms.BillForm billForm = new MediaPlanner.Forms.BillForm(component, mediaplan, this))
					{
						cursor.Dispose();

						var result = billForm.ShowDialog();
						// Only the accounts grid is reloaded, because a new bill has no payments
						// yet.
						if (result == DialogResult.OK)
							UpdateAccountsGrid();
					}
				}
			}
		}

		/// <summary>
		/// Enables the edit, delete, report and add-payment buttons only while a bill row is
		/// selected, since each of them acts on GetSelectedAccount.
		/// </summary>
		private void UpdateAccountsGridSelection()
		{
			var itemSelected = accountsGrid.SelectedRows.Count > 0;
            
			changeAccountStrBtn.Enabled = itemSelected;
			removeAccountStrBtn.Enabled = itemSelected;
			ReporttoolStripButton.Enabled = itemSelected;
			addPaymentStrBtn.Enabled = accountsGrid.SelectedRows.Count > 0;
		}

		private Account GetSelectedAccount()
		{
			if (accountsGrid.SelectedRows.Count < 1)
				return null;
			
			// The id is read from the first selected row and cast to int; the Account returned is
			// loaded again through the data accessor rather than built from the row's cells.
			int id = (int)accountsGrid.SelectedRows[0].Cells[accountIdColumn.Name].Value;

			return component.DataAccessor.GetAccount(id);
		}

		private void UpdateAccountsGrid()
		{
			int? coveneteeId = GetSelectedCovenanteeId();

			// This view is only a default: it stays bound when the media plan filter is on but no
			// media plan is selected.
			DataTable accountsView = component.DataAccessor.CreateAccountsTableView(-1);
			if (!accountsFilter)
			{
				accountsView = component.DataAccessor.CreateAccountsTableView();
				// Users without manager access keep only bills whose media plan they own; rows are
				// removed from the table before it is bound.
				if (!component.CheckPermission(RIGHTS.TMP_MEDIAPLANNER_MEDIAPLAN_MANAGER_ACCESS, true))
					FilterPaymentsAccountsByUser(accountsView, "mediaplan_id");
			}
			else
			{
				MediaPlan mediaplan = GetSelectedMediaPlan();
				if (mediaplan != null)
					accountsView = component.DataAccessor.CreateAccountsTableView(mediaplan);
			}
					
			bindingSourceAccounts.DataSource = accountsView;
			
			UpdateAccountsGridSelection();
			// Binding a new DataTable resets the grid's sort, so the saved order is applied again
			// afterwards.
			accountsGrid.RestoreSortOrder();
		}

		private void accountsGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateAccountsGridSelection();
			// Payments depend on the selected account only while the payments filter is on, so
			// otherwise a selection change leaves them untouched.
			if (paymentsFilter)
				UpdatePaymentsGrid();
		}

		/// <summary>
		/// Colours a bill row with the conflict colour when it is past its payment delay and
		/// payments do not yet cover the bill amount.
		/// </summary>
		private void accountsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView grid = (DataGridView)sender;

			if (grid.Rows.Count <= e.RowIndex)
				return;
			
			// A delay of 0 disables the highlighting entirely.
			if (Settings.DefaultPeridDelayForBill == 0)
				return;
			
			object value = grid.Rows[e.RowIndex].Cells["billDateColumn"].Value;
			
			string valueString = value.ToString();
			// An empty date cell has empty text (DBNull converts to an empty string), and such a
			// bill is never highlighted.
			if (string.IsNullOrEmpty(valueString))
				return;
			
			DateTime date = Convert.ToDateTime(value);
			
			// With a delay of 10 days, a bill dated 10 days ago is still in time and is left
			// alone; at 11 days it goes on to the amount check.
			if (DateTime.Now.Date <= date.AddDays(Settings.DefaultPeridDelayForBill).Date)
				return;
			
			decimal paymentsAmount = (decimal)grid.Rows[e.RowIndex].Cells["paymentsAmountColumn"].Value;
			decimal billAmount = (decimal)grid.Rows[e.RowIndex].Cells["billAmountColumn"].Value;
			
			// Example: payments 500 against a bill of 800 is highlighted; payments of 800 or more
			// are not.
			if (paymentsAmount >= billAmount)
				return;

			
			e.CellStyle.BackColor = component.Settings.ConflictColor;
			

		}
		
		private void accountsGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Any key combined with Ctrl, Alt or Shift is left to the grid's default handling.
			if ((e.Control) || (e.Alt) || (e.Shift))
				return;
			
			switch (e.KeyValue)
			{
				case 36: //Home
					SetCurrentGridRow(accountsGrid, 0);
					return;
				case 35: //End
					// End passes Rows.Count, one past the last row index, to SetCurrentGridRow.
					SetCurrentGridRow(accountsGrid, accountsGrid.Rows.Count);
					return;
				case 45: //Insert
					button1_Click(null,null);
					return;
				case 46: //Delete
					removeBillButton_Click(null,null);
					return;
				case 13: //Enter
					// Enter breaks out of the switch so that it reaches the edit call below; every
					// other key has already returned.
					break;
				default:
					return;
			}
			changeBillButton_Click(null,null);
		}
		
		private void accountsGrid_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			changeBillButton_Click(null,null);
		}

		private void acountFilterStrBtn_Click(object sender, System.EventArgs e)
		{
			ChangeAccountsFilterState(true);
		}

		/// <summary>
		/// Toggles the media plan filter for bills and keeps the button's checked state and tooltip
		/// in step; passing false lets a caller flip the state without reloading the grid.
		/// </summary>
		private void ChangeAccountsFilterState(bool reloadAccounts)
		{
			accountsFilter = !accountsFilter;
			accountsFilterStrBtn.Checked = accountsFilter;
			// The tooltip text switches between the two resource strings according to the new
			// filter state.
			accountsFilterStrBtn.ToolTipText = accountsFilterStrBtn.Checked ? MediaPlanner.Properties.Resources.Str_ShowWithoutMediaplan : MediaPlanner.Properties.Resources.Str_ShowWithMediaplan;
			
			if (reloadAccounts)
				UpdateAccountsGrid();
		}

		/// <summary>
		/// Builds a request-on-account report for the selected bill and shows it, keeping the wait
		/// cursor during generation.
		/// </summary>
		private void ReporttoolStripButton_Click(object sender, System.EventArgs e)
		{
			Account account = GetSelectedAccount();
			if (account == null)
				return;

			ReportSettings settings = new ReportSettings();
			settings.Component = component;
			settings.ReportType = ReportTypes.RequestOnAccount;
			settings.ReportParams = new RequestOnAccountReportForm(component, account.Id);
			// The report name is left empty.
			settings.ReportName = string.Empty;
			settings.ShowReportView = true;

			using (new HourGlassCursor())
				ReportHelper.GenerateWithProgressReport(settings);
		}

		private void paymentGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Control) || (e.Alt) || (e.Shift))
				return;
			
			switch (e.KeyValue)
			{
				case 36: //Home
					SetCurrentGridRow(paymentGrid, 0);
					return;
				case 35: //End
					SetCurrentGridRow(paymentGrid, paymentGrid.Rows.Count);
					return;
				case 45: //Insert
					addPaymentBtn_Click(null,null);
					return;
				case 46: //Delete
					removePaymentBtn_Click(null,null);
					return;
				case 13: //Enter
					break;
				default:
					return;
			}
			changePaymentBtn_Click(null,null);
		}

		private void paymentGrid_SelectionChanged(object sender, EventArgs e)
		{
			UpdatePaymentsGridSelection();
		}
		
		private void paymentGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			changePaymentBtn_Click(null,null);
		}

		private void UpdatePaymentsGridSelection()
		{
			var itemSelected = paymentGrid.SelectedRows.Count > 0;

			changePaymentStrBtn.Enabled = itemSelected;
			removePaymentStrBtn.Enabled = itemSelected;
		}

		/// <summary>
		/// Rebuilds the payments view for the current filter state and user rights, trying to keep
		/// the previous selection.
		/// </summary>
		private void UpdatePaymentsGrid()
		{
			int? accountId = null;
			// accountId stays null when the filter is off or when the filter is on but no bill is
			// selected.
			if (paymentsFilter)
			{
				Account account = GetSelectedAccount();
				if (account != null)
					accountId = account.Id;
			}

			// The selection is remembered by row position before rebinding and restored by the
			// same position afterwards, so if rows were added or removed a different payment may
			// end up selected.
			int selectedRow = paymentGrid.GetFirstSelectedRowIndex();

			DataTable paymentsView = null;

			if (paymentsFilter)
				paymentsView = component.DataAccessor.CreatePaymentsTableView(accountId);
			else
				paymentsView = component.DataAccessor.CreatePaymentsTableView();

			// Restricts payments to the current user's media plans with the same rule as the
			// accounts grid.
			if (!component.CheckPermission(RIGHTS.TMP_MEDIAPLANNER_MEDIAPLAN_MANAGER_ACCESS, true))
				FilterPaymentsAccountsByUser(paymentsView, "mediaplan_id");

			bindingSourcePayments.DataSource = paymentsView;
			
			paymentGrid.SelectRow(selectedRow);

			UpdatePaymentsGridSelection();
			paymentGrid.RestoreSortOrder();
		}
		
		/// <summary>
		/// Removes rows whose media plan has a known owner list that does not include the current
		/// user; rows with no media plan, or with a media plan missing from the owner map, are
		/// kept.
		/// </summary>
		private void FilterPaymentsAccountsByUser(DataTable table, string mediaplan_column_name)
		{
			Dictionary<int, User[]> owners_per_mediaplan = component.dataAccessor.GetOwnersForMediaplans();
			User current_user = GetCurrentUser();

			// Walking backwards keeps RemoveAt from shifting rows that have not been visited yet,
			// so no row is skipped.
			for (int row_index = table.Rows.Count - 1; row_index >= 0; row_index--)
			{
				DataRow row = table.Rows[row_index];

				if (row.IsNull(mediaplan_column_name))
					continue;

				int mpid = (int)row[mediaplan_column_name];
				User[] users;
				if (owners_per_mediaplan.TryGetValue(mpid, out users))
				{
					// Example: with owners {5: [user 2, user 3]} and current user 1, a row for
					// media plan 5 is removed and a row for media plan 7 stays; an entry with an
					// empty owner array also removes its rows, since All is true for an empty
					// sequence.
					if (users.All(user => user.Id != current_user.Id))
						table.Rows.RemoveAt(row_index); 
				}
			}
		}

		private Payment GetSelectedPayment()
		{
			if (paymentGrid.SelectedRows.Count < 1)
				return null;
			
			int id = (int)paymentGrid.SelectedRows[0].Cells[paymentIdColumn.Name].Value;

			return component.DataAccessor.GetPayment(id);
		}

		/// <summary>
		/// Unlike the accounts filter, this toggle changes only the button's checked state and not
		/// its tooltip.
		/// </summary>
		private void ChangePaymentsFilterState(bool reloadPayments)
		{
			paymentsFilter = !paymentsFilter;
			paymentFilterStrToolStripBtn.Checked = paymentsFilter;
			
			if (reloadPayments)
				UpdatePaymentsGrid();
		}

		/// <summary>
		/// Returns null instead of an id when no contractor row is selected, so callers can tell
		/// "no selection" apart from any real id.
		/// </summary>
		private int? GetSelectedCovenanteeId()
		{
			if (covenanteesGrid.SelectedRows.Count < 1)
				return null;
			
			return (int)covenanteesGrid.SelectedRows[0].Cells[covenanteeIdColumn.Name].Value;
		}

		private Covenantee GetSelectedCovenantee()
		{
			if (covenanteesGrid.SelectedRows.Count < 1)
				return null;
			
			int id = (int)covenanteesGrid.SelectedRows[0].Cells[covenanteeIdColumn.Name].Value;

			return component.DataAccessor.GetCovenantee(id);
		}
		
		/// <summary>
		/// Scans every row and compares the id in the first cell, not a named column. It returns
		/// the index of the first match, or -1 when no row has that id.
		/// </summary>
		private int GetCovenanteeGridItemById(int covId)
		{
			for (int i = 0; i < covenanteesGrid.Rows.Count; i++)
			{
				int id = (int)covenanteesGrid.Rows[i].Cells[0].Value;
				if (id == covId)
					return i;
			}
			return -1;
		}
	}
}
