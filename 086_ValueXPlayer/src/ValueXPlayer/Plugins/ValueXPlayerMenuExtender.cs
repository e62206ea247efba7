/*
 * Adds a main menu entry that opens the player configurator window, keeping at most one such
 * window open. GetActionsFor hands out the action only when asked with the string "Extenders". The
 * action's handler either creates and shows the window with the user-machine settings node or
 * focuses the window already open. Closing the window clears the stored view-model so the next
 * menu use builds a fresh one, and plugin shutdown closes an open window.
 */
using System;
using System.Collections.Generic;
using D3API.Common.Action;
using D3API.Common.Plugin;
using Solrovan.Actions;
using Solrovan.Plugins;
using D3API.Common.Helpers;
using ValueXPlayer.Plugins.ViewModel;
using Solrovan.Practices.Prism.Extender.ViewModel;
using ValueXPlayer.Plugins.View;
using ValueXPlayer.Plugins.Properties;
using Solrovan;

namespace ValueXPlayer.Plugins
{
    [Extender("MainMenu")]
    [DependsFrom(typeof(PlayerInfoSource))]
    public class ValueXPlayerMenuExtender : BasePlugin, IActionExtender
    {
        /// <summary>
        /// Static, so the one-window rule holds across every instance of this extender; null means
        /// no window is open.
        /// </summary>
        static DialogValidatableViewModelPosition _viewModel;

        public ValueXPlayerMenuExtender()
        {
        }

        private void MenuActionHandler(IAction action, object target, object arguments)
        {
            if (_viewModel == null)
            {
                var window = new ValueXPlayerWindow();
                var nodeConfiguration = ((IPluginSitePersist)Site).GetSettingsNode(SettingsScope.UserMachine);
                _viewModel = new ValueXPlayerWindowViewModel(window, nodeConfiguration);
                // Subscribing before Show ensures that any later close resets _viewModel.
                _viewModel.ViewCore.Closed += CloseEventHandler;
                _viewModel.Show();
            }
            else
                _viewModel.Focus();
        }

        void CloseEventHandler(object sender, EventArgs ea)
        {
            if (_viewModel == null)
                return;
            
            _viewModel.ViewCore.Closed -= CloseEventHandler;
            _viewModel = null;
        }

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            IEnumerable<IAction> actions = null;
            // A non-string argument becomes null and never matches; every other request gets null
            // rather than an empty sequence.
            if (any_object as string == "Extenders")
            {

                var deleAction = new DelegateAction(MenuActionHandler, "ValueXPlayerMenuExtender.UID", Resources.XPlayersConfigurator, string.Empty);
                actions = new[] { deleAction };
            }

            return actions;
        }

        protected override void OnShutdown()
        {
            if (_viewModel != null)
                _viewModel.CloseWindow(false);

            base.OnShutdown();
        }
    }
}
