using System;
using System.Collections.Generic;

namespace MediaPlanner.Reports
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class Report
    {
        public Report(System.Xml.XmlDocument xmlTemplate, System.Xml.XmlDocument xsltTemplate, IReportParams reportParams, string reportName)
        {
            // TODO(045)
        }
    }
}
