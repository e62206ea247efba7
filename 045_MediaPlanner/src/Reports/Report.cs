using System;
using System.Collections.Generic;
using System.Xml;
using MediaPlanner.DataAccess;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// A report of a template: the template's XML (layout and the variables it asks for as
    /// tractt:var elements with name and title) and XSLT, filled from the parameters object.
    /// </summary>
    public class Report
    {
        private readonly XmlDocument xmlTemplate;
        private readonly IReportParams reportParams;

        public Report(XmlDocument xmlTemplate, XmlDocument xsltTemplate, IReportParams reportParams, string reportName)
        {
            this.xmlTemplate = xmlTemplate;
            XSLTTemplate = xsltTemplate;
            this.reportParams = reportParams;
        }

        public XmlDocument XSLTTemplate { get; private set; }

        /// <summary>
        /// One document per table of the parameters, each holding the table, the template's
        /// variables in its header and the XML template. A variable the parameters have no value
        /// for is asked of the user by its title.
        /// </summary>
        public Dictionary<string, XmlDocument> GenerateXml(MediaPlanDBAccessor dataAccessor)
        {
            var vars = new Dictionary<string, string>();
            ReportHelper.GetVars(xmlTemplate.ChildNodes, "tractt:var", ref vars);

            var values = new Dictionary<string, string>();
            foreach (var var in vars)
            {
                values[var.Key] = reportParams.GetValue(var.Key) ?? ReportHelper.GetByUser(var.Value);
            }

            return ReportHelper.Combine(values, xmlTemplate, reportParams.GetTable());
        }
    }
}
