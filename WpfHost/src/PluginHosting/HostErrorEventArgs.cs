using System;
using WpfHost.Interfaces;

namespace WpfHost.PluginHosting
{
    public class HostErrorEventArgs : EventArgs, IHostErrorEventArgs
    {
        public HostErrorEventArgs(IHostProxy host_proxy, string message, Exception exception)
        {
            HostProxy = host_proxy;
            Message = message;
            Exception = exception;
        }

        public IHostProxy HostProxy { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }
}
