using System.Collections.Generic;
using System.Linq;

namespace RouterManualControl
{
    /// <summary>
    /// Holds the layout settings per layout id, each a list of group settings, and persists them in
    /// the user settings scope under one user node.
    /// </summary>
    public class LayoutSettingsManager
    {
        private string layoutIdNodeName = "LayoutId";
        private string layoutsCountNodeName = "LayoutsCount";
        private string groupsCountNodeName = "GroupsCount";
        private string rootSettingsNodeName = "LayoutSettings";
        private string userSettingsNodeName = string.Empty;
        private string settingTypeNodeName = "SettingType";
        private Dictionary<string, List<ILayoutSettings>> settings = new Dictionary<string, List<ILayoutSettings>>();

        public LayoutSettingsManager(string userNode)
        {
            this.userSettingsNodeName = userNode;
        }

        private string SettingsNodeName
        {
            get
            {
                // With a user node of "Desk1" the path is "LayoutSettings\Desk1".
                return string.Format("{0}\\{1}", rootSettingsNodeName, this.userSettingsNodeName);
            }
        }

        /// <summary>
        /// Duplicate ids append to the existing list rather than replace it, so the same group id
        /// can appear twice.
        /// </summary>
        public void AddSettings(string id, ILayoutSettings layout)
        {
            if (!this.settings.ContainsKey(id))
                this.settings.Add(id, new List<ILayoutSettings>());
            this.settings[id].Add(layout);
        }

        public ILayoutSettings GetSettings(string id, string groupId)
        {
            if (!settings.ContainsKey(id))
                return null;

            // Returns null for an unknown layout id or group id. When group ids repeat, the first
            // one added wins.
            return settings[id].FirstOrDefault(item => item.Id == groupId);
        }

        /// <summary>
        /// Keeps the key with an empty list, so SaveSettings still writes a node for it with
        /// GroupsCount 0.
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
        /// Appends to whatever is already held and never clears first, so loading twice without
        /// ClearAll doubles each list.
        /// </summary>
        public void LoadSettings(Solrovan.Plugins.IPluginSitePersist sitePersist)
        {
            Solrovan.IValueContainer settingsNode = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.User);
            if (settingsNode == null)
                return;
            Solrovan.IValueContainer container = settingsNode.FindNode(this.SettingsNodeName);
            if (container == null)
                return;
            // A null count converts to 0, so nothing is loaded.
            int num = System.Convert.ToInt32(container.GetValue(this.layoutsCountNodeName));
            for (int index1 = 0; index1 < num; ++index1)
            {
                Solrovan.IValueContainer valueContainer1 = container.FindNode(string.Format("Node_{0}", index1));
                string str = (string)valueContainer1.GetValue(this.layoutIdNodeName);
                int num1 = System.Convert.ToInt32(valueContainer1.GetValue(this.groupsCountNodeName));
                for (int index2 = 0; index2 < num1; ++index2)
                {
                    Solrovan.IValueContainer valueContainer2 = valueContainer1.FindNode(string.Format("GroupNode_{0}", index2));
                    // A missing group node is skipped, so a layout can end up with fewer groups
                    // than GroupsCount.
                    if (valueContainer2 != null)
                    {
                        ILayoutSettings instance = LayoutSettingsFactory.CreateInstance((string)valueContainer2.GetValue(this.settingTypeNodeName));
                        instance.Load(valueContainer2);
                        this.AddSettings(str, instance);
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
            // Node_0 to Node_{Count-1} are numbered without gaps so that the index loop in
            // LoadSettings finds every node.
            container.SetValue(this.layoutsCountNodeName, this.settings.Count);
            int num = 0;
            foreach (KeyValuePair<string, List<ILayoutSettings>> setting in this.settings)
            {
                Solrovan.IValueContainer valueContainer1 = container.CreateNode(string.Format("Node_{0}", num++), "");
                valueContainer1.SetValue(this.layoutIdNodeName, setting.Key);
                valueContainer1.SetValue(this.groupsCountNodeName, setting.Value.Count);
                for (int index = 0; index < setting.Value.Count; ++index)
                {
                    ILayoutSettings layoutSettings = setting.Value[index];
                    Solrovan.IValueContainer valueContainer2 = valueContainer1.CreateNode(string.Format("GroupNode_{0}", index), "");
                    // The type is written before the data because LoadSettings needs it to create
                    // the instance before calling Load.
                    valueContainer2.SetValue(this.settingTypeNodeName, layoutSettings.SettingType);
                    layoutSettings.Save(valueContainer2);
                }
            }
        }
    }
}
