using System;
using System.Collections.Generic;
using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Settings of the camera management system, shared by the scene manager and the drivers
    /// that read its scenes: scenes, detectors, physical devices, module addresses and the
    /// camera-control module. They are kept in the user's settings under one node; the presets
    /// of the camera-control service are not kept, they come from the service.
    /// </summary>
    public class SceneManagerSettings
    {
        private const string RootNodeName = "SceneManagerSettings";
        private const string CameraControlPluginKey = "CameraControlPlugin";

        private IPluginSitePersist sitePersist;

        public SceneManagerSettings()
        {
            SceneManager = new SceneManager();
            DetectorManager = new DetectorManager();
            PhysDeviceManager = new PhysDeviceManager();
            ModuleAddressManager = new ModuleAddressManager();
            DevicePresets = new List<IDevicePreset>();
            CameraControlPlugin = string.Empty;
        }

        public SceneManager SceneManager { get; private set; }

        public DetectorManager DetectorManager { get; private set; }

        public PhysDeviceManager PhysDeviceManager { get; private set; }

        public ModuleAddressManager ModuleAddressManager { get; private set; }

        public List<IDevicePreset> DevicePresets { get; private set; }

        /// <summary>
        /// Module name of the switcher driver that gets the active camera (e.g.
        /// VMixDriverManagerPlugin).
        /// </summary>
        public string CameraControlPlugin { get; set; }

        public void SetSitePersist(IPluginSitePersist site_persist)
        {
            sitePersist = site_persist;
        }

        /// <summary>
        /// Reads the stored settings; every module of StaticModuleName that has no stored address
        /// is then reached under its own name.
        /// </summary>
        public void Load()
        {
            IValueContainer root = RootNode(false);
            if (root != null)
            {
                CameraControlPlugin = Convert.ToString(root.GetValue(CameraControlPluginKey));
                ModuleAddressManager.Load(root);
                DetectorManager.Load(root);
                PhysDeviceManager.Load(root);
                SceneManager.Load(root);
            }

            foreach (var field in typeof(StaticModuleName).GetFields())
            {
                if (field.IsLiteral && field.Name != "CommonModuleName")
                    ModuleAddressManager.AddModule((string)field.GetValue(null));
            }
        }

        /// <summary>
        /// Writes the settings in place of the stored ones (the lists are written as new nodes).
        /// </summary>
        public void Save()
        {
            IValueContainer settings = sitePersist == null ? null : sitePersist.GetSettingsNode(SettingsScope.User);
            (settings as IValueContainerEditable)?.DeleteNode(RootNodeName);
            IValueContainer root = RootNode(true);
            if (root == null)
                return;

            root.SetValue(CameraControlPluginKey, CameraControlPlugin);
            ModuleAddressManager.Save(root);
            DetectorManager.Save(root);
            PhysDeviceManager.Save(root);
            SceneManager.Save(root);
        }

        private IValueContainer RootNode(bool create)
        {
            if (sitePersist == null)
                return null;

            IValueContainer settings = sitePersist.GetSettingsNode(SettingsScope.User);
            if (settings == null)
                return null;

            return settings.FindNode(RootNodeName) ?? (create ? settings.CreateNode(RootNodeName, RootNodeName) : null);
        }
    }
}
