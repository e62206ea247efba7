/*
 * Plugin entry point that owns a single BlockHandlerAction and offers it to the host as an action
 * extender. SetSite stores the site and registers the IdJingleSubstitution debug log category that
 * the action writes to. Shutdown drops the site.
 */
using System.Collections.Generic;
using Solrovan.Actions;
using Solrovan.Plugins;
using Solrovan.Sys;
using NetHelpers.Localized;
using DbgLog = Solrovan.Sys.DebugLog;
using Resources = ScheduleHandler.Properties.Resources;

namespace ScheduleHandler
{
    [Extender("ScheduleEditorExtender"), DependsFrom(typeof(Solrovan.Plugins.ExternalPlugin))]
    [LocalizedDisplayName("ComponentName", typeof(Resources))]
    [LocalizedDescriptionEx("ComponentDescription", "ComponentDescriptionReadonly", typeof(Resources))]
    [Solrovan.Helpers.LocalizedHelpURI("url_Help", typeof(Resources))]
    public class BlockHandlerPlugin : IBasePlugin, IActionExtender
    {
        private IPluginSite PluginSite;
        private BlockHandlerAction blockHandlerAction;

        public BlockHandlerPlugin()
        {
            blockHandlerAction = new BlockHandlerAction();
        }

        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            DbgLog.Register("IdJingleSubstitution", Resources.Str_BlockHandlerDebugLog, true);
        }

        public void Shutdown()
        {
            PluginSite = null;
        }

        //IActionExtender
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            // Returns the same action instance for any object; the action's CanDo decides whether
            // it applies.
            return new List<IAction>()
            {
                blockHandlerAction
            };
        }
    }
}
