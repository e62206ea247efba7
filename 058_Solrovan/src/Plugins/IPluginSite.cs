namespace Solrovan.Plugins
{
    /// <summary>
    /// The host's side of one plug-in: named host properties, the plug-in's unique id, and host
    /// methods called by name.
    /// </summary>
<<<<<<< HEAD
    public interface IPluginSite
=======
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class Extender : System.Attribute
>>>>>>> mdbapi
    {
        object this[string index] { get; set; }
        string UniqueId { get; }
        void OnCreatePlugin(IBasePlugin plug);
        void OnShutdownPlugin();
        object Do(string method, params object[] args);
    }
}
