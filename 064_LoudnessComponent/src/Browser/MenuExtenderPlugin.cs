/*
 * Main-menu extender plugin that contributes one menu action for opening the loudness journal
 * browser and keeps at most one browser window alive. GetActionsFor hands the host a cached
 * action, and MenuActionHandler either restores the open window or creates a new one. The Closed
 * handler clears the field so the next click builds a new window, and shutdown closes any window
 * that is still open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using D3API.Common.Action;
using D3API.Common.Plugin;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Sys;
using LoudnessComponent.Properties;
using NetHelpers.Localized;

namespace LoudnessComponent.Browser
{
    [Extender("MainMenu")]
    [LocalizedDisplayName("ComponentTitle", typeof(Resources))]
    [LocalizedDescription("ComponentDescription", typeof(Resources))]
    [LocalizedHelpURI("HelpUri", typeof(Resources))]
    [ResourceImage("document", typeof(Resources))]
    public class MenuExtenderPlugin : BasePlugin, IActionExtender
    {
        internal const string LOUDNESS_JOURNAL_BROWSER_PROP = "LoudnessJournalBrowser";

        private IEnumerable<IAction> _actionsFor;

        private JournalBrowserForm _browser;

        protected override void OnCreate()
        {
            base.OnCreate();

            // Registers the LoudnessComponents category that the stream dialogs pass to
            // DebugLog.DoDbgLog.
            DebugLog.Register("LoudnessComponents", Resources.LoundnessComponent, true);
        }

        protected override void OnShutdown()
        {
            if (_browser != null)
            {
                _browser.Close();
            }

            base.OnShutdown();
        }

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            // Only the "Extenders" request gets an action; the cast throws for a non-string
            // argument, while null simply returns null.
            if (((string)any_object) != "Extenders")
                return null;

            // Built once and cached, so every call returns the same action instance.
            if (_actionsFor == null)
            {
                IAction action = new DelegateAction(MenuActionHandler, LOUDNESS_JOURNAL_BROWSER_PROP,
                                                    Resources.journalShortTitle, String.Empty);

                _actionsFor = new[] { action };
            }

            return _actionsFor;
        }

        private void MenuActionHandler(IAction action, object target, object arguments)
        {
            if (_browser != null)
            {
                if (_browser.WindowState == FormWindowState.Minimized)
                {
                    _browser.WindowState = FormWindowState.Normal;
                }

                _browser.Focus();

                return;
            }

            _browser = new JournalBrowserForm(Site);

            // A form that failed to initialise is closed and dropped instead of shown, leaving
            // _browser null so the next click tries again.
            if (_browser.IsInit)
            {
                _browser.Closed += ClosedWindowHandler;
                _browser.Show();
                return;
            }

            _browser.Closed -= ClosedWindowHandler;
            _browser.Close();
            _browser = null;
        }

        private void ClosedWindowHandler(Object sender, EventArgs e)
        {
            if (_browser == null)
                return;
            _browser.Closed -= ClosedWindowHandler;
            _browser = null;
        }
    }
}
