using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// The parameters of a period report (orders, places, playlist for a period) or of a custom
    /// report: the period, asked in a dialog, and the selected media plan, if any. Its table lists
    /// the spot positions of the period, of the selected plan or of every plan with spots in the
    /// period; the report template's XSLT shapes them into the report.
    /// </summary>
    public class ExtendedReport : IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;
        private readonly ReportTypes reportType;

        public ExtendedReport(MediaPlannerControl component, ReportTypes reportType)
        {
            this.component = component;
            this.reportType = reportType;
            BeginDate = DateTime.Today;
            EndDate = DateTime.Today;
        }

        public MediaPlan Mediaplan { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public DialogResult ShowDialog()
        {
            DateRangeSelectForm form = new DateRangeSelectForm();
            if (form.ShowDialog() != DialogResult.OK)
                return DialogResult.Cancel;

            BeginDate = form.Begin.Date;
            EndDate = form.End.Date;
            return DialogResult.OK;
        }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "from-date": return BeginDate.ToShortDateString();
                case "to-date": return EndDate.ToShortDateString();
                case "media-plan": return Mediaplan != null ? SecurityElement.Escape(Mediaplan.Name) : string.Empty;
            }
            // Unknown keys return null.
            return null;
        }

        /// <summary>
        /// One table: an item for each spot position of the period (both ends inclusive), in
        /// play order.
        /// </summary>
        public Dictionary<string, XmlDocument> GetTable()
        {
            List<int> mediaplanIds = Mediaplan != null
                ? new List<int> { Mediaplan.Id }
                : component.DataAccessor.GetMediaPlansBySpotPositionsRange(BeginDate, EndDate, true).Select(x => x.Id).ToList();
            List<Position> positions = mediaplanIds.Count > 0
                ? component.DataAccessor.GetBasePositionsByMediaplans(mediaplanIds, BeginDate.Date, EndDate.Date.AddDays(1))
                : new List<Position>();

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("tractt", "tract-data", "urn:www.tract.ru:solrovan2:report-template");
            doc.AppendChild(root);
            XmlElement gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            root.AppendChild(gridData);

            foreach (Position pos in positions.OrderBy(x => x.PlannedPlayDateTime))
            {
                XmlElement item = doc.CreateElement("item");
                item.AppendChild(ReportHelper.CreateColumn(doc, "date", pos.Date.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "time", pos.PlannedPlayDateTime.ToLongTimeString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "media-plan", pos.MediaPlan.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "covenantee", pos.MediaPlan.Covenantee.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "network", pos.MediaPlan.Network.Name));
                item.AppendChild(ReportHelper.CreateColumn(doc, "plan-number", pos.PlanNumber.ToString()));
                item.AppendChild(ReportHelper.CreateColumn(doc, "released", pos.Released == true ? "1" : "0"));
                gridData.AppendChild(item);
            }

            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        /// <summary>
        /// The period comes from the dialog; the template sets no options for these reports.
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get
            {
                string name = AvailableReports.GetReportByType(reportType).Name;
                return string.Format("{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", string.IsNullOrEmpty(name) ? reportType.ToString() : name, BeginDate, EndDate);
            }
        }
    }
}
