/*
 * Declares a repeatable dependency attribute, a helper that registers a command through a plug-in
 * site's named-method call, and a site tied to no host.
 */
using System;
using Solrovan.Actions;

namespace Solrovan.Plugins
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependsFrom : System.Attribute
    {
        Type _RequiredType;
        public Type RequiredType
        {
            get { return _RequiredType; }
        }
        public DependsFrom(Type required_type)
        {
            _RequiredType = required_type;
        }
    }

    public static class IPluginSiteExtensions
    {
        /// <summary>
        /// Passes the four strings to the site's "RegisterAction" method; the effect depends on the
        /// site, and on an OrphanPluginSite the call does nothing.
        /// </summary>
        public static void RegisterAction(this IPluginSite plugin_site, string command_id, string menu_str, string long_descr, string group)
        {
            plugin_site.Do("RegisterAction", command_id, menu_str, long_descr, group);
        }
    }

    /// <summary>
    /// Property reads, the settings node and every Do call return null; only setting a property
    /// fails, with an exception naming the property.
    /// </summary>
    class OrphanPluginSite : IPluginSite, IPluginSitePersist
    {
        public OrphanPluginSite(string uid)
        {
            _UniqueId = uid;
        }

        public object this[string index]
        {
            get { return null; }
            set { throw new DigiException("Attempt to set unknown property:"+index); }
        }

        public string UniqueId
        {
            get { return _UniqueId; }
        }
        public virtual void OnCreatePlugin(IBasePlugin plug) { }
        public virtual void OnShutdownPlugin() { }
        public virtual IValueContainer GetSettingsNode(SettingsScope scope)
        {
            return null;
        }
        public object Do(string method, params object[] args)
        {
            return null;
        }
        string _UniqueId;
    }
}
