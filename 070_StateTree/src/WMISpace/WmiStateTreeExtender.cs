/*
 * Registers a main-menu plugin that provides a WMI settings action and exposes whether WMI output
 * is turned on. GetActionsFor creates a new WmiSettingsAction for the object whose ToString is
 * "Extenders" and stores it in a static field. IsWmiEnable therefore reflects the most recently
 * created action across all instances, and Shutdown closes that action.
 */
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using NetHelpers.Localized;
using StateTree.Properties;

namespace StateTree.WMISpace
{
    [Extender("MainMenu")]
    [LocalizedDisplayName("txt_WmiStateTreeExtender", typeof(Resources))]
    [LocalizedDescription("txt_WmiStateTreeExtender_descr", typeof(Resources))]
    [ResourceImage("wmi_icon", typeof(Resources))]
    [LocalizedHelpURI("url_WmiStateTreeExtender_help", typeof(Resources))]
    public class WmiStateTreeExtender : IActionExtender, IBasePlugin
    {
        private IPluginSite PluginSite = null;

        public void SetSite( IPluginSite site )
        {
            PluginSite = site;
        }

        public void Shutdown()
        {
            if (settingsAction != null)
            {
                settingsAction.Close();
            }
            PluginSite = null;
        }

        public System.Collections.Generic.IEnumerable<IAction> GetActionsFor( object any_object )
        {
            var lst = new System.Collections.Generic.List<IAction>();

            // Each matching call replaces the static action, so an action created earlier is no
            // longer the one IsWmiEnable or Shutdown sees.
            if (any_object != null && any_object.ToString() == "Extenders")
            {
                settingsAction = new WmiSettingsAction(PluginSite as IPluginSitePersist);
                lst.Add(settingsAction);
             }

            return lst;
        }

        private static WmiSettingsAction settingsAction;
        public static bool IsWmiEnable
        {
            get
            {
                // Reads false until GetActionsFor has created an action, and after that reads the
                // action's IsActive flag.
                return settingsAction != null && settingsAction.IsActive;
            }
        }
    }

    /// <summary>
    /// Holds a UID, a title and a long text. Only the UID can be changed after construction, and
    /// Description always comes from resources.
    /// </summary>
    public class WmiActionDescription : IActionDescription
    {
        public WmiActionDescription(string uid, string title, string long_text)
        {
            ActionUid = uid;
            ActionTitle = title;
            ActionLongText = long_text;
        }

        private string ActionUid = "";
        private string ActionTitle = "";
        private string ActionLongText = "";

        public virtual string UID
        {
            get { return ActionUid; }

            set { ActionUid = value; }
        }

        public virtual string Title
        {
            get { return ActionTitle; }
        }

        public virtual string LongText
        {
            get { return ActionLongText; }
        }

        public string Description { get { return Resources.WmiActionDescription; } }
    }
}
