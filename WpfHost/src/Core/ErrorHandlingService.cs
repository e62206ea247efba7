using System;
using System.Windows.Forms;
using Solrovan.Sys;

namespace WpfHost.Core
{
    /// <summary>
    /// Tells the user of an error in a hosted process (and logs it).
    /// </summary>
    public class ErrorHandlingService
    {
        public void ShowError(string message, Exception exc)
        {
            var text = exc == null ? message : message + Environment.NewLine + exc.Message;
            DebugLog.DoDbgLog("WpfHost", "ShowError", exc == null ? message : message + " " + exc, EVT_LOG_TYPE.DL_ERROR);
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
