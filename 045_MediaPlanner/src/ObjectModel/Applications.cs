using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// The applications reports can be made for, one for each ApplicationTypes value.
    /// </summary>
    public static class Applications
    {
        /// <summary>
        /// Builds a fresh list on each call, so callers may change the applications.
        /// </summary>
        public static List<ReportApplication> GetApplications()
        {
            return new List<ReportApplication>
            {
                new ReportApplication(ApplicationTypes.iexplorer, "Internet Explorer", "iexplore.exe"),
                new ReportApplication(ApplicationTypes.excel, "Excel", "excel.exe"),
                new ReportApplication(ApplicationTypes.word, "Word", "winword.exe"),
                new ReportApplication(ApplicationTypes.excel2007, "Excel 2007", "excel.exe")
            };
        }

        /// <summary>
        /// A fresh application of the type; null for a type with none.
        /// </summary>
        public static ReportApplication GetApplicationByType(ApplicationTypes type)
        {
            return GetApplications().Find(app => app.ApplicationType == type);
        }
    }
}
