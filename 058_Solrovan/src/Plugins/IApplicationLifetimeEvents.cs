using System;

namespace Solrovan.Plugins
{
    /// <summary>
    /// Raised by the plug-in manager when the application starts to shut down.
    /// </summary>
    public interface IApplicationLifetimeEvents
    {
        event Action ApplicationShutdownBegins;
    }
}
