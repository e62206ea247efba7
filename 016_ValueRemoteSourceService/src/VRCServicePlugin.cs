/*
 * Runs the data sources inside a plugin and exposes them over a net.tcp service. On creation it
 * deserializes the saved trees into polling sources and then opens the service host on a port
 * taken from the kernel settings. On shutdown it closes the host, disposes every source and writes
 * their trees back. ReceivedChanges merges client edits, tagged Added, Modified or Removed, into
 * the live trees and pauses each affected source's timer while its tree changes. GetNodes returns
 * copies of the trees, with long last values cut to 16 lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.Serialization;
using Solrovan.Sys;
using D3API.Common.Plugin;
using ValueRemoteSource.Client;
using ValueRemoteSource.Client.Helpers;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.Properties;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Service
{
   [Extender("KernelPlugins")]
   [DependsFrom(typeof(VRCMenuExtender))]
   public class VRCServicePlugin : BasePlugin, IValueRemoteSourceContract
   {
      private System.ServiceModel.ServiceHost _servHost;
      /// <summary>
      /// Static because the host is given the type rather than this instance, so service calls can
      /// run on other instances of this class; all instances share this one list, guarded by
      /// locking on it.
      /// </summary>
      private static readonly List<AbstractDataSource> _propertyNodes = new List<AbstractDataSource>();
      private VCSerializer _vcSerializer;

      private VCSerializer vcSerializer
      {
         get
         {
            if (_vcSerializer == null)
               _vcSerializer = new VCSerializer();

            return _vcSerializer;
         }
      }

      /// <summary>
      /// Configuration-scope settings node, fetched from the site on every access; both loading and
      /// saving use it.
      /// </summary>
      private IValueContainerEditable _configurationContainer
      {
         get { return ((IPluginSitePersist)Site).GetSettingsNode(SettingsScope.Configuration) as IValueContainerEditable; }
      }

      protected override void OnCreate()
      {
         base.OnCreate();

         DebugLog.Register(Constants.ValueRemoteSourceService, Resources.PluginVRCService, true);

         // Sources are loaded before the host opens, so they exist before any client can call in.
         LoadConfiguration();

         long portNumber = PortNumberGetter.GetPortNumberForService(((IPluginSitePersist)Site).GetSettingsNode(SettingsScope.Kernel));
         // Listens on localhost only; the endpoint's relative address is empty, so the base URI is
         // the endpoint address.
         string inConnectionString = string.Format("net.tcp://localhost:{0}/", portNumber);
        
         _servHost = new System.ServiceModel.ServiceHost(typeof(VRCServicePlugin), new Uri(inConnectionString));
         // The message, buffer and pool limits are all 262144 bytes (256 KB), which caps the size
         // of the trees passed in either direction.
         _servHost.AddServiceEndpoint(typeof(IValueRemoteSourceContract), new System.ServiceModel.NetTcpBinding
         {
            MaxReceivedMessageSize = 262144,
            MaxBufferSize = 262144,
            MaxBufferPoolSize = 262144,
         }, string.Empty);
         _servHost.Open();
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Created ServiceHost", string.Format("Connection string: {0}", inConnectionString), EVT_LOG_TYPE.DL_NONE);

      }

      protected override void OnShutdown()
      {
         // The host closes before saving, so no client change arrives while the sources are being
         // disposed and serialized.
         _servHost.Close();
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Closed ServiceHost", string.Empty, EVT_LOG_TYPE.DL_NONE);

         SaveConfiguration();

         base.OnShutdown();
      }

      /// <summary>
      /// Matches each top-level item to a live source by node ID. An Added item whose ID already
      /// exists, or a Modified or Removed item whose ID is absent, is logged and skipped.
      /// </summary>
      public void ReceivedChanges(IEnumerable<PropertyTreeNodeContract> changedItems)
      {
         if (changedItems == null)
            return;

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning ReceivedChanges", string.Empty, EVT_LOG_TYPE.DL_NONE);
         lock (_propertyNodes)
         {
            foreach (var changedItem in changedItems)
            {
               PropertyTreeNode item = changedItem.Current;
               // SingleOrDefault throws if two sources share the same ID.
               var parent = _propertyNodes.SingleOrDefault(o => o.RootNode.Current.ID == item.ID);

               switch (item.State)
               {
                  case NodeState.Added:
                     {
                        if (parent != null)
                        {
                           DigiException.AssertAndLog(string.Format("PropertyTreeNodeContract with ID = {0} is already added", item.ID));
                           continue;
                        }
                        break;
                     }
                  case NodeState.Modified:
                  case NodeState.Removed:
                     {
                        if (parent == null)
                        {
                           DigiException.AssertAndLog(string.Format("PropertyTreeNodeContract with ID = {0} is not found in parentList", item.ID));
                           continue;
                        }
                        break;
                     }
               }

               switch (item.State)
               {
                  case NodeState.Removed:
                     parent.Dispose();
                     _propertyNodes.Remove(parent);
                     break;
                  case NodeState.Added:
                  // continue execution
                  case NodeState.Modified:
                     {
                        // in the case of NodeState.Added, if condition is equal - null == null
                        if (parent == null)
                        {
                           // The constructor starts the new source, and it is stopped again just
                           // below while its settings and children are filled in.
                           parent = AbstractDataSource.CreateDataSource(item);
                           _propertyNodes.Add(parent);
                        }

                        // Holding the timer lock keeps a tick from reading the tree while it is
                        // replaced; Monitor locks are reentrant, so the nested locks in
                        // OnTimerStop and OnTimerStart succeed on this thread.
                        lock (parent.Timer)
                        {
                           parent.OnTimerStop();
                           parent.RootNode.Current.SetValue(item);

                           foreach (var childItem in changedItem.Childrens)
                           {
                              SaveChanges(childItem, parent.RootNode.Childrens);
                           }

                           // Restarting after the settings are applied makes a changed
                           // FrequencyRequest take effect now.
                           parent.OnTimerStart();
                        }
                        break;
                     }
               }
               parent.RootNode.Current.State = NodeState.Unmodified;
            }
         }
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished ReceivedChanges", string.Empty, EVT_LOG_TYPE.DL_NONE);
      }

      /// <summary>
      /// Applies the same Added, Modified and Removed merge one level down and recurses through
      /// children, so a selector change arrives nested under its variable and its data source.
      /// </summary>
      private void SaveChanges(PropertyTreeNodeContract oneNode, List<PropertyTreeNodeContract> parentList)
      {
         PropertyTreeNode item = oneNode.Current;
         var currentNode = parentList.SingleOrDefault(o => o.Current.ID == item.ID);

         switch (item.State)
         {
            case NodeState.Added:
               {
                  if (currentNode != null)
                  {
                     DigiException.AssertAndLog(string.Format("PropertyTreeNodeContract with ID = {0} is already added", item.ID));
                     return;
                  }
                  break;
               }
            case NodeState.Modified:
            case NodeState.Removed:
               {
                  if (currentNode == null)
                  {
                     DigiException.AssertAndLog(string.Format("PropertyTreeNodeContract with ID = {0} is not found in parentList", item.ID));
                     return;
                  }
                  break;
               }
         }

         switch (item.State)
         {
            case NodeState.Removed:
               // Removing a node drops its whole subtree, and children listed in the change set
               // are not visited.
               parentList.Remove(currentNode);
               break;
            case NodeState.Added:
            // continue execution
            case NodeState.Modified:
               {
                  // in the case of NodeState.Added, if condition is equal - null == null
                  if (currentNode == null)
                  {
                     currentNode = new PropertyTreeNodeContract(item);
                     parentList.Add(currentNode);
                  }

                  currentNode.Current.SetValue(item);

                  foreach (var childItem in oneNode.Childrens)
                  {
                     SaveChanges(childItem, currentNode.Childrens);
                  }
                  break;
               }
         }

         currentNode.Current.State = NodeState.Unmodified;
      }

      /// <summary>
      /// Returns clones of each data-source node and variable node, so clients get copies of their
      /// settings; the selector lists are added as the same objects.
      /// </summary>
      public PropertyTreeNodeContract[] GetNodes()
      {
         var result = new List<PropertyTreeNodeContract>();

         lock (_propertyNodes)
         {
            foreach (var oneDataSourceNode in _propertyNodes)
            {
               var cloneRootNode = new PropertyTreeNodeContract(oneDataSourceNode.RootNode.Current.Clone() as DataSourcePropertyTreeNode);
               result.Add(cloneRootNode);
               foreach (var oneVariableNode in oneDataSourceNode.RootNode.Childrens)
               {
                  var cloneVariableNode = oneVariableNode.Current.Clone() as VariablePropertyTreeNode;
                  var variableContract = new PropertyTreeNodeContract(cloneVariableNode);
                  cloneRootNode.Childrens.Add(variableContract);
                  variableContract.Childrens.AddRange(oneVariableNode.Childrens);

                  var lineCount = 0; // counter of lines
                  var nextLineStart = 0; // index of the beginning of the next line in prevValue
                  while (nextLineStart != (-1))
                  {
                     {
                        if (string.IsNullOrEmpty(cloneVariableNode.PreviousValue))
                           break;

                        if (lineCount == 16)
                        {
                           cloneVariableNode.PreviousValue = string.Format("{0}...",cloneVariableNode.PreviousValue.Substring(0, nextLineStart));
                           break;
                        }

                        nextLineStart = cloneVariableNode.PreviousValue.IndexOf(Environment.NewLine, nextLineStart);
                        if (nextLineStart != (-1))
                        {
                           lineCount++;
                           nextLineStart += Environment.NewLine.Length;
                        }
                     }
                  }

                  cloneVariableNode.State = NodeState.Unmodified;
               }
            }
         }

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, nameof(GetNodes), "Finished", EVT_LOG_TYPE.DL_NONE);
         return result.ToArray();
      }

      /// <summary>
      /// Each saved tree becomes a source that starts polling at once; nothing is loaded when the
      /// container deserializes to null.
      /// </summary>
      private void LoadConfiguration()
      {
         PropertyTreeNodeContract[] arrRootNodes;
         if ((arrRootNodes = vcSerializer.Deserialize<PropertyTreeNodeContract[]>(_configurationContainer)) != null)
         {
            foreach (PropertyTreeNodeContract oneRootNode in arrRootNodes)
            {
               var newAbstractDataSource = AbstractDataSource.CreateDataSource(oneRootNode);
               _propertyNodes.Add(newAbstractDataSource);
            }
         }
      }

      /// <summary>
      /// Clears the container, then disposes every source. Each variable's PreviousValue is blanked
      /// so last values are not persisted, and the trees are serialized only if at least one source
      /// exists.
      /// </summary>
      private void SaveConfiguration()
      {
         _configurationContainer.DeleteAllNodes();
         _configurationContainer.DeleteAllValues();

         PropertyTreeNodeContract[] arrRootNodes;
         lock (_propertyNodes)
         {
            int dataSourceCount = _propertyNodes.Count;
            arrRootNodes = new PropertyTreeNodeContract[dataSourceCount];
            for (var i = 0; i < dataSourceCount; i++)
            {
               _propertyNodes[i].Dispose();
               _propertyNodes[i].RootNode.Childrens.ForEach(o => (o.Current as VariablePropertyTreeNode).PreviousValue = string.Empty);
               arrRootNodes[i] = _propertyNodes[i].RootNode;
            }
         }

         // nothing to save when there are no data sources
         if (arrRootNodes.Any())
            vcSerializer.Serialize(arrRootNodes, _configurationContainer);
      }
   }
}
