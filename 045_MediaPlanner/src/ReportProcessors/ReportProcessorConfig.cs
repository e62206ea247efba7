using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.ReportProcessors
{
    /// <summary>
    /// What an external report processor is asked to build: the report, its period and display
    /// options, the processor's template folder and the file to write.
    /// </summary>
    public class ReportProcessorConfig
    {
        public ReportTypes ReportType { get; set; }

        public string ReportName { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Version of the media plan's spots the report shows.
        /// </summary>
        public int Version { get; set; }

        public bool HideEmptyCells { get; set; }

        public bool HideEmptyRows { get; set; }

        public bool ShowDiscounts { get; set; }

        public bool ShowOneMonthOnly { get; set; }

        public bool ShowRollInfo { get; set; }

        /// <summary>
        /// The processor's "ReportTemplates" folder.
        /// </summary>
        public string TemplateFolder { get; set; }

        public string ReportFilePath { get; set; }
    }
}
