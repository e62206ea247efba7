using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// The parameters of a request on a bill: the bill (fixed when the report is made for one,
    /// else chosen by contractor in the window). Its values are the bill's data; its table lists
    /// the bill's media plans and then its additional services.
    /// </summary>
    public partial class RequestOnAccountReportForm : Form, IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;
        private Account account;
        private bool loading;

        public RequestOnAccountReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            Text = AvailableReports.GetReportByType(ReportTypes.RequestOnAccount).Name;
            accountComboBox.DisplayMember = "Number";
        }

        public RequestOnAccountReportForm(MediaPlannerControl component, int accountId)
            : this(component)
        {
            account = component.DataAccessor.GetAccount(accountId);
            covenanteeComboBox.Enabled = false;
            accountComboBox.Enabled = false;
        }

        private void ShowAccounts()
        {
            accountComboBox.Items.Clear();
            var covenantee = (Covenantee)covenanteeComboBox.SelectedItem;
            if (covenantee == null)
                return;
            var accounts = component.DataAccessor.GetAccounts(covenantee);
            accountComboBox.Items.AddRange(accounts.ToArray());
            if (account != null)
                accountComboBox.SelectedItem = accounts.FirstOrDefault(x => x.Id == account.Id);
        }

        private void covenanteeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                ShowAccounts();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (accountComboBox.SelectedItem == null)
                return;
            account = (Account)accountComboBox.SelectedItem;
            DialogResult = DialogResult.OK;
        }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "account-number": return SecurityElement.Escape(account.Number);
                case "account-date": return account.Date.HasValue ? account.Date.Value.ToShortDateString() : string.Empty;
                case "covenantee": return SecurityElement.Escape(account.Covenantee.Name);
                case "organization": return account.Organization != null ? SecurityElement.Escape(account.Organization.Name) : string.Empty;
                case "price": return account.Price.HasValue ? account.Price.Value.ToString("F2") : string.Empty;
                case "spots-count": return account.SpotsCount.HasValue ? account.SpotsCount.Value.ToString() : string.Empty;
                case "barter": return account.Barter ? "1" : "0";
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

            foreach (var link in account.AccountMediaplans.Where(x => x.MediaPlan != null))
            {
                MediaPlan mediaPlan = link.MediaPlan;
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "media-plan", mediaPlan.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "network", mediaPlan.Network.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "from-date", mediaPlan.BeginDate.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "to-date", mediaPlan.EndDate.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "spots-count", component.DataAccessor.GetCountPositions(mediaPlan).ToString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "cost", (mediaPlan.Cost ?? 0).ToString("F2")));
                gridData.AppendChild(item);
            }
            foreach (var service in component.DataAccessor.GetAccountServices(account))
            {
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "service", service.ServiceName));
                item.AppendChild(ReportHelper.CreateColumn(doc, "cost", (service.ServiceCost ?? 0).ToString("F2")));
                gridData.AppendChild(item);
            }

            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        /// <summary>
        /// Called before the window shows: the contractors and bills to choose from are read
        /// again, the bill's own selected.
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
            loading = true;
            var covenantees = component.DataAccessor.GetCovenantees();
            covenanteeComboBox.DataSource = covenantees;
            covenanteeComboBox.SelectedItem = account != null ? covenantees.FirstOrDefault(x => x.Id == account.Covenantee.Id) : null;
            loading = false;
            ShowAccounts();
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get { return string.Format("Request_{0}_{1}", account.Covenantee.Name, account.Number); }
        }
    }
}
