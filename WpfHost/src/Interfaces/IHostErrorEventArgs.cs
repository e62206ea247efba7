using System;

namespace WpfHost.Interfaces
{
    public interface IHostErrorEventArgs
    {
        IHostProxy HostProxy { get; }
        string Message { get; }
        Exception Exception { get; }
    }
}
