/*
 * Registers the schedule import as a task-automation action. The action builds an
 * ImportTsrSchSettings object from its settings factory and passes it to a ScheduleImporter, which
 * runs one import.
 */
using D3API.Common.Action;
using D3API.Common.Plugin;
using D3API.Common.Properties;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using NetHelpers.Localized;
using System;
using System.Collections.Generic;
using TSRScheduleImportPlugin.Properties;

namespace TSRScheduleImportPlugin
{
    [Extender("ScheduledTasks")]
    [LocalizedCategory(nameof(D3API.Common.Properties.Resources.txt_Category_Task_automation), typeof(D3API.Common.Properties.Resources))]
    [LocalizedDisplayName("ActionTitle", typeof(Properties.Resources))]
    [LocalizedDescription("ActionDescription", typeof(Properties.Resources))]
    public class TSRScheduleImportPlugin : BasePlugin, IActionExtender
    {
        #region IActionExtender Members

        /// <summary>
        /// Static, so the one action is built once and shared by every plugin instance and every
        /// target object.
        /// </summary>
        static List<IAction> _actions = new List<IAction>();
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            // The "TSR" debug log used by ScheduleImporter is registered on each call, before the
            // cached list is returned.
            Solrovan.Sys.DebugLog.Register("TSR", "TSR schedule import", true);
            if (_actions.Count > 0)
                return _actions;

            _actions.Add(new DelegateAction(
                null,
                ImportScheduleAction,
                CreateSettings,
                "TSRScheduleImportAction",
                Properties.Resources.ActionTitle,
                Properties.Resources.ActionDescription));

            return _actions;
        }

        /// <summary>
        /// arguments must be the settings object produced by CreateSettings, or the cast throws.
        /// Import failures leave here as ActionResultException.
        /// </summary>
        public static void ImportScheduleAction(IAction action, object target, object arguments, IProgressCallback callback)
        {
            using (var worker = new ScheduleImporter((ImportTsrSchSettings)arguments))
                worker.DoScheuleImport();
        }

        public static ICloneable CreateSettings(IAction action)
        {
            // A new object with default values, which the host then edits and stores.
            return new ImportTsrSchSettings();
        }

        #endregion
    }
}
