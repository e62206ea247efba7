using System;
using WpfHost.Core;

namespace WpfHost.Interfaces
{
    /// <summary>
    /// Loads hosting processes and handles their errors.
    /// </summary>
    public interface IHostController : IDisposable
    {
        IHostProxy LoadHost(HostStartupInfo startup_info);
    }
}
