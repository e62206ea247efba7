/*
 * Holds what a media planner component shares: a callback engine for messages and permission
 * queries, a settings node, the database accessor and the spot show types. The constructor creates
 * the engine and the settings node. Init must run before Settings or DataAccessor are used. It
 * stores the accessor, loads settings through it and then sets the default spot types. The
 * messaging methods forward to the engine and swallow any exception it throws.
 */
using System.Collections.Generic;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;

namespace MediaPlanner
{
    public class BaseMediaPlannerComponent : IMediaPlannerComponent
    {
        public BaseMediaPlannerComponent(bool check_permissions)
        {
            CheckPermissions = check_permissions;
            CallbackTable = new ExternalEngine();
            SettingsNode = new ExternalSettings();
            SpotShowTypes = new List<SpotShowType>();
        }

        #region IMediaPlannerComponent Members

        public bool CheckPermissions { get; private set; }

        public MediaPlanDBAccessor DataAccessor { get; private set; }

        public ExternalEngine CallbackTable { get; private set; }

        public MediaPlannerComponentSettings Settings { get; set; }

        public ExternalSettings SettingsNode { get; private set; }

        public List<SpotShowType> SpotShowTypes { get; set; }

        public void Init(MediaPlanDBAccessor db_accessor)
        {
            DataAccessor = db_accessor;
            // Settings are loaded only after DataAccessor is assigned, because Load is given that
            // accessor to read through.
            Settings = MediaPlannerComponentSettings.Load(DataAccessor, SettingsNode);
            DataAccessor.SetDefaultSpotTypes();
        }

        //оповестить
        public void SendAlert(string message)
        {
            try
            {
                CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.Warning, message);
            }
            catch (System.Exception)
            {}
        }

        public void SendMessage(int importance, string message)
        {
            try
            {
                CallbackTable.SendMessage(importance, message);
            }
            catch (System.Exception)
            { }

        }

        //запись лога
        public void WriteLog(string log, Actions action)
        {
        }

        //проверка разрешений
        public bool CheckPermission(Solrovan.Sys.RIGHTS permission, bool silent)
        {
            // With checking turned off at construction, every permission is granted and silent has
            // no effect.
            if (!CheckPermissions)
                return true;

            return CallbackTable.GetPermission((int)permission);
        }
        #endregion
    }
}
