using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The parameters of the technical report for a period: its table lists the spots of the
    /// media plans running in the period with their media files, durations and whether each file
    /// is on disk.
    /// </summary>
    public partial class TechnicalReportForm : Form, IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;

        public TechnicalReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            Text = AvailableReports.GetReportByType(ReportTypes.Technical).Name;
            BeginDate = DateTime.Today;
            EndDate = DateTime.Today;
        }

        // The period chosen, kept apart from the pickers: the report reads it on its own thread.
        private DateTime BeginDate { get; set; }

        private DateTime EndDate { get; set; }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "from-date": return BeginDate.ToShortDateString();
                case "to-date": return EndDate.ToShortDateString();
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

            foreach (DataRow row in component.DataAccessor.GetFilesControl(BeginDate, EndDate).Rows)
            {
                string fileName = row.IsNull("ph_filename") ? string.Empty : ((string)row["ph_filename"]).Trim();
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "covenantee", Convert.ToString(row["covenantees_name"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "media-plan", Convert.ToString(row["mp_name"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "schedule", Convert.ToString(row["sch_name"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "spot", Convert.ToString(row["ph_name"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "id-number", Convert.ToString(row["ID_Number"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "file", fileName));
                item.AppendChild(ReportHelper.CreateColumn(doc, "duration", Convert.ToString(row["mp_duration"])));
                item.AppendChild(ReportHelper.CreateColumn(doc, "file-exists", fileName.Length > 0 && File.Exists(fileName) ? "1" : "0"));
                gridData.AppendChild(item);
            }

            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            BeginDate = beginDatePicker.Value.Date;
            EndDate = endDatePicker.Value.Date;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The window shows the period last chosen; the template sets nothing here.
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
            beginDatePicker.Value = BeginDate;
            endDatePicker.Value = EndDate;
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get { return string.Format("Technical_{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", BeginDate, EndDate); }
        }
    }
}
