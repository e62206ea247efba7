using System;
using WpfHost.Core;

namespace WpfHost.Interfaces
{
    /// <summary>
    /// The host side of one hosting process: loads it and reports its errors.
    /// </summary>
    public interface IHostProxy : IDisposable
    {
        string Title { get; }

        event EventHandler<IHostErrorEventArgs> Error;

        void Load(HostStartupInfo startup_info);
    }
}
