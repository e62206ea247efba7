namespace Solrovan.Plugins.ScheduledTasks
{
    using System;
    using System.Collections.Generic;
    using global::AutomatedReport.Properties;
    using D3API.Common.Action;
    using D3API.Common.Plugin;
    using Solrovan.Actions;
    using Solrovan.Helpers;
    using NetHelpers.Localized;

    /// <summary>
    /// Automated report via <see cref="BasePlugin"/> implementation.
    /// </summary>
    [Extender("ScheduledTasks")]
    [LocalizedDisplayName("DisplayName", typeof(Resources))]
    [LocalizedDescription("Description", typeof(Resources))]
    [LocalizedCategory("Category", typeof(Resources))]
    [LocalizedHelpURI("HelpURI", typeof(Resources))]
    public class AutomatedReport : BasePlugin, IActionExtender
    {
        /// <summary>
        /// These delegates are assigned outside this class. Loading the editor or running the task
        /// calls them, so they must be set before either happens.
        /// </summary>
        public static Func<List<string>> GetFilterNames;

        public static Func<List<string>> GetTemplateNames;

        public static Action<AutomatedReportArgs> GenerateReport;

        /// <summary>
        /// Create an IEnumerable of IActions for given object.
        /// </summary>
        /// <param name="obj">The user parameter specified in <see cref="IActionExtender.GetActionsFor"/>.</param>
        /// <returns>An IEnumerable of IActions.</returns>
        public IEnumerable<IAction> GetActionsFor(object obj)
        {
            return new List<IAction>
                    {
                        new DelegateAction(
                            this.CanDoCommand,
                            this.DoCommand,
                            this.CreateArgs,
                            nameof(AutomatedReport) + ".Action",
                            Resources.DisplayName,
                            Resources.Description),
                    };
        }

        /// <summary>
        /// Method that will be called when user presses the action in the UI.
        /// </summary>
        /// <param name="act">The action for with DoCommand needs to be triggered.</param>
        /// <param name="obj">The object for which <see cref="IActionExtender.GetActionsFor"/> was called.</param>
        /// <param name="param">Additional arguments sent to delegate action.</param>
        /// <param name="callback">Callback reference for reporting back to user.</param>
        [Requirement("Thread", "Main")]
        private void DoCommand(IAction act, object obj, object param, IProgressCallback callback)
        {
            // Any exception from GenerateReport reaches the caller unchanged, and the progress
            // then stays at 0.
            try
            {
                callback.Title = "Generating report";
                callback.Position = 0;

                // param is the object made by CreateArgs and edited in the task settings. Any
                // other type throws InvalidCastException here.
                AutomatedReportArgs args = (AutomatedReportArgs)param;

                AutomatedReport.GenerateReport(args);

                callback.Position = 100;
                callback.Text = "Completed successfully";
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Callback method which is used to create arguments object.
        /// </summary>
        /// <param name="act">The action for which we need to create arguments objects.</param>
        /// <returns>Instance of <see cref="AutomatedReportArgs"/>.</returns>
        private ICloneable CreateArgs(IAction act)
        {
            return new AutomatedReportArgs();
        }

        /// <summary>
        /// Method that will be called when user clicks the context menu item to determine if item should be enabled or not.
        /// </summary>
        /// <param name="act">The action that needs to be carried.</param>
        /// <param name="obj">The object for which <see cref="IActionExtender.GetActionsFor"/> was called.</param>
        /// <param name="param">Additional arguments sent to delegate action.</param>
        /// <returns>True if action can be executed, false otherwise.</returns>
        [Requirement("Thread", "Main")]
        private bool CanDoCommand(IAction act, object obj, object param)
        {
            // The action is always enabled; settings are not checked before running.
            return true;
        }
    }
}
