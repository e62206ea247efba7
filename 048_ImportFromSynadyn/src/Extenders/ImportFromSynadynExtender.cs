/*
 * Plugs an import action into the host's main menu. The host hands over a site object through
 * SetSite, clears it through Shutdown, and asks GetActionsFor which actions to show for a given
 * object.
 */
using Solrovan.Actions;
using Solrovan.Plugins;
using ImportFromSynadyn.Properties;
using System.Collections.Generic;

namespace ImportFromSynadyn.Extenders
{
    [Solrovan.Plugins.Extender("MainMenu")]
    [NetHelpers.Localized.LocalizedDisplayNameAttribute("txt_ImportFromSynadynExtender", typeof(Resources))]
    [Solrovan.Helpers.LocalizedDescriptionAttribute("txt_ImportFromSynadynExtender_descr", typeof(Resources))]
    [Solrovan.Helpers.LocalizedHelpURI("url_Help", typeof(Resources))]
    public class ImportFromSynadynExtender : IBasePlugin, IActionExtender
    {
        private IPluginSite PluginSite;

        public void SetSite(IPluginSite site)
        {
            this.PluginSite = site;
        }

        public void Shutdown()
        {
            this.PluginSite = null;
        }

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            List<IAction> actionList = new List<IAction>();
            // Only an object whose string form is exactly "Extenders" gets the import action. For
            // null or any other object the list comes back empty, never null.
            if (any_object != null && any_object.ToString() == "Extenders")
            {
                actionList.Add(new ImportFromSynadynAction());
            }
            return actionList;
        }
    }
}
