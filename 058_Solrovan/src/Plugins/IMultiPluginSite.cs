namespace Solrovan.Plugins
{
    /// <summary>
    /// A site that hosts several plug-ins; each one gets a SiteForMultipluginSite over it.
    /// </summary>
    public interface IMultiPluginSite
    {
        object this[string index] { get; }
        string UniqueId { get; }
        void OnCreatePlugin(IBasePlugin plug);
        void OnShutdownPlugin(IBasePlugin plug);
        object Do(string method, params object[] args);
    }
}
