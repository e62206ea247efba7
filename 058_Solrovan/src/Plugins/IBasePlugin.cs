namespace Solrovan.Plugins
{
    /// <summary>
    /// A plug-in the host creates: it gets its site first and is shut down before it is released.
    /// </summary>
    public interface IBasePlugin
    {
        void SetSite(IPluginSite site);
        void Shutdown();
    }
}
