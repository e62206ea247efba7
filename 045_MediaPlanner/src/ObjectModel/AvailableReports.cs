/*
 * Lists the report kinds the planner offers, each pairing a localized title from the resources
 * with its ReportTypes value. The constructor is private, so the class is used only through its
 * static methods.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    public class AvailableReports
    {
        AvailableReports() { }

        /// <summary>
        /// Builds a fresh list of ten new templates, in this fixed order, on each call, so a caller
        /// may change the returned list without affecting later calls. The custom report has an
        /// empty title.
        /// </summary>
        public static List<ReportTemplate> GetReports()
        {
            ReportTemplate[] reports = new ReportTemplate[]
            {
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_MediaPlanAirCertificate, ReportTypes.AirCertificate),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_RequestOnAccount, ReportTypes.RequestOnAccount),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_CovenanteeBalance, ReportTypes.CovenanteeBalance),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_Technical, ReportTypes.Technical),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_MediaPlan, ReportTypes.MediaPlan),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_Schedule, ReportTypes.Schedule),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_OrdersForPeriod, ReportTypes.OrdersForPeriod),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_PlaylistForPeriod, ReportTypes.PlaylistForPeriod),
                new ReportTemplate(MediaPlanner.Properties.Resources.Str_Report_PlaceForPeriod, ReportTypes.PlaceForPeriod),
                new ReportTemplate("", ReportTypes.CustomReport)
            };

            return new List<ReportTemplate>(reports);
        }

        public static ReportTemplate GetReportByType(ReportTypes type)
        {
            List<ReportTemplate> list = GetReports();
            // Rebuilds the whole list and returns the first template with the matching type, or
            // the element type's default when none matches.
            return list.Find(template => template.ReportType == type);
        }
    }
}
