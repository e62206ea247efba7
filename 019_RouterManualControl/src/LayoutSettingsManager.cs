/*
 * Keeps per-layout lists of ILayoutSettings objects, keyed by a layout id string, and writes them
 * to or rebuilds them from the user-scope settings tree of a plugin site. AddSettings,
 * GetSettings, Clear and ClearAll work on the in-memory dictionary. SaveSettings walks the
 * dictionary into numbered nodes under one per-user path, and LoadSettings reads those nodes back
 * and feeds each group through AddSettings. Counts are stored next to the numbered nodes so the
 * loader knows how many Node_i and GroupNode_j children to look up.
 */
using System.Collections.Generic;
using System.Linq;

namespace RouterManualControl
{
    public class LayoutSettingsManager
    {
        private string layoutIdNodeName = "LayoutId";
        private string layoutsCountNodeName = "LayoutsCount";
        private string groupsCountNodeName = "GroupsCount";
        private string rootSettingsNodeName = "LayoutSettings";
        private string userSettingsNodeName = string.Empty;
        private string settingTypeNodeName = "SettingType";
        /// <summary>
        /// Maps a layout id to its group settings. A list can be empty after Clear, and GetSettings
        /// matches entries by their Id.
        /// </summary>
        private Dictionary<string, List<ILayoutSettings>> settings = new Dictionary<string, List<ILayoutSettings>>();

        public LayoutSettingsManager(string userNode)
        {
            this.userSettingsNodeName = userNode;
        }

        /// <summary>
        /// Path of this manager's node under the user settings root, for example
        /// "LayoutSettings\Admin" when constructed with "Admin". Instances with different user
        /// nodes therefore use separate subtrees.
        /// </summary>
        private string SettingsNodeName
        {
            get
            {
                return string.Format("{0}\\{1}", rootSettingsNodeName, this.userSettingsNodeName);
            }
        }

        /// <summary>
        /// Creates the list on the first call for an id, and later calls append to it. There is no
        /// check for a group Id already present, so with duplicates GetSettings returns the first
        /// one added.
        /// </summary>
        public void AddSettings(string id, ILayoutSettings layout)
        {
            if (!this.settings.ContainsKey(id))
                this.settings.Add(id, new List<ILayoutSettings>());
            this.settings[id].Add(layout);
        }

        /// <summary>
        /// Returns null both when the layout id is unknown and when none of its entries has the
        /// given group Id.
        /// </summary>
        public ILayoutSettings GetSettings(string id, string groupId)
        {
            if (!settings.ContainsKey(id))
                return null;

            return settings[id].FirstOrDefault(item => item.Id == groupId);
        }

        /// <summary>
        /// Empties the list but keeps the key, so a later SaveSettings still writes that layout
        /// with GroupsCount 0.
        /// </summary>
        public void Clear(string id)
        {
            if (!settings.ContainsKey(id))
                return;

            settings[id].Clear();
        }

        public void ClearAll()
        {
            this.settings.Clear();
        }

        /// <summary>
        /// Entries are appended to whatever the dictionary already holds, so a second load without
        /// ClearAll adds every group again. Returns without changes when the user node or this
        /// manager's subtree is absent.
        /// </summary>
        public void LoadSettings(Solrovan.Plugins.IPluginSitePersist sitePersist)
        {
            Solrovan.IValueContainer settingsNode = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.User);
            if (settingsNode == null)
                return;
            Solrovan.IValueContainer container = settingsNode.FindNode(this.SettingsNodeName);
            if (container == null)
                return;
            int layoutsCount = System.Convert.ToInt32(container.GetValue(this.layoutsCountNodeName));
            for (int layoutIndex = 0; layoutIndex < layoutsCount; ++layoutIndex)
            {
                Solrovan.IValueContainer layoutNode = container.FindNode(string.Format("Node_{0}", layoutIndex));
                string layoutId = (string)layoutNode.GetValue(this.layoutIdNodeName);
                int groupsCount = System.Convert.ToInt32(layoutNode.GetValue(this.groupsCountNodeName));
                for (int groupIndex = 0; groupIndex < groupsCount; ++groupIndex)
                {
                    Solrovan.IValueContainer groupNode = layoutNode.FindNode(string.Format("GroupNode_{0}", groupIndex));
                    if (groupNode != null)
                    {
                        // The stored SettingType string selects the concrete type, and only then
                        // is the group node handed to that instance to read itself.
                        ILayoutSettings instance = LayoutSettingsFactory.CreateInstance((string)groupNode.GetValue(this.settingTypeNodeName));
                        instance.Load(groupNode);
                        this.AddSettings(layoutId, instance);
                    }
                }
            }
        }

        public void SaveSettings(Solrovan.Plugins.IPluginSitePersist sitePersist)
        {
            Solrovan.IValueContainer settingsNode = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.User);
            if (settingsNode == null)
                return;
            Solrovan.IValueContainer container = settingsNode.FindNode(this.SettingsNodeName);
            if (container == null)
                container = settingsNode.CreateNode(this.SettingsNodeName, "");
            // Node indices follow the dictionary's enumeration order and run from 0 to Count minus
            // 1, matching the loop in LoadSettings; two layouts give Node_0 and Node_1.
            container.SetValue(this.layoutsCountNodeName, this.settings.Count);
            int layoutIndex = 0;
            foreach (KeyValuePair<string, List<ILayoutSettings>> setting in this.settings)
            {
                Solrovan.IValueContainer layoutNode = container.CreateNode(string.Format("Node_{0}", layoutIndex++), "");
                layoutNode.SetValue(this.layoutIdNodeName, setting.Key);
                layoutNode.SetValue(this.groupsCountNodeName, setting.Value.Count);
                for (int index = 0; index < setting.Value.Count; ++index)
                {
                    ILayoutSettings layoutSettings = setting.Value[index];
                    Solrovan.IValueContainer groupNode = layoutNode.CreateNode(string.Format("GroupNode_{0}", index), "");
                    // SettingType is written alongside the group so that LoadSettings can create
                    // the right type before calling Load on it.
                    groupNode.SetValue(this.settingTypeNodeName, layoutSettings.SettingType);
                    layoutSettings.Save(groupNode);
                }
            }
        }
    }
}
