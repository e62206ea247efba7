/*
 * Exposes one scheduled-task action that runs the BPM synchronization. The host asks for actions
 * and gets a cached list holding one DelegateAction, then later invokes StartSyncAction with a
 * settings object. The database connection string is captured in a static field on the first
 * request and reused by every later run.
 */
using System;
using Solrovan.Plugins;
using D3API.Common.Plugin;
using Solrovan.Actions;
using Solrovan.Helpers;
using NetHelpers.Localized;
using System.Collections.Generic;
using Solrovan.Sys;
using D3API.Common.Action;

namespace BPMIntegrationPlugin
{
    [Extender("ScheduledTasks")]
    [LocalizedCategory("txt_Category_Task_automation", typeof(D3API.Common.Properties.Resources))]
    [LocalizedDisplayName("ActionTitle", typeof(Properties.Resources))]
    [LocalizedDescription("ActionDescription", typeof(Properties.Resources))]
    public class BPMIntegrationPlugin : BasePlugin, IActionExtender
    {
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            // Actions are built once and later calls return the same static list, so the
            // connection string lookup and log registration happen only on the first call.
            if (_actions.Count > 0)
            {
                return _actions;
            }
            _dbConnectionString = MdbEngine.GetDbConnectionString(DB_STR_TYPE.cfgstrAdmins);
            DebugLog.Register("BPMIntegrationPlugin", Properties.Resources.LogName, true);

            _actions.Add(new DelegateAction(null, StartSyncAction, CreateSettings, "BPMIntegrationAction",
                    Properties.Resources.ActionTitle, Properties.Resources.ActionDescription));
            return _actions;
        }

        public static void StartSyncAction(IAction action, object target, object arguments, IProgressCallback callback)
        {
            callback.Cancellable = new CancellableImpl();
            // Blocks on both the async builder and the integration, so the action runs
            // synchronously on the caller's thread.
            LogicLayer logic_layer = LogicLayer.BuildInstance(callback, (IntegrationSettings)arguments, _dbConnectionString).Result;
            logic_layer.DoIntegration().Wait();
            // DoIntegration catches and logs its own errors, so this exception, raised when any
            // step cleared State, is the only failure signal that reaches the host.
            if (!logic_layer.State)
            {
                throw new Exception("Any error occured while sync. See logs");
            }
        }

        public static System.ICloneable CreateSettings(IAction action)
        {
            return new IntegrationSettings();
        }

        private static List<IAction> _actions = new List<IAction>();
        private static string _dbConnectionString;
    }

}
