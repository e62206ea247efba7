/*
 * Gives one plugin its own site view on top of a shared multi-plugin site. Indexer access, Do, and
 * plugin create and shutdown calls are forwarded to the main site. The unique id and the settings
 * node are scoped to the plugin id given at construction. OnCreatePlugin must come before
 * OnShutdownPlugin, because shutdown forwards the plugin remembered at creation.
 */
namespace Solrovan.Plugins
{
    public class SiteForMultipluginSite : IPluginSite, IPluginSitePersist, IUid, IUnique
    {
        private IMultiPluginSite MainSite;

        public SiteForMultipluginSite(IMultiPluginSite main_site,string plugin_uid)
        {
            MainSite = main_site;
            _UniqueId = plugin_uid;
            UseUidAsIs = false;
        }

        public object this[string index]
        {
            get
            {
                return MainSite[index];
            }
            set
            {
                ((IPluginSite)MainSite)[index] = value;
            }
        }

        private string _UniqueId;

        /// <summary>
        /// Until UID is set, the id is composed: main site id "Host" and plugin id "Cam" give
        /// "Host-Cam". After UID is set, the raw value is returned.
        /// </summary>
        public string UniqueId
        {
            get
            {
                if (UseUidAsIs)
                    return _UniqueId;
                else
                    return MainSite.UniqueId + "-" + _UniqueId;
            }
        }

        private IBasePlugin CreatedPlugin;

        public void OnCreatePlugin(IBasePlugin created_plugin)
        {
            CreatedPlugin = created_plugin;
            MainSite.OnCreatePlugin(created_plugin);
        }

        public void OnShutdownPlugin()
        {
            // Without a prior OnCreatePlugin, only an assertion is logged and nothing reaches the
            // main site. The stored plugin is cleared in both cases.
            if(CreatedPlugin == null)
                DigiException.AssertAndLog("OnShutdown with null plugin");
            else
                MainSite.OnShutdownPlugin(CreatedPlugin);
            CreatedPlugin = null;
         
        }

        public IValueContainer GetSettingsNode(SettingsScope scope)
        {
            IPluginSitePersist mainSitePers = MainSite as IPluginSitePersist;
            // Returns null when the main site keeps no settings. For scope MID the main site's
            // node is returned as is. For other scopes, a child node named by the plugin id (not
            // the composed UniqueId) is created or reused.
            if (mainSitePers == null)
                return null;
            IValueContainer Result = mainSitePers.GetSettingsNode(scope);
            //MID - different meaning
            if (scope == SettingsScope.MID)
                return Result;
            return Result.CreateNode(_UniqueId, "");
        }

        private bool UseUidAsIs;

        public string UID
        {
            get
            {
                // Reading throws until the setter has run. Setting also switches UniqueId to
                // return this value without the prefix.
                if (!UseUidAsIs)
                    throw new DigiException("No UID was set.");
                return _UniqueId;
            }
            set
            {
                _UniqueId = value;
                UseUidAsIs = true;
            }
        }

        public object Do(string method, params object[] args)
        {
            return MainSite.Do(method, args);
        }
    }
}
