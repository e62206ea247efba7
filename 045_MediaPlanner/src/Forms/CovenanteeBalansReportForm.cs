using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Xml;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The parameters of a contractor's balance for a period: its values are the contractor,
    /// the period and the sums billed, paid and owed; its table lists the bills dated in the
    /// period with what was paid against each.
    /// </summary>
    public partial class CovenanteeBalansReportForm : Form, IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;
        private Covenantee covenantee;
        private List<Account> accounts = new List<Account>();

        public CovenanteeBalansReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            Text = AvailableReports.GetReportByType(ReportTypes.CovenanteeBalance).Name;
            BeginDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            EndDate = DateTime.Today;
        }

        // The period chosen, kept apart from the pickers: the report reads it on its own thread.
        private DateTime BeginDate { get; set; }

        private DateTime EndDate { get; set; }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (covenanteeComboBox.SelectedItem == null)
                return;
            BeginDate = beginDatePicker.Value.Date;
            EndDate = endDatePicker.Value.Date;
            covenantee = (Covenantee)covenanteeComboBox.SelectedItem;
            accounts = component.DataAccessor.GetAccounts(covenantee)
                .Where(x => x.Date.HasValue && x.Date.Value.Date >= BeginDate && x.Date.Value.Date <= EndDate)
                .OrderBy(x => x.Date).ToList();
            DialogResult = DialogResult.OK;
        }

        private decimal Billed
        {
            get { return accounts.Sum(x => x.Price ?? 0); }
        }

        private decimal Paid
        {
            get { return accounts.Sum(x => x.PaymentsSum(component.DataAccessor)); }
        }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "covenantee": return SecurityElement.Escape(covenantee.Name);
                case "from-date": return BeginDate.ToShortDateString();
                case "to-date": return EndDate.ToShortDateString();
                case "billed": return Billed.ToString("F2");
                case "paid": return Paid.ToString("F2");
                case "balance": return (Paid - Billed).ToString("F2");
            }
            // Unknown keys return null, and the user is asked for them.
            return null;
        }

        public Dictionary<string, XmlDocument> GetTable()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("tractt", "tract-data", "urn:www.tract.ru:solrovan2:report-template");
            doc.AppendChild(root);
            XmlElement gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            root.AppendChild(gridData);

            foreach (var account in accounts)
            {
                decimal price = account.Price ?? 0;
                decimal paid = account.PaymentsSum(component.DataAccessor);
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "account-number", account.Number));
                item.AppendChild(ReportHelper.CreateColumn(doc, "account-date", account.Date.Value.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "organization", account.Organization != null ? account.Organization.Name : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(doc, "price", price.ToString("F2")));
                item.AppendChild(ReportHelper.CreateColumn(doc, "paid", paid.ToString("F2")));
                item.AppendChild(ReportHelper.CreateColumn(doc, "debt", (price - paid).ToString("F2")));
                gridData.AppendChild(item);
            }

            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        /// <summary>
        /// Called before the window shows: the contractors to choose from are read again.
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
            beginDatePicker.Value = BeginDate;
            endDatePicker.Value = EndDate;
            var covenantees = component.DataAccessor.GetCovenantees();
            covenanteeComboBox.DataSource = covenantees;
            covenanteeComboBox.SelectedItem = covenantee != null ? covenantees.FirstOrDefault(x => x.Id == covenantee.Id) : null;
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get { return string.Format("Balance_{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", covenantee.Name, BeginDate, EndDate); }
        }
    }
}
