using System;
using WpfHost.Interfaces;

namespace WpfHost.PluginHosting
{
    /// <summary>
    /// The host as a hosting process sees it: a fatal error it reports is raised as FatalError.
    /// </summary>
    public class ViewerOfHost : IWpfHost
    {
        public event Action<Exception> FatalError;

        public void ReportFatalError(Exception error)
        {
            FatalError?.Invoke(error);
        }
    }
}
