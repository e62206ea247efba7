using System.Collections.Generic;
using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Settings of the caption manager: the module addresses, the caption actions, the action
    /// sequences that rules pick by element and block, and the CG module that plays the actions
    /// of each device name. All but the device map are kept in the user's settings under one
    /// node.
    /// </summary>
    public class CaptionSettings
    {
        private const string RootNodeName = "CaptionSettings";

        private IPluginSitePersist sitePersist;

        public CaptionSettings()
        {
            ModuleAddressManager = new ModuleAddressManager();
            ActionManager = new TitrationActionManager();
            SequenceManager = new TitrationActionSequenceManager();
            DevicesMap = new Dictionary<string, string>();
        }

        public ModuleAddressManager ModuleAddressManager { get; private set; }

        public TitrationActionManager ActionManager { get; private set; }

        public TitrationActionSequenceManager SequenceManager { get; private set; }

        /// <summary>
        /// Module name of the CG driver by the device name an action names.
        /// </summary>
        public Dictionary<string, string> DevicesMap { get; private set; }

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
            IValueContainer root = sitePersist.GetSettingsNode(SettingsScope.User).FindNode(RootNodeName);
            if (root != null)
            {
                ModuleAddressManager.Load(root);
                ActionManager.Load(root);
                SequenceManager.Load(root);
            }

            foreach (var field in typeof(StaticModuleName).GetFields())
            {
                if (field.IsLiteral && field.Name != "CommonModuleName")
                    ModuleAddressManager.AddModule((string)field.GetValue(null));
            }
        }

        /// <summary>
        /// Writes the settings in place of the stored ones.
        /// </summary>
        public void Save()
        {
            IValueContainer settings = sitePersist.GetSettingsNode(SettingsScope.User);
            (settings as IValueContainerEditable)?.DeleteNode(RootNodeName);
            IValueContainer root = settings.CreateNode(RootNodeName, RootNodeName);
            ModuleAddressManager.Save(root);
            ActionManager.Save(root);
            SequenceManager.Save(root);
        }
    }
}
