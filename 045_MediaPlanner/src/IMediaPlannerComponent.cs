/*
 * The host services a planner component relies on: database accessor, callback table, settings,
 * alerts, messages with an importance level, action logging, spot show types and permission
 * checks, which can run silently.
 */
using Solrovan.Sys;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using System.Collections.Generic;

namespace MediaPlanner
{
    public interface IMediaPlannerComponent
    {
        bool CheckPermissions { get; }

        MediaPlanDBAccessor DataAccessor { get; }
        ExternalEngine CallbackTable { get; }

        MediaPlannerComponentSettings Settings { get; set; }

        /// <summary> Настройки для внешних компонентов </summary>
        ExternalSettings SettingsNode { get; }

        void SendAlert(string message);
        void SendMessage(int importance, string message);

        void WriteLog(string log, Actions action);

        List<SpotShowType> SpotShowTypes { get; set; }

        bool CheckPermission(RIGHTS permission, bool silent);

    }
}
