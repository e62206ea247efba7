/*
 * Holds the router control settings: two matrix settings named MainMatrix and ReserveMatrix, a PFL
 * item and a timeout. It reads and writes them under a RouterControlSettings node in the plugin
 * site's client-scope settings. Load leaves every value at its default when that node is absent.
 * Save creates the node first if needed.
 */
using Solrovan.Plugins;
using Solrovan.Events;
using MatrixTypes;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    public class RouterControlSettings : IRouterControlSettings
    {
        private IPluginSitePersist PluginSite;
        /// <summary>
        /// Fetched from the plugin site on every access rather than cached.
        /// </summary>
        private Solrovan.IValueContainer settingsContainer
        {
            get
            {
                return PluginSite.GetSettingsNode(SettingsScope.Client);
            }
        }

        private IMatrixSettings firstMatrixSettings;
        private IMatrixSettings secondMatrixSettings;
        private int timeout = 30;
        /// <summary>
        /// Load and Save cast this to IDefaultItemLoadEvent and IDefaultItemSaveEvent, so any value
        /// assigned through CurrentPfl must implement both.
        /// </summary>
        private IPflItem currentPfl = new PflItem();

        private string rootNodeName = "RouterControlSettings";

        public RouterControlSettings(IPluginSitePersist environment)
        {
            PluginSite = environment;

            firstMatrixSettings = new MatrixSettings("MainMatrix", ActiveMatrixType.Main); 
            secondMatrixSettings = new MatrixSettings("ReserveMatrix", ActiveMatrixType.Reserve); 
        }
        
        public void Load()
        {
            Solrovan.IValueContainer settingsVc = settingsContainer.FindNode(rootNodeName);
            if (settingsVc == null)
                return;

            firstMatrixSettings.LoadSettings(settingsVc);
            secondMatrixSettings.LoadSettings(settingsVc);

            // The PFL item is loaded only when a pfl child node exists; otherwise the current item
            // is kept.
            Solrovan.IValueContainer pflContainer = settingsVc.FindNode("pfl");
            if (pflContainer != null)
            {
                ((IDefaultItemLoadEvent)currentPfl).Load(pflContainer);
            }
            // 30 is passed as the fallback value, matching the field's initial value.
            timeout = VCLoader.Load(settingsVc,"Timeout",30);
        }

        public void Save()
        {
            Solrovan.IValueContainer settingsVc = settingsContainer.FindNode(rootNodeName);
            if (settingsVc == null)
            {
                settingsVc = settingsContainer.CreateNode(rootNodeName, rootNodeName);
            }

            firstMatrixSettings.SaveSettings(settingsVc);
            secondMatrixSettings.SaveSettings(settingsVc);

            ((IDefaultItemSaveEvent)currentPfl).Save(settingsVc);

            settingsVc.SetValue("Timeout", timeout);
        }

        public IMatrixSettings FirstMatrixSettings
        {
            get { return firstMatrixSettings; }
        }

        public IMatrixSettings SecondMatrixSettings
        {
            get { return secondMatrixSettings; }
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public IPflItem CurrentPfl
        {
            get { return currentPfl; }
            set { currentPfl = value; }
        }
    }
}
