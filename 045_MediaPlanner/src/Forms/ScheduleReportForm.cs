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
    /// The parameters of a schedule's report for a period: its table lists the spot positions of
    /// the schedule's media plans in the period, in play order. The selected media plan's
    /// schedule is chosen first.
    /// </summary>
    public partial class ScheduleReportForm : Form, IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;

        public ScheduleReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            Text = AvailableReports.GetReportByType(ReportTypes.Schedule).Name;
            scheduleComboBox.DisplayMember = "Name";
            BeginDate = DateTime.Today;
            EndDate = DateTime.Today;
        }

        public Schedule SelectedSchedule { get; set; }

        // The period chosen, kept apart from the pickers: the report reads it on its own thread.
        private DateTime BeginDate { get; set; }

        private DateTime EndDate { get; set; }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (scheduleComboBox.SelectedItem == null)
                return;
            SelectedSchedule = (Schedule)scheduleComboBox.SelectedItem;
            BeginDate = beginDatePicker.Value.Date;
            EndDate = endDatePicker.Value.Date;
            DialogResult = DialogResult.OK;
        }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "schedule": return SecurityElement.Escape(SelectedSchedule.Name);
                case "from-date": return BeginDate.ToShortDateString();
                case "to-date": return EndDate.ToShortDateString();
            }
            // Unknown keys return null, and the user is asked for them.
            return null;
        }

        /// <summary>
        /// One table: an item for each position of the broadcast version in the period (both
        /// ends inclusive).
        /// </summary>
        public Dictionary<string, XmlDocument> GetTable()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("tractt", "tract-data", "urn:www.tract.ru:solrovan2:report-template");
            doc.AppendChild(root);
            XmlElement gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            root.AppendChild(gridData);

            var positions = component.DataAccessor.GetBasePositions(SelectedSchedule.Id, 1)
                .Where(x => x.Date.Date >= BeginDate && x.Date.Date <= EndDate)
                .OrderBy(x => x.PlannedPlayDateTime);
            foreach (Position pos in positions)
            {
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "date", pos.Date.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "time", pos.PlannedPlayDateTime.ToLongTimeString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "block-number", pos.BlockNumber.ToString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "media-plan", pos.MediaPlan.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "covenantee", pos.MediaPlan.Covenantee.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "plan-number", pos.PlanNumber.ToString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "released", pos.Released == true ? "1" : "0"));
                gridData.AppendChild(item);
            }

            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        /// <summary>
        /// Called before the window shows: the schedules to choose from are read again, the
        /// selected one first.
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
            beginDatePicker.Value = BeginDate;
            endDatePicker.Value = EndDate;
            var schedules = component.DataAccessor.GetSchedules();
            scheduleComboBox.DataSource = schedules;
            scheduleComboBox.SelectedItem = SelectedSchedule != null ? schedules.FirstOrDefault(x => x.Id == SelectedSchedule.Id) : null;
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get { return string.Format("Schedule_{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", SelectedSchedule.Name, BeginDate, EndDate); }
        }
    }
}
