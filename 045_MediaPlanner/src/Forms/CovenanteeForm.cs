using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A contractor's card, shown beside the main window: name, agency, ID number, responsible
    /// manager, contacts, its discount and its payers (organizations). OK stores all of it and
    /// closes with OK; read only, nothing can be changed.
    /// </summary>
    public partial class CovenanteeForm : Form
    {
        private readonly MediaPlannerControl component;
        private readonly Covenantee covenantee;
        private readonly List<Organization> removedOrganizations = new List<Organization>();

        public CovenanteeForm(MediaPlannerControl component, Covenantee covenantee, bool readonlyMode)
        {
            InitializeComponent();
            this.component = component;
            this.covenantee = covenantee;

            var users = component.DataAccessor.GetUsers();
            managerComboBox.DisplayMember = "FullName";
            managerComboBox.DataSource = users;
            var manager = covenantee.ResponsibleManager ?? component.GetCurrentUser();
            managerComboBox.SelectedItem = users.FirstOrDefault(x => manager != null && x.Id == manager.Id);
            discountTypeComboBox.Items.AddRange(new object[] { DiscountApplyType.Discount, DiscountApplyType.Margin, DiscountApplyType.None });

            nameTextBox.Text = covenantee.Name;
            agencyTextBox.Text = covenantee.Agency;
            idNumberTextBox.Text = covenantee.ID_number;
            contactsTextBox.Text = covenantee.Contacts;
            useDiscountCheckBox.Checked = covenantee.UseDiscount;
            discountTypeComboBox.SelectedItem = covenantee.DiscountType;
            discountValueNumericUpDown.Value = Math.Min((decimal)covenantee.DiscountValue, discountValueNumericUpDown.Maximum);
            organizationsListBox.DisplayMember = "Name";
            organizationsListBox.Items.AddRange(component.DataAccessor.GetOrganizations(covenantee.IsNew() ? null : covenantee).ToArray());
            Text = covenantee.IsNew() ? Text : string.Format("{0}: {1}", Text, covenantee.Name);

            if (readonlyMode)
            {
                foreach (Control control in Controls)
                    if (control != cancelButton && !(control is Label))
                        control.Enabled = false;
            }
        }

        public Covenantee Covenantee
        {
            get { return covenantee; }
        }

        private void addOrganizationButton_Click(object sender, EventArgs e)
        {
            var form = new EditStringItemForm(nameTextBox.Text.Trim());
            form.OnCheckString += CheckOrganizationName;
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            organizationsListBox.Items.Add(new Organization { Name = form.StringName, Covenantee = covenantee });
        }

        private void renameOrganizationButton_Click(object sender, EventArgs e)
        {
            var organization = (Organization)organizationsListBox.SelectedItem;
            if (organization == null || !okButton.Enabled)
                return;
            var form = new EditStringItemForm(organization.Name);
            form.OnCheckString += CheckOrganizationName;
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            organization.Name = form.StringName;
            organizationsListBox.Items[organizationsListBox.SelectedIndex] = organization;
        }

        private void removeOrganizationButton_Click(object sender, EventArgs e)
        {
            var organization = (Organization)organizationsListBox.SelectedItem;
            if (organization == null)
                return;
            // A payer that bills were made out to stays.
            if (!organization.IsNew() && component.DataAccessor.GetAccounts(covenantee, organization).Count > 0)
            {
                MessageBox.Show(Properties.Resources.Str_ElemNotRemoved, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            organizationsListBox.Items.Remove(organization);
            if (!organization.IsNew())
                removedOrganizations.Add(organization);
        }

        private bool CheckOrganizationName(object parent, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(nameTextBox.Text.Trim()) || managerComboBox.SelectedItem == null)
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool isNew = covenantee.IsNew();
            covenantee.Name = nameTextBox.Text.Trim();
            covenantee.Agency = agencyTextBox.Text.Trim();
            covenantee.ID_number = idNumberTextBox.Text.Trim();
            covenantee.Contacts = contactsTextBox.Text;
            covenantee.ResponsibleManager = (User)managerComboBox.SelectedItem;
            covenantee.UseDiscount = useDiscountCheckBox.Checked;
            covenantee.DiscountType = discountTypeComboBox.SelectedItem != null ? (DiscountApplyType)discountTypeComboBox.SelectedItem : DiscountApplyType.None;
            covenantee.DiscountValue = (double)discountValueNumericUpDown.Value;

            if (isNew)
                covenantee.Id = component.DataAccessor.AddCovenantee(covenantee);
            else
                component.DataAccessor.UpdateCovenantee(covenantee);

            foreach (Organization organization in removedOrganizations)
                component.DataAccessor.DeleteOrganization(organization);
            foreach (Organization organization in organizationsListBox.Items)
            {
                organization.Covenantee = covenantee;
                if (organization.IsNew())
                    organization.Id = component.DataAccessor.AddOrganization(organization);
                else
                    component.DataAccessor.UpdateOrganization(organization);
            }

            component.WriteLog(string.Format("@ {0} contractor @ Contractor={1}({2}), Manager={3}({4})", isNew ? "Create" : "Change",
                covenantee.Id, covenantee.Name, covenantee.ResponsibleManager.Id, covenantee.ResponsibleManager.Login),
                isNew ? Actions.CreateContractor : Actions.ChangeContractor);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
