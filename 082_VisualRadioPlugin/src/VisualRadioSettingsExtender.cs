using System.Collections.Generic;
using D3API.Common.Action;
using Solrovan.Actions;
using Solrovan.Plugins;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin
{
    /// <summary>
    /// Adds one main menu action that opens the running scene manager's settings dialog.
    /// </summary>
    [Extender("MainMenu")]
    public class VisualRadioSettingsExtender : IActionExtender
    {
        private IEnumerable<IAction> _actionsFor;

        /// <summary>
        /// Answers only the "Extenders" query; the action is built once.
        /// </summary>
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            if (any_object as string != "Extenders")
                return null;

            return _actionsFor ?? (_actionsFor = new[]
            {
                new DelegateAction((action, target, arguments) => VisualRadioScenePlugin.Current?.ShowSettingsDialog(),
                    "VisualRadioPlugin.Settings", Resources.VisualRadioSettings, Resources.VisualRadioSettings)
            });
        }
    }
}
