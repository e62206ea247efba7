using Solrovan.Sys;

namespace BroadcastBL.Model
{
    /// <summary>
    /// The BroadcastBL module's log: writes to the host's debug log under "BroadcastBL", once the
    /// host has set one.
    /// </summary>
    public class AppDebugLog
    {
        private const string LOG_ID = "BroadcastBL";

        public void Log(string message) { Write(message, null, EVT_LOG_TYPE.DL_TEXT); }
        public void Log(string message, string details) { Write(message, details, EVT_LOG_TYPE.DL_TEXT); }
        public void Warning(string message) { Write(message, null, EVT_LOG_TYPE.DL_WARN); }
        public void Warning(string message, string details) { Write(message, details, EVT_LOG_TYPE.DL_WARN); }
        public void Error(string message, string details) { Write(message, details, EVT_LOG_TYPE.DL_ERROR); }

        private static void Write(string message, string details, EVT_LOG_TYPE type)
        {
            if (DebugLog.Implementation == null)
                return;
            DebugLog.DoDbgLog(LOG_ID, message, details == null ? message : message + ": " + details, type);
        }
    }
}
