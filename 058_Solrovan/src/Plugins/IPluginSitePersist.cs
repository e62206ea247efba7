namespace Solrovan.Plugins
{
    /// <summary>
    /// A site that keeps the plug-in's settings: one node per scope.
    /// </summary>
    public interface IPluginSitePersist
    {
        IValueContainer GetSettingsNode(SettingsScope scope);
    }
}
