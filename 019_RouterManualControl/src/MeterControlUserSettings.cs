using Solrovan;
using Solrovan.Plugins;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// The meters window's own user settings: the layout it shows first. Kept in the user scope
    /// under "LayoutSettings\&lt;node name&gt;".
    /// </summary>
    public class MeterControlUserSettings
    {
        private string nodeName;
        private string defaultLayoutId = string.Empty;

        public MeterControlUserSettings(string userNode)
        {
            nodeName = string.Format("LayoutSettings\\{0}", userNode);
        }

        public string DefaultLayoutId
        {
            get { return defaultLayoutId; }
            set { defaultLayoutId = value; }
        }

        public void LoadSettings(IPluginSitePersist sitePersist)
        {
            IValueContainer settingsNode = sitePersist.GetSettingsNode(SettingsScope.User);
            IValueContainer node = settingsNode == null ? null : settingsNode.FindNode(nodeName);
            if (node == null)
                return;
            defaultLayoutId = VCLoader.Load(node, "DefaultLayoutId", "");
        }

        public void SaveSettings(IPluginSitePersist sitePersist)
        {
            IValueContainer settingsNode = sitePersist.GetSettingsNode(SettingsScope.User);
            if (settingsNode == null)
                return;
            IValueContainer node = settingsNode.FindNode(nodeName) ?? settingsNode.CreateNode(nodeName, "");
            node.SetValue("DefaultLayoutId", defaultLayoutId ?? "");
        }
    }
}
