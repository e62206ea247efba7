using System;
using System.Collections.Generic;
using Solrovan.Sys;

namespace MediaPlanner
{
    /// <summary>
    /// The media planner's licensed parts, asked of the host's licence at each read.
    /// </summary>
    public static class MediaPlannerPluginLicenseChecker
    {
        public static bool HasCommercialScheduleLicense => Has("component:MediaPlanner.CommercialSchedule");

        public static bool HasLinuxPlayersVsProfilesLicense => Has("component:MediaPlanner.LinuxPlayersVsProfiles");

        public static bool HasImportExcelLicense => Has("component:MediaPlanner.ImportExcel");

        private static bool Has(string license)
        {
            return Solrovan.SolrovanEnvironment.ConfigurationImpl != null && Configuration.CheckLicense(license) > 0;
        }
    }
}
