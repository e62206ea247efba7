/*
 * Owns one RouterControlSettings built from the plugin site and forwards Load and Save to it.
 * Update also notifies subscribers.
 */
using Solrovan.Plugins;

namespace RouterManualControl
{
    public class RouterSettingsManager : IRouterSettingsManager
    {
        private RouterControlSettings settings;

        public RouterSettingsManager(IPluginSitePersist environment)
        {
            settings = new RouterControlSettings(environment);
        }

        public IRouterControlSettings Settings
        {
            get { return settings; }
        }
        
        public void Load()
        {
            settings.Load();
        }

        public event SettingsUpdateEvent OnSettingsUpdateEvent;
        /// <summary>
        /// Saves, then raises OnSettingsUpdateEvent if anyone has subscribed. Save performs the
        /// same write without notifying.
        /// </summary>
        public void Update()
        {
            settings.Save();
            if (OnSettingsUpdateEvent != null)
                OnSettingsUpdateEvent();
        }

        public void Save()
        {
            settings.Save();
        }
    }
}
