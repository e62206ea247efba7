using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// An application a report template is made for (a row of the report templates table for one
    /// application type): its XML and XSLT templates, or the external processor that builds it.
    /// </summary>
    public class ReportApplication
    {
        public ReportApplication(ApplicationTypes applicationType, string applicationName, string exeApplication)
        {
            Id = -1;
            ApplicationType = applicationType;
            ApplicationName = applicationName;
            ExeApplication = exeApplication;
            XmlTemplate = string.Empty;
            XsltTemplate = string.Empty;
            ProcessorType = ReportProcessorType.Xslt;
        }

        public int Id { get; set; }

        public ApplicationTypes ApplicationType { get; private set; }

        public string ApplicationName { get; private set; }

        /// <summary>
        /// The program that opens the application's reports, named in the error shown when the
        /// report cannot be opened.
        /// </summary>
        public string ExeApplication { get; private set; }

        public bool IsActive { get; set; }

        public string XmlTemplate { get; set; }

        public string XsltTemplate { get; set; }

        public ReportProcessorType ProcessorType { get; set; }

        /// <summary>
        /// Name of the external report processor (its folder in the processor directory).
        /// </summary>
        public string ExternalReportProcessor { get; set; }
    }
}
