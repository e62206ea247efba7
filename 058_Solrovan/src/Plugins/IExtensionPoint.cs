namespace Solrovan.Plugins
{
    /// <summary>
    /// A named extension point: creates the [Extender] classes bound to it.
    /// </summary>
    public interface IExtensionPoint
    {
        IExtenderSet CreateExtenders(string uid);
        void Shutdown();
    }
}
