using Solrovan.Sys;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// The component's entries in the host's debug log.
    /// </summary>
    public static class Logger
    {
        private const string LOG_ID = "MediaIntegration";

        public static void DoDbgLog(string message)
        {
            DebugLog.DoDbgLog(LOG_ID, string.Empty, message, EVT_LOG_TYPE.DL_ERROR);
        }
    }
}
