namespace D3API.Common.Plugin.SpecificPlugins
{
    /// <summary>
    /// The base plug-in of the vMix Synergy edition: the plug-ins of that edition (004's vMix
    /// driver, 079's vMix panel) name it in [DependsFrom] to be loaded after it. Like
    /// Solrovan.Plugins.ExternalPlugin it is only a dependency target.
    /// </summary>
    public class VmixSynergyBasePlugin
    {
    }
}
