using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A bill (mp_accounts): number, date, contractor and payer, the media plans it is for, its
    /// additional services, cost and spots count (worked out from the plans and services, or
    /// entered) and the barter flag. OK stores the bill, its plan links and services.
    /// </summary>
    public partial class BillForm : Form
    {
        private const string NoOrganization = "-";

        private readonly MediaPlannerControl component;
        private readonly Account account;
        private readonly MediaPlan mediaPlan;
        private readonly BindingList<AccountService> services;
        private readonly List<AccountService> removedServices = new List<AccountService>();
        private bool loading = true;

        public BillForm(MediaPlannerControl component, Covenantee covenantee, MediaPlan mediaPlan, Account account, IWin32Window owner)
        {
            InitializeComponent();
            this.component = component;
            this.mediaPlan = mediaPlan;
            if (account == null)
            {
                account = new Account { Number = component.DataAccessor.GetNextBillName(), Date = DateTime.Today, EditType = AccountEditType.Auto };
                account.Covenantee = covenantee ?? (mediaPlan != null ? mediaPlan.Covenantee : null);
            }
            this.account = account;

            numberTextBox.Text = account.Number;
            dateCheckBox.Checked = account.Date.HasValue;
            datePicker.Value = account.Date ?? DateTime.Today;
            datePicker.Enabled = dateCheckBox.Checked;
            priceNumericUpDown.Value = account.Price ?? 0;
            spotsCountNumericUpDown.Value = account.SpotsCount ?? 0;
            barterCheckBox.Checked = account.Barter;
            autoRadioButton.Checked = account.EditType == AccountEditType.Auto;
            manualRadioButton.Checked = account.EditType == AccountEditType.Manual;

            services = new BindingList<AccountService>(account.IsNew() ? new List<AccountService>() : component.DataAccessor.GetAccountServices(account));
            services.AllowNew = true;
            servicesGrid.DataSource = services;

            var covenantees = component.DataAccessor.GetCovenantees();
            covenanteeComboBox.DataSource = covenantees;
            covenanteeComboBox.SelectedItem = account.Covenantee != null ? covenantees.FirstOrDefault(x => x.Id == account.Covenantee.Id) : null;
            loading = false;
            ShowCovenanteeItems();
        }

        public BillForm(MediaPlannerControl component, Account account, IWin32Window owner)
            : this(component, null, null, account, owner)
        {
        }

        public BillForm(MediaPlannerControl component, MediaPlan mediaPlan, IWin32Window owner)
            : this(component, mediaPlan.Covenantee, mediaPlan, null, owner)
        {
        }

        private Covenantee Covenantee
        {
            get { return (Covenantee)covenanteeComboBox.SelectedItem; }
        }

        /// <summary>
        /// The payers and media plans of the contractor chosen; the bill's own are selected, and a
        /// new bill takes the default payer and the plan it was opened for.
        /// </summary>
        private void ShowCovenanteeItems()
        {
            organizationComboBox.Items.Clear();
            mediaPlansListBox.Items.Clear();
            if (Covenantee == null)
                return;
            loading = true;
            organizationComboBox.DisplayMember = "Name";
            organizationComboBox.Items.Add(NoOrganization);
            var organizations = component.DataAccessor.GetOrganizations(Covenantee);
            organizationComboBox.Items.AddRange(organizations.ToArray());
            var organization = account.IsNew() ? component.DataAccessor.GetDefaultOrganization(Covenantee) : account.Organization;
            organizationComboBox.SelectedItem = organizations.FirstOrDefault(x => organization != null && x.Id == organization.Id) ?? (object)NoOrganization;

            mediaPlansListBox.DisplayMember = "Name";
            foreach (var plan in component.DataAccessor.GetMediaPlans(Covenantee))
            {
                bool linked = account.AccountMediaplans.Any(x => x.MediaPlan != null && x.MediaPlan.Id == plan.Id)
                              || (account.IsNew() && mediaPlan != null && mediaPlan.Id == plan.Id);
                mediaPlansListBox.Items.Add(plan, linked);
            }
            loading = false;
            UpdateAutoValues();
        }

        /// <summary>
        /// Worked out, the cost is the checked plans' cost plus the services', and the spots are
        /// the checked plans' spot positions.
        /// </summary>
        private void UpdateAutoValues()
        {
            priceNumericUpDown.Enabled = manualRadioButton.Checked;
            spotsCountNumericUpDown.Enabled = manualRadioButton.Checked;
            if (loading || !autoRadioButton.Checked)
                return;
            var plans = mediaPlansListBox.CheckedItems.Cast<MediaPlan>().ToList();
            decimal price = plans.Sum(x => x.Cost ?? 0) + services.Sum(x => x.ServiceCost ?? 0);
            priceNumericUpDown.Value = Math.Min(price, priceNumericUpDown.Maximum);
            spotsCountNumericUpDown.Value = Math.Min(plans.Sum(x => component.DataAccessor.GetCountPositions(x)), spotsCountNumericUpDown.Maximum);
        }

        private void covenanteeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                ShowCovenanteeItems();
        }

        private void mediaPlansListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The check changes after this event; the values follow it then.
            if (!loading)
                BeginInvoke(new MethodInvoker(UpdateAutoValues));
        }

        private void servicesGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateAutoValues();
        }

        private void servicesGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var service = e.Row.DataBoundItem as AccountService;
            if (service != null && !service.IsNew())
                removedServices.Add(service);
            BeginInvoke(new MethodInvoker(UpdateAutoValues));
        }

        private void autoRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAutoValues();
        }

        private void dateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            datePicker.Enabled = dateCheckBox.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(numberTextBox.Text.Trim()) || Covenantee == null)
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            servicesGrid.EndEdit();

            bool isNew = account.IsNew();
            account.Number = numberTextBox.Text.Trim();
            account.Date = dateCheckBox.Checked ? datePicker.Value.Date : (DateTime?)null;
            account.Covenantee = Covenantee;
            account.Organization = organizationComboBox.SelectedItem as Organization;
            account.EditType = autoRadioButton.Checked ? AccountEditType.Auto : AccountEditType.Manual;
            account.Price = priceNumericUpDown.Value;
            account.SpotsCount = (int)spotsCountNumericUpDown.Value;
            account.Barter = barterCheckBox.Checked;

            var plans = mediaPlansListBox.CheckedItems.Cast<MediaPlan>().ToList();
            foreach (var link in account.AccountMediaplans.Where(x => x.MediaPlan == null || !plans.Any(p => p.Id == x.MediaPlan.Id)).ToList())
            {
                if (!link.IsNew())
                    component.DataAccessor.DeleteAccountMediaplan(link);
                account.AccountMediaplans.Remove(link);
            }
            foreach (var plan in plans.Where(p => !account.AccountMediaplans.Any(x => x.MediaPlan.Id == p.Id)))
                account.AccountMediaplans.Add(new AccountMediaPlan(account, plan));

            foreach (var service in removedServices)
                component.DataAccessor.DeleteAccountService(service);
            foreach (var service in services)
                service.Account = account;
            account.AdditionServices = services.ToList();

            if (isNew)
                component.DataAccessor.AddAccount(account);
            else
                component.DataAccessor.UpdateAccount(account);

            component.WriteLog(string.Format("@ {0} bill @ Account={1}({2}), Contractor={3}({4}), Mediaplans={5}, Cost={6}",
                isNew ? "Create" : "Change", account.Id, account.Number, account.Covenantee.Id, account.Covenantee.Name,
                string.Join(",", plans.Select(x => x.Id.ToString()).ToArray()), account.Price),
                isNew ? Actions.CreateBill : Actions.ChangeBill);
            DialogResult = DialogResult.OK;
        }
    }
}
