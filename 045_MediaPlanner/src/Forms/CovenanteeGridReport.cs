using System;
using System.Collections.Generic;
using System.Xml;
using MediaPlanner.Reports;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The parameters of the contractors grid exported to a spreadsheet: the grid itself is the
    /// data, so only its title is given.
    /// </summary>
    public class CovenanteeGridReport : IReportParams
    {
        private readonly string covenanteeName;

        public CovenanteeGridReport(string covenanteeName)
        {
            this.covenanteeName = covenanteeName;
        }

        /// <summary>
        /// The export has no template variables.
        /// </summary>
        public string GetValue(string key)
        {
            return null;
        }

        public Dictionary<string, XmlDocument> GetTable()
        {
            return new Dictionary<string, XmlDocument>();
        }

        public void UpdateWindowParams(Report report)
        {
        }

        public bool IsDevided
        {
            get { return false; }
        }

        public string ReportName
        {
            get { return covenanteeName; }
        }
    }
}
