using System;
using System.Collections.Generic;
using System.Linq;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A payment against a bill (mp_payments): the contractor's bill, date, sum, order number and
    /// barter flag. OK stores it.
    /// </summary>
    public partial class PaymentForm : Form
    {
        private readonly MediaPlannerControl component;
        private readonly Payment payment;
        private bool loading = true;

        public PaymentForm(MediaPlannerControl component, Covenantee covenantee)
            : this(component, covenantee, null)
        {
        }

        public PaymentForm(MediaPlannerControl component, Covenantee covenantee, int paymentId)
            : this(component, covenantee, component.DataAccessor.GetPayment(paymentId))
        {
        }

        private PaymentForm(MediaPlannerControl component, Covenantee covenantee, Payment payment)
        {
            InitializeComponent();
            this.component = component;
            this.payment = payment ?? new Payment(-1) { PaymentDate = DateTime.Today };
            if (payment != null)
                covenantee = payment.Account.Covenantee;

            datePicker.Value = this.payment.PaymentDate;
            priceNumericUpDown.Value = Math.Min(this.payment.Price, priceNumericUpDown.Maximum);
            orderNumberTextBox.Text = this.payment.OrderNumber;
            barterCheckBox.Checked = this.payment.Barter;

            var covenantees = component.DataAccessor.GetCovenantees();
            covenanteeComboBox.DataSource = covenantees;
            covenanteeComboBox.SelectedItem = covenantee != null ? covenantees.FirstOrDefault(x => x.Id == covenantee.Id) : null;
            loading = false;
            ShowAccounts();
        }

        private void ShowAccounts()
        {
            var covenantee = (Covenantee)covenanteeComboBox.SelectedItem;
            accountComboBox.Items.Clear();
            if (covenantee == null)
                return;
            accountComboBox.DisplayMember = "Number";
            var accounts = component.DataAccessor.GetAccounts(covenantee);
            accountComboBox.Items.AddRange(accounts.ToArray());
            if (payment.Account != null)
                accountComboBox.SelectedItem = accounts.FirstOrDefault(x => x.Id == payment.Account.Id);
        }

        private void covenanteeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                ShowAccounts();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var account = (Account)accountComboBox.SelectedItem;
            if (account == null)
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool isNew = payment.IsNew();
            payment.Account = account;
            payment.PaymentDate = datePicker.Value.Date;
            payment.Price = priceNumericUpDown.Value;
            payment.OrderNumber = orderNumberTextBox.Text.Trim();
            payment.Barter = barterCheckBox.Checked;
            if (isNew)
                payment.Id = component.DataAccessor.AddPayment(payment);
            else
                component.DataAccessor.UpdatePayment(payment);

            component.WriteLog(string.Format("@ {0} payment @ Payment={1}({2}), Account={3}({4}), Contractor={5}({6}), Date={7}, Sum={8}",
                isNew ? "Create" : "Change", payment.Id, payment.OrderNumber, account.Id, account.Number,
                account.Covenantee.Id, account.Covenantee.Name, payment.PaymentDate.ToShortDateString(), payment.Price),
                isNew ? Actions.CreatePayment : Actions.ChangePayment);
            DialogResult = DialogResult.OK;
        }
    }
}
