/*
 * Runs a dialog that edits a tree of data sources, variables and selectors held by a service on
 * localhost, reached over net.tcp. The tree is fetched once, the first time RootNode is read, and
 * is wrapped in SharpTreeNodeAdapter nodes under a RootTreeNode. Add, Edit and Remove either open
 * a typed property dialog or change node states. These states (Inserted, Deleted, Updated) record
 * what changed, and a change of the root's state re-evaluates ApplyCommand. Ok and Apply send only
 * the changed items, through a fresh channel for each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Microsoft.Practices.Prism.Commands;

using Solrovan;
using Solrovan.Sys;
using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;

using ValueRemoteSource.Client.View;
using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	internal class ConfigurationViewModel : DialogValidatableViewModelPosition
	{
		#region fields

		/// <summary>
		/// One factory serves every call. Each operation opens its own channel from it and disposes
		/// that channel, and CloseWindow closes the factory.
		/// </summary>
		ChannelFactory<IValueRemoteSourceContract> _channelFactory;
		/// <summary>
		/// Built lazily by RootNode and stays null until the first read; CloseWindow checks this
		/// before unsubscribing.
		/// </summary>
		SharpTreeNodeAdapter _rootNode;
		SharpTreeNodeAdapter _selectedItem;

		DelegateCommand<SharpTreeNodeAdapter> _addDataSourceCommand;
		DelegateCommand _addCommand;
		DelegateCommand _editCommand;
		DelegateCommand _removeCommand;
		DelegateCommand _applyCommand;

		/// <summary>
		/// Starts as the plain resource text; SelectedItem replaces it once a node is selected.
		/// </summary>
		string _addCommandText = Properties.Resources.AddButton;

		#endregion

		#region ctor
		public ConfigurationViewModel(IDialogWindow view, long portNumber, Solrovan.IValueContainer confNode)
			: base(view, confNode)
		{
			string cs = String.Format("net.tcp://localhost:{0}/", portNumber);
			// In buffered transfer mode WCF needs MaxBufferSize to equal MaxReceivedMessageSize,
			// so both get the same limit; a GetNodes reply larger than the limit is rejected.
			NetTcpBinding tcp = new NetTcpBinding() { MaxReceivedMessageSize = 262144, MaxBufferSize = 262144, MaxBufferPoolSize = 262144 };

			// Creating the factory opens no connection; the service is first contacted when
			// RootNode is read.
			_channelFactory = new ChannelFactory<IValueRemoteSourceContract>(tcp, new EndpointAddress(cs));

			Solrovan.Sys.DebugLog.DoDbgLog(Constants.ValueRemoteSourceClient, "Created ChannelFactory", String.Format("Connection string: {0}", cs));
		}
		#endregion

		#region props

		public SharpTreeNodeAdapter RootNode
		{
			get
			{
				// Loads only once. Later reads return the cached tree even if the service call
				// failed and left the root without children.
				if (_rootNode == null)
				{
					_rootNode = new SharpTreeNodeAdapter(new RootTreeNode());

					// Subscribed before the children are attached so that state changes reaching
					// the root re-evaluate ApplyCommand; CloseWindow removes the handler.
					_rootNode.Node.StateChanged += new Action(StateChagedHandler);

					Model.PropertyTreeNodeContract[] tree = null;

					IValueRemoteSourceContract proxy = null;

					try
					{
						// A new channel is used for this single call. On CommunicationException
						// the proxy is set to null, so the finally block does not dispose it.
						proxy = _channelFactory.CreateChannel();
						tree = proxy.GetNodes();
					}
					catch (CommunicationException ex)
					{
						DigiException.AssertAndLog("ValueRemoteSource.Client CommunicationException, can not Get configurations from service", ex);
						proxy = null;
					}
					finally
					{
						if (proxy != null)
							((IDisposable)proxy).Dispose();
					}

					// tree stays null when the call failed, so the dialog opens with an empty
					// root.
					if (tree != null)
						foreach (PropertyTreeNodeContract node in tree)
						{
							// Each top-level node is re-parented to the local root, so walks up
							// the Parent chain from any loaded node end at the root node.
							node.Current.Parent = _rootNode.Node;
							_rootNode.Children.Add(new SharpTreeNodeAdapter(node));
						}
				}

				return _rootNode;
			}
		}

		public SharpTreeNodeAdapter SelectedItem
		{
			get { return _selectedItem; }
			set {
				// Acts only when SetProperty reports a real change.
				if (SetProperty(ref _selectedItem, value, () => SelectedItem))
				{
					if (_selectedItem != null)
					{
						string curType = String.Empty;

						// The label names the kind of child that Add would create. A data source
						// gives the Variable description; a variable or selector gives the
						// Selector description. For the root, curType stays empty, so the text is
						// Add followed by an empty name and "...".
						switch (_selectedItem.Node.NodeType)
						{
							case NodeTypeEnum.DataSource:
                                curType = NodeTypeEnum.Variable.GetDescription();
								break;
                            case NodeTypeEnum.Variable:
                            case NodeTypeEnum.Selector:
                                curType = NodeTypeEnum.Selector.GetDescription();
                                break;
						}

						AddCommandText = String.Format("{0} {1} ...", Properties.Resources.Add, curType);
					}

					// The CanExecute of all three commands depends on SelectedItem, so they are
					// re-queried on every change, including a change to null.
					foreach (DelegateCommandBase command in new DelegateCommandBase[] { AddCommand, EditCommand, RemoveCommand })
						command.RaiseCanExecuteChanged();
				}
			}
		}

		public string AddCommandText
		{
			get { return _addCommandText; }
			set { SetProperty(ref _addCommandText, value, () => AddCommandText); }
		}

		/// <summary>
		/// The command parameter goes to AddCommandHandler, which makes that node the selection
		/// while the dialog is open; a null parameter uses the current selection.
		/// </summary>
		public DelegateCommand<SharpTreeNodeAdapter> AddDataSourceCommand
		{
			get
			{
				if (_addDataSourceCommand == null)
					_addDataSourceCommand = new DelegateCommand<SharpTreeNodeAdapter>((a) => AddCommandHandler(a));

				return _addDataSourceCommand;
			}
		}

		public DelegateCommand AddCommand
		{
			get
			{
				if (_addCommand == null)
					_addCommand = new DelegateCommand(
						() =>
						{
							AddCommandHandler(null);
						},
						() => SelectedItem != null);

				return _addCommand;
			}
		}

		/// <summary>
		/// Picks the dialog from the kind of the selected node: the root adds a data source, a data
		/// source adds a variable, and a variable or selector adds a selector. If the dialog is
		/// cancelled, a selection replaced by the parameter is restored.
		/// </summary>
		void AddCommandHandler(SharpTreeNodeAdapter a)
		{
			PropertyTreeNode model = null;
			DialogPropertyTreeNode dlg = null;

			SharpTreeNodeAdapter oldSelected = null;

			if (a != null)
			{
				oldSelected = SelectedItem;
				SelectedItem = a;
			}

			switch (SelectedItem.Node.NodeType)
			{
				case NodeTypeEnum.Root:
					DataSourceWindow dlgWnd = new DataSourceWindow();

					model = new DataSourcePropertyTreeNode( null);
					dlg = new DataSourcePropertyDialog(dlgWnd, (DataSourcePropertyTreeNode)model, RootConfigurationNode);
					break;
				case NodeTypeEnum.DataSource:
					VariableWindow variableDlgWnd = new VariableWindow();					

					model = new VariablePropertyTreeNode(null);
					// The names of the data source's existing children are handed to the variable
					// dialog.
					dlg = new VariablePropertyDialog(variableDlgWnd, (VariablePropertyTreeNode)model, SelectedItem.Children.Cast<SharpTreeNodeAdapter>().Select((o) => o.Node.Name).ToArray(), RootConfigurationNode);
					break;
				case NodeTypeEnum.Variable:
				case NodeTypeEnum.Selector:
                    // The document type of the enclosing data source decides which selector kinds
                    // the dialog allows.
                    DataSourcePropertyTreeNode dsNode = SelectedItem.Node.GetParentNodeWithType<DataSourcePropertyTreeNode>();

                    // A selected selector counts as its own predecessor. For a selected variable
                    // the nearest selector ancestor is used, and null means the new selector has
                    // no predecessor.
                    SelectorPropertyTreeNode prevSelectorNode = SelectedItem.Node.NodeType == NodeTypeEnum.Selector ? (SelectorPropertyTreeNode)SelectedItem.Node : SelectedItem.Node.GetParentNodeWithType<SelectorPropertyTreeNode>();
                    SelectorTypeEnum? prevSelectorType = null;

                    if (prevSelectorNode != null)
                        prevSelectorType = prevSelectorNode.SelectedSelectorType;

					SelectorWindow selectorDlgWnd = new SelectorWindow();

                    model = new SelectorPropertyTreeNode(null);
                    dlg = new SelectorPropertyDialog(selectorDlgWnd, (SelectorPropertyTreeNode)model, dsNode.SelectedDocumentType, prevSelectorType, RootConfigurationNode);
					break;
			}

			if (dlg.ShowDialog(View))
			{
				// Order matters here. The node is NotChanged while UpdateParentState runs and
				// becomes Inserted only afterwards. RemoveCommand relies on the Inserted state to
				// drop such a node outright.
				model.Parent = SelectedItem.Node;
                model.State = NodeState.NotChanged;
				model.UpdateParentState();
                model.State = NodeState.Inserted;

				SharpTreeNodeAdapter newNode = new SharpTreeNodeAdapter(model);
				SelectedItem.Children.Add(newNode);

				// The new node becomes the selection, so the old selection is not restored on this
				// path.
				SelectedItem = newNode;
			}
			else
				if (oldSelected != null)
					SelectedItem = oldSelected;
		}

		public DelegateCommand EditCommand
		{
			get
			{
				if (_editCommand == null)
					_editCommand = new DelegateCommand(
						() =>
						{
							EditCommandHandler();
						},
						() =>
						{
							// A reference comparison, so only the root itself is excluded.
							return SelectedItem != null && SelectedItem != RootNode;
						});

				return _editCommand;
			}
		}
		

		/// <summary>
		/// Starts from the node's parent, so the node itself is never checked, and returns the
		/// document type of the first data source found above it.
		/// </summary>
		DocumentTypeEnum GetDataSourceType(SharpTreeNodeAdapter sharpTreeNode)
		{
			DocumentTypeEnum? result = null;

			PropertyTreeNode node = sharpTreeNode.Node;

			while ((node = node.Parent) != null)
			{
				DataSourcePropertyTreeNode dsNode = node as DataSourcePropertyTreeNode;

				if (dsNode != null)
				{
					result = dsNode.SelectedDocumentType;
					break;
				}
			}

			if (! result.HasValue)
				DigiException.AssertAndLog("DataSourceNode can not find");

			return result.Value;
		}


		public DelegateCommand RemoveCommand
		{
			get
			{
				if (_removeCommand == null)
					_removeCommand = new DelegateCommand(
						() =>
						{
							SharpTreeNodeAdapter curSelected = SelectedItem;

							PropertyTreeNode node = curSelected.Node;

							// A node inserted in this session exists only locally, so it is taken
							// out of the tree. Any other node stays in Children, marked Deleted
							// and hidden.
							switch (node.State)
							{
								case NodeState.Inserted:
									if (curSelected.Parent == null)
									{
										DigiException.AssertAndLog("Parent can not be a null when you removed item");
										break;
									}

									curSelected.Parent.Children.Remove(curSelected);

									break;
								default:
									// Parents are updated before the node becomes Deleted, the
									// same order AddCommandHandler uses.
									node.UpdateParentState();
									node.State = NodeState.Deleted;
									curSelected.IsHidden = true;
									break;
							}
						},
						() =>
						{
							return SelectedItem != null && SelectedItem != RootNode;
						});

				return _removeCommand;
			}
		}

		/// <summary>
		/// The base window closes first, then the channel factory. The state handler is detached
		/// only if RootNode was ever read.
		/// </summary>
		public override void CloseWindow(bool DialogResult)
		{
			base.CloseWindow(DialogResult);

			if (_channelFactory != null)
				_channelFactory.Close();

			if (_rootNode != null)
				_rootNode.Node.StateChanged -= new Action(StateChagedHandler);
		}

		/// <summary>
		/// ApplyCommand's CanExecute reads the root state, so it is re-queried only from here.
		/// </summary>
		void StateChagedHandler()
		{
			ApplyCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Sends only the changed nodes. If nothing changed, the window still closes when
		/// closeWindow is true; if the send fails, the failure is logged, the node states are
		/// restored and the window stays open.
		/// </summary>
		void SendChangesToServer(bool closeWindow) {
			// Every node's state is saved before sending so that a failed send can put each one
			// back.
			List<KeyValuePair<PropertyTreeNode, NodeState>> states = new List<KeyValuePair<PropertyTreeNode, NodeState>>();
			SaveStates(RootNode, states);
			bool sent = true;

			// A null or empty result skips the service call entirely.
			IEnumerable<PropertyTreeNodeContract> items = PropertyTreeNodeContract.GetChangedItems(RootNode);

			if (items != null && items.Any())
			{
				IValueRemoteSourceContract proxy = null;

				try
				{
					proxy = _channelFactory.CreateChannel();
					proxy.ReceivedChanges(items);
				}
				catch (CommunicationException ex)
				{
					DigiException.AssertAndLog("ValueRemoteSource.Client CommunicationException, can not Send Changes to service", ex);
					proxy = null;
					sent = false;
					foreach (KeyValuePair<PropertyTreeNode, NodeState> s in states)
						s.Key.State = s.Value;
				}
				finally
				{
					if (proxy != null)
						((IDisposable)proxy).Dispose();
				}
			}

			// For example, OK with nothing changed leaves sent true, so the window closes. Apply
			// passes false and never closes.
			if (closeWindow && sent)
				base.CloseWindow(true);
		}

		/// <summary>
		/// Pre-order, depth first: each node is recorded before its children. Hidden Deleted nodes
		/// are included because they stay in Children.
		/// </summary>
		private static void SaveStates(SharpTreeNodeAdapter adapter, List<KeyValuePair<PropertyTreeNode, NodeState>> states)
		{
			states.Add(new KeyValuePair<PropertyTreeNode, NodeState>(adapter.Node, adapter.Node.State));
			foreach (SharpTreeNodeAdapter child in adapter.Children.Cast<SharpTreeNodeAdapter>())
				SaveStates(child, states);
		}

		/// <summary>
		/// Replaces the base OK so that changes are sent before closing. No CanExecute is given, so
		/// OK is always enabled.
		/// </summary>
		public override DelegateCommand OkCommand
		{
			get
			{
				if (_okCommand == null)
					_okCommand = new DelegateCommand(() => {
						SendChangesToServer(true);
					});

				return _okCommand;
			}
		}

		public DelegateCommand ApplyCommand
		{
			get
			{
				if (_applyCommand == null)
					_applyCommand = new DelegateCommand(
						() =>
						{
							SendChangesToServer(false);
						},
						() => { return RootNode.Node.State == NodeState.Updated; }
					);

				return _applyCommand;
			}
		}

		#endregion

		/// <summary>
		/// Edits a clone so that a cancelled dialog leaves the real node untouched. On OK the
		/// clone, held as dlg.TreeNode, is copied into the real node through SetValue.
		/// </summary>
		void EditCommandHandler()
		{
			PropertyTreeNode model = (PropertyTreeNode)SelectedItem.Node.Clone();

			DialogPropertyTreeNode dlg = null;

			switch (SelectedItem.Node.NodeType)
			{
				case NodeTypeEnum.DataSource:
					dlg = new DataSourcePropertyDialog(new DataSourceWindow(), (DataSourcePropertyTreeNode)model, RootConfigurationNode);
					break;
				case NodeTypeEnum.Variable:
					VariableWindow variableDlgWnd = new VariableWindow();

					// Sibling names leave out the node's own current name. For example, siblings
					// A, B and C while editing B give [A, C].
					string[] vNames = SelectedItem.Parent.Children.Cast<SharpTreeNodeAdapter>().Where((o) => o.Node.Name != model.Name).Select((o) => o.Node.Name ).ToArray();

					dlg = new VariablePropertyDialog(variableDlgWnd, (VariablePropertyTreeNode)model, vNames, RootConfigurationNode);
					break;
				case NodeTypeEnum.Selector:
                    DataSourcePropertyTreeNode dsNode = SelectedItem.Node.GetParentNodeWithType<DataSourcePropertyTreeNode>(); ;

                    // Unlike adding, the edited selector is never its own predecessor; only a
                    // selector ancestor counts.
                    SelectorPropertyTreeNode prevSelectorNode = SelectedItem.Node.GetParentNodeWithType<SelectorPropertyTreeNode>();
                    SelectorTypeEnum? prevSelectorType = null;

                    if (prevSelectorNode != null)
                        prevSelectorType = prevSelectorNode.SelectedSelectorType;

                    dlg = new SelectorPropertyDialog(new SelectorWindow(), (SelectorPropertyTreeNode)model, dsNode.SelectedDocumentType, prevSelectorType, RootConfigurationNode);
					break;
			}

			if (dlg.ShowDialog(View))
			{
				SelectedItem.Node.SetValue(dlg.TreeNode);
			}
		}
	}
}
