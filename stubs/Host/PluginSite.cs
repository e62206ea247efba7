// Stand-in for the native host's plug-in site: the plug-in's unique id, host properties by
// name, and its settings nodes, kept in the host's settings file.
using System.Collections.Generic;
using Solrovan;
using Solrovan.Plugins;

namespace Host
{
    public class PluginSite : IPluginSite, IPluginSitePersist
    {
        private readonly PluginHost _host;
        private readonly string _typeName;
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public PluginSite(PluginHost host, string unique_id, string type_name)
        {
            _host = host;
            UniqueId = unique_id;
            _typeName = type_name;
        }

        public object this[string index]
        {
            get
            {
                object value;
                lock (_properties)
                    return _properties.TryGetValue(index, out value) ? value : null;
            }
            set
            {
                lock (_properties)
                    _properties[index] = value;
            }
        }

        public string UniqueId { get; private set; }

        public IBasePlugin Plugin { get; private set; }

        public void OnCreatePlugin(IBasePlugin plug)
        {
            Plugin = plug;
        }

        public void OnShutdownPlugin()
        {
            Plugin = null;
        }

        public object Do(string method, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Per-instance scopes are kept under the unique id, the type scope under the class name;
        /// user, machine, global and MID nodes are shared.
        /// </summary>
        public IValueContainer GetSettingsNode(SettingsScope scope)
        {
            var settings = _host.Settings;
            switch (scope)
            {
                case SettingsScope.Plugin:
                    return settings.Node("Plugins\\" + UniqueId);
                case SettingsScope.PluginType:
                    return settings.Node("PluginTypes\\" + _typeName);
                case SettingsScope.User:
                    return settings.Node("User");
                case SettingsScope.MachineSettings:
                    return settings.Node("Machine");
                case SettingsScope.GlobalSettings:
                    return settings.Node("Global");
                default:
                    return settings.Node("MID");
            }
        }
    }
}
