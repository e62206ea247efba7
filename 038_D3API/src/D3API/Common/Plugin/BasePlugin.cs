using Solrovan.Plugins;

namespace D3API.Common.Plugin
{
    /// <summary>
    /// Base of plug-ins and extenders: keeps the site and calls OnCreate after SetSite and
    /// OnShutdown on Shutdown.
    /// </summary>
    public abstract class BasePlugin : IBasePlugin
    {
        public IPluginSite Site { get; private set; }

        public void SetSite(IPluginSite site)
        {
            Site = site;
            OnCreate();
        }

        public void Shutdown()
        {
            OnShutdown();
            Site = null;
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnShutdown()
        {
        }
    }
}
