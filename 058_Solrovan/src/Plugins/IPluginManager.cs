using System;
using System.Threading;

namespace Solrovan.Plugins
{
    /// <summary>
    /// The host's plug-in manager as plug-ins reach it through SolrovanEnvironment.PluginManagerImpl.
    /// </summary>
    public interface IPluginManager
    {
        SynchronizationContext MainThreadContext { get; }
        IServiceProvider ServiceProviderInstance { get; }
        object CompositeImport(Type importing);
        IExtensionPoint DefineExtensionPoint(string name, Type extender_type);
    }
}
