using System;
using System.Diagnostics;
using Solrovan.Plugins;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences;
using VisualRadioPlugin.BL.Components.Specific.Detectors;
using VisualRadioPlugin.BL.Components.Specific.Devices;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners;
using VisualRadioPlugin.BL.Components.Specific.Mixers;
using VisualRadioPlugin.BL.Components.Specific.Scenes;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.ViewModels.Dialogs;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs;

namespace VisualRadioPlugin
{
    /// <summary>
    /// The scene manager without its window: joins the plug-in's components on one local event
    /// bus (config, scene switcher, scene brain, mixer, detectors, devices, action sequences, the listener
    /// of the host's event bus as endpoint "VisualRadioPlugin") and loads the active scene of the
    /// config. Its settings dialog edits that config.
    /// </summary>
    public class VisualRadioScenePlugin : IBasePlugin
    {
        /// <summary>
        /// The running scene manager, over which the settings menu opens its dialog.
        /// </summary>
        public static VisualRadioScenePlugin Current { get; private set; }

        public ILocalEventManager EventManager { get; private set; }
        public ConfigRepository ConfigRepository { get; private set; }
        public ConfigComponent ConfigComponent { get; private set; }
        public StateComponent StateComponent { get; private set; }
        public SceneSwitcherComponent SceneSwitcher { get; private set; }
        public ScenesComponent Scenes { get; private set; }
        public MixerComponent Mixer { get; private set; }
        public DetectorComponent Detectors { get; private set; }
        public DevicesComponent Devices { get; private set; }
        public ExternalListenerComponent ExternalListener { get; private set; }
        public ActionSequenceComponent ActionSequences { get; private set; }

        public void SetSite(IPluginSite site)
        {
            Current = this;
            EventManager = new LocalEventManager();
            ConfigRepository = new ConfigRepository(EventManager);
            ConfigComponent = new ConfigComponent();
            StateComponent = new StateComponent();
            SceneSwitcher = new SceneSwitcherComponent(EventManager, ConfigRepository, ConfigComponent, StateComponent);
            Scenes = new ScenesComponent(EventManager);
            Mixer = new MixerComponent(EventManager);
            Detectors = new DetectorComponent(EventManager);
            Devices = new DevicesComponent(EventManager, ConfigRepository);
            ExternalListener = new ExternalListenerComponent(EventManager, ConfigRepository);
            ActionSequences = new ActionSequenceComponent(EventManager, ConfigRepository, ExternalListener);

            var scene_id = ConfigRepository.GetActiveSceneId();
            if (scene_id.HasValue)
                EventManager.FireEvent(new ChangeSceneRequestCommonEvent(this, Guid.NewGuid(), scene_id.Value));
        }

        /// <summary>
        /// Shows the settings dialog, owned by the host's window, over a fresh copy of the stored
        /// config; OK stores it with the tab it was left on, and the repository reloads its cache,
        /// which the components read.
        /// </summary>
        public void ShowSettingsDialog()
        {
            var config = ConfigRepository.ForceLoadPluginConfig();
            using (var dialog = new MainSettingsDialogViewModel(Resources.VisualRadioSettings, config, StateComponent, EventManager))
            {
                if (VisualRadioDialogManager.ShowDialog(dialog, Process.GetCurrentProcess().MainWindowHandle) != true)
                    return;
                config.LastSettingsTabIndex = dialog.Tabs.IndexOf(dialog.SelectedTab);
            }

            ConfigRepository.StorePluginConfig(config);
        }

        public void Shutdown()
        {
            if (Current == this)
                Current = null;
            ActionSequences?.Dispose();
            ExternalListener?.Dispose();
            (Mixer?.Brain)?.Dispose();
            Detectors?.Dispose();
            Devices?.Dispose();
            Scenes?.Dispose();
            SceneSwitcher?.Dispose();
            ConfigRepository?.Dispose();
            EventManager?.Dispose();
        }
    }
}
