using System;

namespace WpfHost.Interfaces
{
    /// <summary>
    /// What a hosting process reports back to the host.
    /// </summary>
    public interface IWpfHost
    {
        void ReportFatalError(Exception error);
    }
}
