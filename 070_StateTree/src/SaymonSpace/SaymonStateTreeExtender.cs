using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using D3API.Common.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NetHelpers.Localized;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Sys;
using StateTree.Properties;
using StateTree.SaymonSpace.BL;
using StateTree.SaymonSpace.BL.Configs;
using StateTree.SaymonSpace.BL.States;
using StateTree.StateTreeSpace;

namespace StateTree.SaymonSpace
{
    /// <summary>
    /// Pushes the host's state tree to SAYMON: once a second the tree's objects and tables are
    /// read as rows, mapped to SAYMON objects through IntegrationConfig.json, and each object that
    /// is due (changed, or its send interval past) is found or made under its parent and gets its
    /// rows posted as stats. Its settings are the menu entry "Extenders" offers; it runs while they
    /// are complete.
    /// </summary>
    [Extender("MainMenu")]
    [LocalizedDisplayName("txt_SaymonStateTreeExtender", typeof(Resources))]
    [LocalizedDescription("txt_SaymonStateTreeExtender_descr", typeof(Resources))]
    public class SaymonStateTreeExtender : IActionExtender, IBasePlugin
    {
        private SaymonSettingsAction settingsAction;
        private CancellationTokenSource cancel;

        public void SetSite(IPluginSite site)
        {
            settingsAction = new SaymonSettingsAction(site as IPluginSitePersist);
            settingsAction.OnSaved += Start;
            Start();
        }

        public void Shutdown()
        {
            Stop();
        }

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            var lst = new List<IAction>();
            if (any_object != null && any_object.ToString() == "Extenders")
                lst.Add(settingsAction);
            return lst;
        }

        /// <summary>
        /// (Re)starts the loop with the current settings, over the tree the host holds.
        /// </summary>
        private void Start()
        {
            Stop();
            var tree = SolrovanEnvironment.PluginManagerImpl.ServiceProviderInstance.GetService(typeof(IStateTreeSpace)) as StateTreeSpace.StateTreeSpace;
            if (tree == null || settingsAction.Check() != null)
                return;

            var proxy = new SaymonApiProxy();
            proxy.Init(settingsAction.RootUrl, settingsAction.AuthToken);
            var stateManager = new SaymonObjectStateManager(SaymonObjectConfigManager.Build());
            stateManager.Init(settingsAction.ObjectId, settingsAction.NestedObjectClassId);
            cancel = new CancellationTokenSource();
            var token = cancel.Token;
            Task.Run(() => Loop(tree, proxy, stateManager, token));
        }

        private void Stop()
        {
            if (cancel == null)
                return;
            cancel.Cancel();
            cancel = null;
        }

        private async Task Loop(StateTreeSpace.StateTreeSpace tree, SaymonApiProxy proxy, SaymonObjectStateManager stateManager, CancellationToken token)
        {
            using (proxy)
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        stateManager.MarkSaymonObjects();
                        Collect(stateManager, tree, string.Empty);
                        stateManager.CleanUnMarkedSaymonObjects();
                        await Send(proxy, stateManager.RootObject);
                        await Task.Delay(1000, token);
                    }
                    catch (TaskCanceledException)
                    {
                    }
                    catch (Exception ex)
                    {
                        DebugLog.DoDbgLog(Resources.SaymonStateTreeExtenderDebugLog, "Loop", ExceptionToStringExpander.GetExpandedException(ex), EVT_LOG_TYPE.ERROR);
                    }
                }
        }

        /// <summary>
        /// An object gives one row of its properties, a table (or log) a row for each of its keys;
        /// their source path is the names from the root down, "\Studio\Player".
        /// </summary>
        private static void Collect(SaymonObjectStateManager stateManager, StateTreeSpace.StateTreeSpace space, string path)
        {
            foreach (IStateTreeNode node in space.GetChildren())
            {
                string node_path = string.Format(@"{0}\{1}", path, node.ID);
                if (node is StateTreeSpace.StateTreeSpace)
                {
                    Collect(stateManager, (StateTreeSpace.StateTreeSpace)node, node_path);
                }
                else if (node is IStateTreeObject)
                {
                    var row = new JObject(((IStateTreeObject)node).Cast<IStateTreeValue>().Select(value => new JProperty(value.Key, value.Value)));
                    stateManager.UpdateData(node_path, new JArray(row));
                }
                else
                {
                    var matrix = (IStateTreeMatrix)node;
                    var columns = matrix.Columns.Cast<KeyValuePair<string, StateTreeVariableType>>().Select(column => column.Key).ToList();
                    stateManager.UpdateData(node_path, new JArray(matrix.MatrixValues.Keys.Select(key =>
                        new JObject(columns.Select(column => new JProperty(column, matrix.GetValue(column, key)))))));
                }
            }
        }

        /// <summary>
        /// Top down, so a parent has its SAYMON id before its children are looked for under it.
        /// </summary>
        private static async Task Send(SaymonApiProxy proxy, SaymonObject parent)
        {
            foreach (var saymon_object in parent.Children.Values)
            {
                if (saymon_object.Id == null)
                    saymon_object.Id = await proxy.GetObjectIdAsync(parent.Id, saymon_object.Name, saymon_object.ClassId);
                if (saymon_object.Id == null)
                    continue;
                saymon_object.DecrementInterval();
                if (saymon_object.Data != null && saymon_object.CheckSendInterval())
                    await proxy.PostObjectDataAsync(saymon_object.Id, saymon_object.Data.ToString(Formatting.None));
                await Send(proxy, saymon_object);
            }
        }
    }
}
