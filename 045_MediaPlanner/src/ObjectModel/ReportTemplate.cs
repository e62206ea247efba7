/*
 * Describes a report template by name, type, active flag and status, and holds its list of report
 * applications. ActiveApplication picks the application flagged active; if none is flagged, it
 * marks the first one active. The ActiveApplicationName setter clears every flag and sets the one
 * named.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    public class ReportTemplate
    {
        private string name;
        private bool isActive;
        private ReportTypes reportType;

        /// <summary>
        /// New instances start as NORMAL_TEMPLATE, not NEW_TEMPLATE.
        /// </summary>
        private ReportTemplateStatus templateStatus = ReportTemplateStatus.NORMAL_TEMPLATE;
        private List<ReportApplication> applications = new List<ReportApplication>();

        public enum ReportTemplateStatus
        {
            NEW_TEMPLATE = 0,
            NORMAL_TEMPLATE = 1,
            DELETED_TEMPLATE = 2,
            EDIT_TEMPLATE_NAME = 3
        }

        public ReportTemplate()
        { }

        public ReportTemplate(string name, ReportTypes reportType)
        {
            this.name = name;
            this.reportType = reportType;
        }

        public ReportTemplateStatus TemplateStatus
        {
            get
            {
                return templateStatus;
            }

            set
            {
                templateStatus = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }

            set
            {
                isActive = value;
            }
        }

        /// <summary>
        /// Returns null for an empty list. If no application is flagged, the first one is flagged
        /// as a side effect of this read, and when several are flagged the first of them wins.
        /// </summary>
        public ReportApplication ActiveApplication
        {
            get
            {
                if (applications.Count == 0)
                {
                    return null;
                }

                ReportApplication activeApplication = applications.Find(curApp => curApp.IsActive);

                if (activeApplication == null)
                {
                    activeApplication = applications[0];
                    activeApplication.IsActive = true;
                }

                return activeApplication;
            }
        }

        public string ActiveApplicationName
        {
            get
            {
                if (ActiveApplication == null)
                {
                    return string.Empty;
                }

                // Reads ActiveApplication a second time, which returns the same application as the
                // null check above.
                return ActiveApplication.ApplicationName;
            }

            set
            {
                // An unknown name leaves every flag unchanged. A known name clears all flags
                // first, so only that application stays active.
                ReportApplication application = applications.Find(curApp => curApp.ApplicationName == value);

                if (application == null)
                {
                    return;
                }

                ResetAllActiveApp();
                application.IsActive = true;

            }
        }

        public ReportTypes ReportType
        {
            get
            {
                return reportType;
            }

            set
            {
                reportType = value;
            }
        }

        public List<ReportApplication> ReportApplications
        {
            get
            {
                return applications;
            }

            // Replaces the list object itself; the active flags come with the new list.
            set
            {
                applications = value;
            }
        }

        private void ResetAllActiveApp()
        {
            foreach (ReportApplication ra in applications)
            {
                ra.IsActive = false;
            }
        }
    }
}
