using System;
using System.Collections.Generic;
using D3API.Common.Action;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using MdbHistoryBrowser.Properties;
using MdbHistoryBrowser.ViewModels;
using MdbHistoryBrowser.Views;
using NetHelpers.Localized;

namespace MdbHistoryBrowser
{
    /// <summary>
    /// The browser's host component: one main menu action (menu Extenders) that opens the
    /// history browser window.
    /// </summary>
    [Extender("MainMenu")]
    [LocalizedDisplayName("ComponentTitle", typeof(Resources))]
    [LocalizedDescription("ComponentDescription", typeof(Resources))]
    public class ExtenderPlugin : IBasePlugin, IActionExtender
    {
        private IPluginSite _pluginSite;
        private IEnumerable<IAction> _actionsFor;

        /// <summary>
        /// Answers only the "Extenders" query; the action is built once.
        /// </summary>
        public IEnumerable<IAction> GetActionsFor(Object any_object)
        {
            if (any_object as string != "Extenders")
                return null;
            return _actionsFor ?? (_actionsFor = new[] { new DelegateAction(MenuActionHandler, Client.Title, Resources.WindowFullTitle, Resources.ComponentDescription) });
        }

        /// <summary>
        /// Each request opens a browser window; without a database the view model says so and
        /// the window shows no rows.
        /// </summary>
        private void MenuActionHandler(IAction action, Object target, Object arguments)
        {
            new MainWindowViewModel(new MainWindow()).Show();
        }

        public void SetSite(IPluginSite environment)
        {
            _pluginSite = environment;
        }

        public void Shutdown()
        {
            _pluginSite = null;
        }
    }
}
