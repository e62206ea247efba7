using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Reports
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class RequestOnAccountReportForm : Form, IReportParams
    {
        public RequestOnAccountReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
        }

        public RequestOnAccountReportForm(MediaPlannerControl component, int accountId)
        {
            InitializeComponent();
        }

        // TODO(045): IReportParams
        public string GetValue(string key)
        {
            return null; // TODO(045)
        }

        public Dictionary<string, System.Xml.XmlDocument> GetTable()
        {
            return null; // TODO(045)
        }

        public void UpdateWindowParams(Report report)
        {
            // TODO(045)
        }

        public bool IsDevided
        {
            get { return false; } // TODO(045)
        }

        public string ReportName
        {
            get { return null; } // TODO(045)
        }
    }
}
