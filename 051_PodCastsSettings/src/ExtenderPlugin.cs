/*
 * Adds a settings entry to the host's main menu. When the host asks for actions for the
 * "Extenders" key, the plugin hands back one cached action. Invoking it loads the config and shows
 * the settings dialog over the process main window. The config is saved only if the dialog returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using D3API.Common.Action;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using NetHelpers.Localized;
using PodCasts.Settings.Models;
using PodCasts.Settings.Properties;
using PodCasts.Settings.ViewModels;

namespace PodCasts.Settings
{
    [Extender("MainMenu")]
    [LocalizedDisplayName("ComponentTitle", typeof(Resources))]
    [LocalizedDescription("ComponentDescription", typeof(Resources))]
    public class ExtenderPlugin : IBasePlugin, IActionExtender
    {
        public IEnumerable<IAction> GetActionsFor(Object any_object)
        {
            // The cast throws for a non-string argument; null or any other string gets null back.
            if ((String)any_object != "Extenders")
                return null;

            // The action array is built on the first matching call and reused after that.
            if (_actionsFor != null)
                return _actionsFor;

            IAction action = new DelegateAction(MenuActionHandler, "PodCasts.Settings", Resources.ComponentTitle, Resources.ComponentDescription);
            _actionsFor = new[] { action };

            return _actionsFor;
        }

        private void MenuActionHandler(IAction action, Object target, Object arguments)
        {
            IntPtr                main_window_handle = Process.GetCurrentProcess().MainWindowHandle;
            PodCastsConfig        config             = ConfigRepository.Load();
            MainSettingsViewModel view_model         = new MainSettingsViewModel(config);

            view_model.WindowTitle = Resources.ComponentTitle;

            Boolean? result = SettingsDialogManager.ShowDialog(view_model, main_window_handle, true);
            // Cancel or close leaves the file untouched; Save writes the same config object the
            // view model was built from.
            if (result == true)
                ConfigRepository.Save(config);
        }

        public void SetSite(IPluginSite environment)
        {
            _pluginSite = environment;
        }

        public void Shutdown()
        {
            _pluginSite = null;
        }

        private IPluginSite          _pluginSite;
        private IEnumerable<IAction> _actionsFor;
    }
}
