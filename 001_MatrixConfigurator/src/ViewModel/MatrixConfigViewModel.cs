/*
 * Loads a matrix configuration from an input value container into observable collections of nodes,
 * input pins, output pins and virtual lines, lets the dialog edit them through commands, and
 * writes them to an output container when OK runs. The constructor calls Load; only the OK command
 * calls Save. The pin collections hold two kinds of pins: pins that mirror device pins, and pins
 * built from virtual lines, with one input and one output pin per line. Save writes only the first
 * kind, because Load rebuilds the line pins from the saved lines. The selection properties decide
 * which commands are enabled and refresh their CanExecute state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Solrovan;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using D3API.Common.ValueContainer;
using Microsoft.Practices.Prism.Commands;
using MatrixConfigurator.Helper;
using MatrixConfigurator.Model;
using MatrixConfigurator.Properties;
using MatrixConfigurator.View;
using Constants = MatrixTypes.Constants;  // only Constants: Model has its own MatrixPin and InputType

namespace MatrixConfigurator.ViewModel
{
	/// <summary>
	/// Logic for MatrixConfigView View
	/// </summary>
	public class MatrixConfigViewModel : DialogViewModelPosition, IDataErrorInfo
	{
		#region Declaration

		/// <summary>
		/// Load reads only from this container and Save writes only to the output container; the
		/// constructor guarantees that both are non-null.
		/// </summary>
		Solrovan.IValueContainer _intputContainer;
		Solrovan.IValueContainer _outputContainer;
		/// <summary>
		/// Created lazily by DataErrors. Keys are property names and values are messages. Any entry
		/// disables OK for Synapse matrices.
		/// </summary>
		Dictionary<string, string> _dataErrors;
		/// <summary>
		/// Both pin collections receive pins mirrored from device pins and pins built from virtual
		/// lines; a pin's IVirtualLine tells the two kinds apart.
		/// </summary>
		readonly ObservableCollection<MatrixPin> _outMatrixPins = new ObservableCollection<MatrixPin>();
		readonly ObservableCollection<MatrixPin> _inputMatrixPins = new ObservableCollection<MatrixPin>();
		/// <summary>
		/// Holds plain VirtualLine objects and VirtualInputGroup objects side by side; Save
		/// separates them by exact type.
		/// </summary>
		readonly ObservableCollection<VirtualLine> _virtualLines = new ObservableCollection<VirtualLine>();
		readonly ObservableCollection<AxiaNode> _axiaNodes = new ObservableCollection<AxiaNode>();
		/// <summary>
		/// Holds either an AxiaNode or a DevicePin; GetOrCreateAxiaNode and the node commands cast
		/// any non-AxiaNode value to DevicePin.
		/// </summary>
		object _selectedNodeItem;
		DelegateCommand _addNodeCommand;
		DelegateCommand<Nullable<InputType>> _addDevicePinCommand;
		DelegateCommand _editNodeCommand;
		DelegateCommand<Nullable<InputType>> _editSynapseDeviceCommand;
		DelegateCommand<Nullable<InputType>> _removeSynapsePinCommand;
		DelegateCommand _removeNodeCommand;
		DelegateCommand _addVirtualLineCommand;
		DelegateCommand _addVirtualInputGroupCommand;
		MatrixPin _selectedMatrixPin;
		/// <summary>
		/// Holds either a VirtualLine or a MatrixPin; EditVirtualLine and RemoveVirtualLine branch
		/// on which one it is.
		/// </summary>
		object _selectedVirtualLine;
		DelegateCommand _editMatrixPinOrVirtualLine;
		DelegateCommand _editVirtualLine;
		DelegateCommand<MatrixPin> _editMatrixPin;
		DelegateCommand _removeVirtualLine;

		#endregion

		
		#region Contructtor

		/// <summary>
		/// Initializes a new instance of MatrixConfigViewModel class.
		/// </summary>
		public MatrixConfigViewModel(IDialogWindow view, Solrovan.IValueContainer inputCont
			, Solrovan.IValueContainer outputContainer
			, Solrovan.IValueContainer confNode
			, MatrixTypes.MatrixTypes matrix_type)
			: base(view, confNode)
		{
			// Must be set before Load, which compares the configuration's device type tag with it.
			MatrixType = matrix_type;
			// Both containers are assigned inside the condition. If either is null, construction
			// fails with an ArgumentNullException that names no parameter.
			if ((_intputContainer = inputCont) == null
			    || (_outputContainer = outputContainer) == null)
				throw new ArgumentNullException();
			// Because Load runs here, a device type mismatch or an unknown tag makes the
			// constructor itself throw DigiException.
			Load();
		}

		#endregion
		#region Properties

		public MatrixTypes.MatrixTypes MatrixType { get; private set; }

		public ObservableCollection<MatrixPin> OutMatrixPins
		{
			get { return _outMatrixPins; }
		}
		public ObservableCollection<MatrixPin> InputMatrixPins
		{
			get { return _inputMatrixPins; }
		}
		public ObservableCollection<VirtualLine> VirtualLines
		{
			get { return _virtualLines; }
		}
		public ObservableCollection<AxiaNode> AxiaNodes
		{
			get { return _axiaNodes; }
		}

		/// <summary>
		/// AxiaNode for SynapseMatrix
		/// </summary>
		public AxiaNode SynapseNode
		{
			// Reading this property has side effects. For Synapse it creates and adds the single
			// node when AxiaNodes is empty. For Axia it returns the selected node, or the parent
			// of the selected pin, or null when nothing is selected.
			get { return GetOrCreateAxiaNode(); }
		}


		/// <summary>
		/// Returns true and clears the property's error for a null, empty or valid address. Returns
		/// false and records Resources.InvalidIP otherwise. For example, "" passes, while a string
		/// that Validators.IsValidIP rejects stores an error under property_name.
		/// </summary>
		private bool ValidateIPProperty(string value, string property_name)
		{
			bool valid = false;
			if (!string.IsNullOrEmpty(value) && !Validators.IsValidIP(value))
				DataErrors[property_name] = Resources.InvalidIP;
			else
			{
				valid = true;
				DataErrors.Remove(property_name);
			}
			return valid;
		}

		/// <summary>
		/// Setting an invalid address leaves the node's old value in place, but the error entry
		/// stays so that binding shows it.
		/// </summary>
		public string ServerIpAddrA1
		{
			get { return SynapseNode != null ? SynapseNode.ServerIpAddrA1 : string.Empty; }
			set
			{
				if (SynapseNode != null)
				{
					if (ValidateIPProperty(value, ConstantLibrary.ServerIpAddrA1Property))
					{
						SynapseNode.ServerIpAddrA1 = value;
						RaisePropertyChanged(ConstantLibrary.ServerIpAddrA1Property);
					}
					// Runs on both valid and invalid input, so the OK button follows the current
					// DataErrors content.
					OkCommand.RaiseCanExecuteChanged();
				}
			}
		}

		/// <summary>
		/// A2, B1 and B2 repeat the A1 pattern. Each keeps its own DataErrors entry, so fixing one
		/// address does not clear another address's error.
		/// </summary>
		public string ServerIpAddrA2
		{
			get { return SynapseNode != null ? SynapseNode.ServerIpAddrA2 : string.Empty; }
			set
			{
				if (SynapseNode != null)
				{
					if (ValidateIPProperty(value, ConstantLibrary.ServerIpAddrA2Property))
					{
						SynapseNode.ServerIpAddrA2 = value;
						RaisePropertyChanged(ConstantLibrary.ServerIpAddrA2Property);
					}
					OkCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public string ServerIpAddrB1
		{
			get { return SynapseNode != null ? SynapseNode.ServerIpAddrB1 : string.Empty; }
			set
			{
				if (SynapseNode != null)
				{
					if (ValidateIPProperty(value, ConstantLibrary.ServerIpAddrB1Property))
					{
						SynapseNode.ServerIpAddrB1 = value;
						RaisePropertyChanged(ConstantLibrary.ServerIpAddrB1Property);
					}
					OkCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public string ServerIpAddrB2
		{
			get { return SynapseNode != null ? SynapseNode.ServerIpAddrB2 : string.Empty; }
			set
			{
				if (SynapseNode != null)
				{
					if (ValidateIPProperty(value, ConstantLibrary.ServerIpAddrB2Property))
					{
						SynapseNode.ServerIpAddrB2 = value;
						RaisePropertyChanged(ConstantLibrary.ServerIpAddrB2Property);
					}
					OkCommand.RaiseCanExecuteChanged();
				}
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Load configuration from IValueContainer
		/// </summary>
		private void Load()
		{
			// With no input container or no matrix unit node, Load returns early and every
			// collection stays empty without an error.
			if (_intputContainer == null)
				return;
			//load matrix configuration
			var path = string.Format("{0}\\{1}\\{2}"
				, ConstantLibrary.MatrixConfigProperty
				, ConstantLibrary.DevicesProperty
				, ConstantLibrary.MatrixUnitProperty);
			// The path joins the matrix config, devices and matrix unit names with backslashes;
			// Save builds this same hierarchy.
			Solrovan.IValueContainer config_node = _intputContainer.FindNode(path);
			if (config_node == null)
				return;
			// The tag defaults to empty and is trimmed, so a missing tag falls through to the
			// unknown-type branch and throws.
			var device_type = VCLoader.Load(config_node, ConstantLibrary.DeviceTypeTagProperty, string.Empty).Trim();

			// validate device type tag
			if (device_type.Equals(Constants.Axia, StringComparison.OrdinalIgnoreCase))
			{
				if (MatrixType != MatrixTypes.MatrixTypes.Axia)
					throw new DigiException("MatrixType doesn't equal with config's 'DeviceTypeTag'");
			}
			else if (device_type.Equals(Constants.Synapse, StringComparison.OrdinalIgnoreCase))
			{
				if (MatrixType != MatrixTypes.MatrixTypes.Synapse)
					throw new DigiException("MatrixType doesn't equal with config's 'DeviceTypeTag'");
			}
			else
			{
				throw new DigiException("Unknow MatrixType");
			}

			//add AxiaNodes : Devices->matrix_unit->DeviceConfig
			Solrovan.IValueContainer axia_nodes_cont = config_node.FindNode(ConstantLibrary.DeviceConfigProperty);
			if (axia_nodes_cont != null)
			{
				// Each child container becomes one AxiaNode of the current matrix type.
				foreach (Solrovan.IValueContainer axia_node in axia_nodes_cont)
				{
					_axiaNodes.Add(new AxiaNode(axia_node, MatrixType));
				}
			}

			//Inputs
			Solrovan.IValueContainer matr_inputs_cont = config_node.FindNode(ConstantLibrary.InputsProperty);
			if (matr_inputs_cont != null)
			{
				foreach (Solrovan.IValueContainer pin in matr_inputs_cont)
				{
					// Each child becomes a MatrixPin tagged Input. Pins for virtual lines are not
					// stored here; they are added below from the lines themselves.
					_inputMatrixPins.Add(new MatrixPin(pin, InputType.Input));
				}
			}
			//Outputs 
			Solrovan.IValueContainer matr_outputs_cont = config_node.FindNode(ConstantLibrary.OutputsProperty);
			if (matr_outputs_cont != null)
			{
				foreach (Solrovan.IValueContainer pin in matr_outputs_cont)
				{
					_outMatrixPins.Add(new MatrixPin(pin, InputType.Output));
				}
			}
			//Virtual lines
			var virt_path = string.Format("{0}\\{1}", ConstantLibrary.MatrixConfigProperty, ConstantLibrary.VirtualLinesProperty);
			// Virtual lines and automation groups sit directly under the matrix config node, not
			// under the device node.
			Solrovan.IValueContainer virt_lines_cnt = _intputContainer.FindNode(virt_path);
			if (virt_lines_cnt != null)
			{
				foreach (Solrovan.IValueContainer vline_cont in virt_lines_cnt)
				{
					var vLine = new VirtualLine(vline_cont);
					// AddVirtualLine also adds the line's input and output pins. A line whose pin
					// is already present triggers the duplicate assertion in AddMatrixPin.
					AddVirtualLine(vLine);
				}
			}

			//Automation
			var auto_path = string.Format("{0}\\{1}", ConstantLibrary.MatrixConfigProperty, ConstantLibrary.AutomationProperty);
			Solrovan.IValueContainer auto_cont = _intputContainer.FindNode(auto_path);
			if (auto_cont != null)
			{
				foreach (Solrovan.IValueContainer vline_cont in auto_cont)
				{
					// Each group gets the live input pin collection, which already contains the
					// device inputs and the pins of the plain virtual lines loaded above.
					var vGroup = new VirtualInputGroup(vline_cont, _inputMatrixPins);
					AddVirtualLine(vGroup);	
				}
			}
			//initialize inner groups after adding all virtual groups
			foreach (var vInGroup in VirtualLines.OfType<VirtualInputGroup>())
			{
				// By this point every group has been added through AddVirtualLine, so
				// InputMatrixPins holds the pins of all lines and groups.
				vInGroup.InitializeInnerInputs();	
			}
		}

		/// <summary>
		/// Save configuration to IValueContainer
		/// </summary>
		private void Save()
		{
			//refresh old configuration
			if (_outputContainer == null)
				return;
			// Builds the same matrix config, devices and matrix unit hierarchy that Load reads.
			Solrovan.IValueContainer matr_node = _outputContainer.CreateNode(ConstantLibrary.MatrixConfigProperty, string.Empty);
			Solrovan.IValueContainer devices_node = matr_node.CreateNode(ConstantLibrary.DevicesProperty, string.Empty);
			Solrovan.IValueContainer device_node = devices_node.CreateNode(ConstantLibrary.MatrixUnitProperty, string.Empty);

			//Device type
			if (MatrixType == MatrixTypes.MatrixTypes.Axia)
			{
				device_node.SetValue(ConstantLibrary.DeviceTypeTagProperty, ConstantLibrary.AxiaProperty);
				device_node.SetValue(ConstantLibrary.DeviceNameProperty, "AXIA commutator");
			}
			else if (MatrixType == MatrixTypes.MatrixTypes.Synapse)
			{
				device_node.SetValue(ConstantLibrary.DeviceTypeTagProperty, ConstantLibrary.SynapseProperty);
				device_node.SetValue(ConstantLibrary.DeviceNameProperty, "Synapse commutator");
			}

			Solrovan.IValueContainer cs_node = device_node.CreateNode(ConstantLibrary.DeviceConfigProperty, string.Empty);
			//Axia nodes
			foreach (AxiaNode axi_node in AxiaNodes)
				axi_node.Save(cs_node);

			//Outputs 
			Solrovan.IValueContainer outputs_node = device_node.CreateNode(ConstantLibrary.OutputsProperty, string.Empty);
			// Pins with IVirtualLine set belong to a virtual line and are skipped. Load recreates
			// them from the saved lines, so saving them here would duplicate them.
			foreach (MatrixPin out_pin in OutMatrixPins.Where(o => o.IVirtualLine == null))
				out_pin.Save(outputs_node);
			//Inputs 
			Solrovan.IValueContainer inputs_node = device_node.CreateNode(ConstantLibrary.InputsProperty, string.Empty);
			foreach (MatrixPin input_pin in InputMatrixPins.Where(o => o.IVirtualLine == null))
				input_pin.Save(inputs_node);
			
			//VirtualLines 
			Solrovan.IValueContainer virt_lines_node = matr_node.CreateNode(ConstantLibrary.VirtualLinesProperty, string.Empty);
			// The exact type match excludes VirtualInputGroup, a VirtualLine subclass; groups are
			// saved under the automation node instead.
			foreach (VirtualLine virt_line in VirtualLines.Where(o=> o.GetType() == typeof(VirtualLine)))
				virt_line.Save(virt_lines_node);

			//Automation
			Solrovan.IValueContainer auto_node = matr_node.CreateNode(ConstantLibrary.AutomationProperty, string.Empty);
			foreach (VirtualInputGroup virt_inputGroup in VirtualLines.OfType<VirtualInputGroup>())
				virt_inputGroup.Save(auto_node);
		}

		#endregion

		#region IDataErrorInfo

		/// <summary>
		/// Always empty. Errors are reported per property through the indexer.
		/// </summary>
		public virtual string Error
		{
			get { return String.Empty; }
		}
		protected Dictionary<string, string> DataErrors
		{
			get
			{
				if (_dataErrors == null)
					_dataErrors = new Dictionary<string, string>();
				return _dataErrors;
			}
		}

		/// <summary>
		/// Returns null when the property has no recorded error; IDataErrorInfo consumers treat
		/// that as valid.
		/// </summary>
		public string this[string columnName]
		{
			get { return DataErrors.ContainsKey(columnName) ? DataErrors[columnName] : null; }
		}

		#endregion

		/// <summary>
		/// Axia matrices can always confirm, whatever is in DataErrors. Synapse matrices need an
		/// empty error dictionary.
		/// </summary>
		protected bool _canExecuteOkCommand()
		{
			if(this.MatrixType == MatrixTypes.MatrixTypes.Axia)
				return true;
			return !DataErrors.Any();
		}
		#region  OkCommand / CancelCommand
		/// <summary>
		/// _okCommand is declared outside this file. The command saves first and then closes the
		/// dialog with a true result.
		/// </summary>
		public override DelegateCommand OkCommand
		{
			get
			{
				if (_okCommand == null)
					_okCommand = new DelegateCommand(() =>
					{
						Save();
						CloseWindow(true);
					}, () => _canExecuteOkCommand());
				return _okCommand;
			}
		}

		#endregion

		#region commands

		/// <summary>
		/// Return List of MatrixPin by tpe (input / output)
		/// </summary>
		IList<MatrixPin> GetMatrixPinsCollection(InputType inputType)
		{
			// Any type other than Input selects the output collection.
			return inputType == InputType.Input ? InputMatrixPins : OutMatrixPins;
		}
		void AddMatrixPin(MatrixPin item)
		{
			// The collection is chosen from the pin's own Type, so input and output pins never
			// mix.
			IList<MatrixPin> matrix_pins_list = GetMatrixPinsCollection(item.Type);
			// Contains uses MatrixPin equality. A duplicate is not added; the duplicate assertion
			// is logged instead.
			if (!matrix_pins_list.Contains(item))
				matrix_pins_list.Add(item);
			else
				DigiException.AssertAndLog("This matrix pin is already exist in current collection");
		}

		/// <summary>
		/// Does nothing when the pin is not in its collection.
		/// </summary>
		void RemoveMatrixPin(MatrixPin item)
		{
			IList<MatrixPin> matrix_pins_list = GetMatrixPinsCollection(item.Type);
			if (matrix_pins_list.Contains(item))
			{
				matrix_pins_list.Remove(item);
			}
		}

		public void RemoveMatrixPins(VirtualLine vLine)
		{
			// A virtual line's pins are found by MatrixId plus a suffix; with MatrixId "V1" and
			// SuffixIn "_in" the input pin ID is "V1_in". SingleOrDefault throws if two pins share
			// that ID.
			var inMatrixID = vLine.MatrixId + vLine.SuffixIn;
			MatrixPin toRem = InputMatrixPins.Where(o => o.MatrixId == inMatrixID).SingleOrDefault();
			if (toRem != null)
				InputMatrixPins.Remove(toRem);
			var outMatrixID = vLine.MatrixId + vLine.SuffixOut;
			toRem = OutMatrixPins.Where(o => o.MatrixId == outMatrixID).SingleOrDefault();
			if (toRem != null)
				OutMatrixPins.Remove(toRem);

			if (vLine is VirtualInputGroup)
			{
				var vGroup = (VirtualInputGroup)vLine;
				// Always removes Inputs[0], so each call must take that input out of the list for
				// the loop to end.
				while (vGroup.Inputs.Count > 0)
					vGroup.RemoveMatrixPin(vGroup.Inputs[0]);
			}
		}

		/// <summary>
		/// Looks up the pins by the old line's IDs, so it must run before the line takes its new
		/// values, as EditVirtualLine does. It then copies the new line's values into both pins.
		/// </summary>
		public void ChangeMatrixPin(IVirtualLine oldValue, IVirtualLine newValue)
		{
			var inMatrixID = oldValue.MatrixId + oldValue.SuffixIn;
			MatrixPin toRem = InputMatrixPins.Where(o => o.MatrixId == inMatrixID).SingleOrDefault();
			if (toRem != null)
				toRem.SetValues(newValue);
			var outMatrixID = oldValue.MatrixId + oldValue.SuffixOut;
			toRem = OutMatrixPins.Where(o => o.MatrixId == outMatrixID).SingleOrDefault();
			if (toRem != null)
				toRem.SetValues(newValue);
		}

		public void RemoveMatrixPin(IDevicePin pin)
		{
			IList<MatrixPin> matrix_pins_list = GetMatrixPinsCollection(pin.Type);
			// Matches by DeviceId within the collection for the pin's type. The matched MatrixPin
			// has RemoveClonedItem called on itself before it leaves the collection.
			MatrixPin toRem = matrix_pins_list.Where(o=>o.DeviceId== pin.DeviceId).SingleOrDefault();
			if(toRem!=null)
			{
				toRem.RemoveClonedItem(toRem);
				matrix_pins_list.Remove(toRem);
			}
		}
		#region common

		public object SelectedNodeItem
		{
			get { return _selectedNodeItem; }
			// Raises no PropertyChanged; it only refreshes the add command plus either the Synapse
			// pair or the Axia pair of edit and remove commands.
			set
			{
				_selectedNodeItem = value;
				this.AddDevicePinCommand.RaiseCanExecuteChanged();
				if (MatrixType == MatrixTypes.MatrixTypes.Synapse)
				{
					EditSynapseDeviceCommand.RaiseCanExecuteChanged();
					RemoveSynapsePinCommand.RaiseCanExecuteChanged();
				}
				else
				{
					EditNodeCommand.RaiseCanExecuteChanged();
					RemoveNodeCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public DelegateCommand AddNodeCommand
		{
			get
			{
				if (_addNodeCommand == null)
					_addNodeCommand = new DelegateCommand(() =>
					{
						var axiaNodeView = new AxiaNodeView();
						// The dialog receives the live AxiaNodes collection. The new node is added
						// only when the dialog returns true.
						var anVm = new AxiaNodeViewModel(axiaNodeView, AxiaNodes, this.RootConfigurationNode);
						if (anVm.ShowDialog(View))
						{
							AxiaNodes.Add(anVm.AxiaNode);
						}
					});
				return _addNodeCommand;
			}
		}
		public DelegateCommand<InputType?> AddDevicePinCommand
		{
			get
			{
				if (_addDevicePinCommand == null)
					_addDevicePinCommand = new DelegateCommand<InputType?>(inputType =>
					{
						var devPinView = new DevicePinView(MatrixType);
						var axiaNode = GetOrCreateAxiaNode();
						var devPin = new DevicePin(axiaNode);
						var pVm = new DevicePinViewModel(devPinView, devPin, this.RootConfigurationNode) { Type = inputType.Value };
						if (pVm.ShowDialog(View))
						{
							// The device pin is added to its parent node first. A MatrixPin
							// copying its values then goes into the input or output collection,
							// chosen by its Type.
							pVm.Parent.AddPin(pVm.DevicePin);
							var item = new MatrixPin();
							item.SetValues(pVm.DevicePin);
							AddMatrixPin(item);
						}
					}
						, p => p.HasValue && CanCreateDevicePin());
				return _addDevicePinCommand;
			}
		}
		/// <summary>
		/// get Axia node (if SynapseNode create single AxiaNode for it)
		/// </summary>
		public AxiaNode GetOrCreateAxiaNode()
		{
			// For Axia, the node comes from the selection, either the selected node or the
			// selected pin's parent, and is null when nothing is selected.
			if (MatrixType == MatrixTypes.MatrixTypes.Axia)
			{
				if (SelectedNodeItem != null)
				{
					return SelectedNodeItem is AxiaNode
							   ? (AxiaNode)SelectedNodeItem
							   : ((DevicePin)SelectedNodeItem).Parent;
				}
				return null;
			}

			if (AxiaNodes == null || AxiaNodes.Count == 0)
			{
				var axiaNode = new AxiaNode(MatrixType);
				axiaNode.Id = "syn";
				axiaNode.Ip = "0.0.0.0";
				AxiaNodes.Add(axiaNode);
				return axiaNode;
			}
			return AxiaNodes[0];
		}

		/// <summary>
		/// Axia needs a selected node or pin to attach the new pin to; Synapse always has a node
		/// through GetOrCreateAxiaNode.
		/// </summary>
		bool CanCreateDevicePin()
		{
			if(MatrixType == MatrixTypes.MatrixTypes.Axia)
				return SelectedNodeItem != null;
			//create Synapse node and add devicePin for it
			return true;
		}
		public DelegateCommand EditNodeCommand
		{
			get
			{
				if (_editNodeCommand == null)
					_editNodeCommand = new DelegateCommand(() =>
					{
						// The dialog edits a clone, so Cancel leaves the selected item untouched;
						// only a true result copies the values back with SetValues.
						var clone = ((ICloneable)SelectedNodeItem).Clone();
						if (SelectedNodeItem is AxiaNode)
						{
							var anView = new AxiaNodeView();
							var anVm = new AxiaNodeViewModel(anView, (AxiaNode)clone, AxiaNodes, this.RootConfigurationNode) { IsEdit = true };
							if (anVm.ShowDialog(View))
							{
								((AxiaNode)SelectedNodeItem).SetValues(anVm.AxiaNode);
							}
						}
						else
						{
							var devPinView = new DevicePinView(this.MatrixType);
							var pVm = new DevicePinViewModel(devPinView, (DevicePin)clone, this.RootConfigurationNode) { IsEdit = true };
							if (pVm.ShowDialog(View))
							{
								((DevicePin)SelectedNodeItem).SetValues(pVm.DevicePin);
							}
						}
					}
					, () => SelectedNodeItem != null);

				return _editNodeCommand;
			}
		}

		public DelegateCommand<InputType?> EditSynapseDeviceCommand
		{
			get
			{
				if (_editSynapseDeviceCommand == null)
					_editSynapseDeviceCommand = new DelegateCommand<InputType?>(a =>
					{
						var clone = ((ICloneable)SelectedNodeItem).Clone();
						if (SelectedNodeItem is DevicePin)
						{
							var devPinView = new DevicePinView(this.MatrixType);
							var pVm = new DevicePinViewModel(devPinView, (DevicePin)clone, this.RootConfigurationNode) { IsEdit = true };
							if (pVm.ShowDialog(View))
							{
								((DevicePin)SelectedNodeItem).SetValues(pVm.DevicePin);
							}
						}
					}
					, p => p.HasValue && this.MatrixType == MatrixTypes.MatrixTypes.Synapse && SelectedNodeItem != null && SelectedNodeItem is DevicePin && ((DevicePin)SelectedNodeItem).Type == p.Value);

				return _editSynapseDeviceCommand;
			}
		}
		public DelegateCommand<InputType?> RemoveSynapsePinCommand
		{
			get
			{
				if (_removeSynapsePinCommand == null)
					_removeSynapsePinCommand = new DelegateCommand<InputType?>(a =>
					{
						var result = MessageBox.Show((Window)View, Resources.RemoveItemQuestion, Resources.RemoveItemTitle
																		  , MessageBoxButton.OKCancel, MessageBoxImage.Warning);
						// Anything other than OK in the confirmation box leaves the pin in place.
						if (result != MessageBoxResult.OK) return;
						if (SelectedNodeItem is DevicePin)
						{
							var devPin = (DevicePin)SelectedNodeItem;
							// The MatrixPin is removed by DeviceId before the device pin leaves
							// its parent node. Clearing the selection afterwards refreshes the
							// commands' enabled state.
							RemoveMatrixPin(devPin);
							devPin.Parent.RemovePin(devPin);
							SelectedNodeItem = null;
						}
					}
					, p => p.HasValue && this.MatrixType == MatrixTypes.MatrixTypes.Synapse && SelectedNodeItem != null && SelectedNodeItem is DevicePin && ((DevicePin)SelectedNodeItem).Type == p.Value);

				return _removeSynapsePinCommand;
			}
		}
		public DelegateCommand RemoveNodeCommand
		{
			get
			{
				if (_removeNodeCommand == null)
					_removeNodeCommand = new DelegateCommand(() =>
					{
						var result = MessageBox.Show((Window)View, Resources.RemoveItemQuestion, Resources.RemoveItemTitle
													  , MessageBoxButton.OKCancel, MessageBoxImage.Warning);
						if (result != MessageBoxResult.OK) return;
						if (SelectedNodeItem is DevicePin)
						{
							var devPin = (DevicePin)SelectedNodeItem;
							RemoveMatrixPin(devPin);
							devPin.Parent.RemovePin(devPin);
						}
						else
						{
							// Removing a node first removes the MatrixPin of each of its pins and
							// then removes the node; the DevicePin objects stay on the node.
							var anNode = (AxiaNode)SelectedNodeItem;
							foreach (var pin in anNode.Pins)
								RemoveMatrixPin(pin);
							AxiaNodes.Remove(anNode);
						}
						SelectedNodeItem = null;
					}, () => SelectedNodeItem != null);

				return _removeNodeCommand;
			}
		}
		#endregion

		#region VirtualLines
		public DelegateCommand AddVirtualLineCommand
		{
			get
			{
				if (_addVirtualLineCommand == null)
					_addVirtualLineCommand = new DelegateCommand(() =>
					{
						var vLineView = new VirtualLineView();
						var vlVm = new VirtualLineViewModel(vLineView, VirtualLines, this.RootConfigurationNode);
						if (vlVm.ShowDialog(View))
						{
							AddVirtualLine(vlVm.VirtualLine);
						}
					});
				return _addVirtualLineCommand;
			}
		}
		public DelegateCommand AddVirtualInputGroupCommand
		{
			get
			{
				if (_addVirtualInputGroupCommand == null)
					_addVirtualInputGroupCommand = new DelegateCommand(() =>
					{
						var vGroupView = new VirtualInputGroupView();
						var vlGroup = new VirtualInputGroup(InputMatrixPins);
						var vlVm = new VirtualInputGroupViewModel(vGroupView, vlGroup, VirtualLines, this.RootConfigurationNode);
						if (vlVm.ShowDialog(View))
						{
							AddVirtualLine(vlVm.VirtualLine);
						}
					});
				return _addVirtualInputGroupCommand;
			}
		}

		void AddVirtualLine(VirtualLine vLine)
		{
			// Every virtual line or group adds exactly two pins built from it, one Input and one
			// Output; RemoveMatrixPins finds them again by ID.
			VirtualLines.Add(vLine);
			//new in matrix pin
			AddMatrixPin(new MatrixPin(vLine, InputType.Input));
			//new out matrix pin
			AddMatrixPin(new MatrixPin(vLine, InputType.Output));
		}
		
		#endregion

		#region common
		public MatrixPin SelectedMatrixPin
		{
			get { return _selectedMatrixPin; }
			set
			{
				// Stops when SetProperty reports no change. For Synapse, the selected node item
				// becomes the device pin with the same DeviceId, or null when none matches.
				if (!SetProperty(ref _selectedMatrixPin, value, () => SelectedMatrixPin))
					return;

				//set SelectedNodeItem where synapse
				if (MatrixType == MatrixTypes.MatrixTypes.Synapse && _selectedMatrixPin != null)
				{
					var axiaNode = GetOrCreateAxiaNode();
					SelectedNodeItem = axiaNode.Pins.FirstOrDefault(x => x.DeviceId == _selectedMatrixPin.DeviceId);
				}
				// The field is cleared directly, so the matrix pin and virtual line selections
				// exclude each other without raising PropertyChanged for SelectedVirtualLine.
				_selectedVirtualLine = null;
				RemoveVirtualLine.RaiseCanExecuteChanged();
				EditMatrixPinOrVirtualLine.RaiseCanExecuteChanged();
			}
		}

		public object SelectedVirtualLine
		{
			get { return _selectedVirtualLine; }
			set
			{
				// Uses reference comparison. The matrix pin selection field is cleared without
				// notification, which keeps the two selections exclusive.
				if (_selectedVirtualLine == value) return;
				_selectedMatrixPin = null;
				_selectedVirtualLine = value;
				RemoveVirtualLine.RaiseCanExecuteChanged();
				EditMatrixPinOrVirtualLine.RaiseCanExecuteChanged();
			}
		}
		public DelegateCommand EditMatrixPinOrVirtualLine
		{
			get
			{
				if (_editMatrixPinOrVirtualLine == null)
					_editMatrixPinOrVirtualLine = new DelegateCommand(() =>
					{
						// A selected matrix pin takes priority; each branch rechecks the target
						// command's CanExecute before running it.
						if (SelectedMatrixPin != null)
						{
							if (!EditMatrixPin.CanExecute(SelectedMatrixPin)) return;
							EditMatrixPin.Execute(SelectedMatrixPin);
						}
						else if (SelectedVirtualLine != null)
						{
							if (!EditVirtualLine.CanExecute()) return;
							EditVirtualLine.Execute();
						}

					}, () => SelectedVirtualLine != null || SelectedMatrixPin != null);
				return _editMatrixPinOrVirtualLine;
			}
		}

		public DelegateCommand EditVirtualLine
		{
			get
			{
				if (_editVirtualLine == null)
					_editVirtualLine = new DelegateCommand(() =>
					{
						//edit virtual line
						if (SelectedVirtualLine is VirtualLine)
						{
							// VirtualInputGroup is tested separately because it also passes the
							// VirtualLine check; groups need their own view and view model.
							var isGroup = SelectedVirtualLine is VirtualInputGroup;
							var clone = ((ICloneable)SelectedVirtualLine).Clone();
							IDialogWindow vlView;
							VirtualLineViewModel vlVm;
							if(isGroup)
							{
								vlView = new VirtualInputGroupView();
								vlVm = new VirtualInputGroupViewModel(vlView, (VirtualInputGroup)clone, VirtualLines, this.RootConfigurationNode);
							}
							else
							{
								vlView = new VirtualLineView();
								vlVm = new VirtualLineViewModel(vlView, (VirtualLine)clone, VirtualLines, this.RootConfigurationNode);
							}
							vlVm.IsEdit = true;
							if (vlVm.ShowDialog(View))
							{
								// The pins are updated while the selected line still has its old
								// IDs; calling SetValues first would make the lookup in
								// ChangeMatrixPin miss them.
								ChangeMatrixPin((IVirtualLine)SelectedVirtualLine, vlVm.VirtualLine);
								((ISetValues<IVirtualLine>)SelectedVirtualLine).SetValues(vlVm.VirtualLine);
							}
						}
						else
						{
							//edit MatrixPin
							var mPin = (MatrixPin)SelectedVirtualLine;
							// A selection that is not a VirtualLine is cast to MatrixPin. While
							// EditMatrixPin runs, a pin with a Parent is marked read-only, and it
							// is set back to false afterwards.
							if (EditVirtualLine.CanExecute())
							{
								//store IsReadOnly state
								if (mPin.Parent != null)
									mPin.IsReadOnly = true;
								EditMatrixPin.Execute(mPin);
								if (mPin.Parent != null)
									mPin.IsReadOnly = false;
							}
						}
					}, () => SelectedVirtualLine != null);

				return _editVirtualLine;
			}
		}

		/// <summary>
		/// Edit Virtual line's Input or Output MatrixPin
		/// </summary>
		public DelegateCommand<MatrixPin> EditMatrixPin
		{
			get
			{
				if (_editMatrixPin == null)
					_editMatrixPin = new DelegateCommand<MatrixPin>(pin =>
					{
						// The dialog edits a clone and checks against the collection of the pin's
						// own type. RemoveClonedItem runs after both OK and Cancel.
						var clone = (MatrixPin)pin.Clone();
						var mpView = new MatrixPinView();
						var mpVm = new MatrixPinViewModel(mpView, clone, GetMatrixPinsCollection(pin.Type), this.RootConfigurationNode);
						if (mpVm.ShowDialog(View))
						{
							pin.SetValues(mpVm.MatrixPin);
						}
						pin.RemoveClonedItem(clone);
					}
					, p => p != null);

				return _editMatrixPin;
			}
		}
		public DelegateCommand RemoveVirtualLine
		{
			get
			{
				if (_removeVirtualLine == null)
					_removeVirtualLine = new DelegateCommand(() =>
					{
						var result = MessageBox.Show((Window)View, Resources.RemoveItemQuestion, Resources.RemoveItemTitle
													  , MessageBoxButton.OKCancel, MessageBoxImage.Warning);
						// A VirtualLine is removed together with its two pins and, for a group,
						// its inner inputs. A MatrixPin is removed only when it belongs to a
						// VirtualInputGroup; other pins are left as they are.
						if (result != MessageBoxResult.OK) return;
						if (SelectedVirtualLine is VirtualLine)
						{
							var vLine = (VirtualLine)SelectedVirtualLine;
							VirtualLines.Remove(vLine);
							RemoveMatrixPins(vLine);
						}
						else if (SelectedVirtualLine is MatrixPin)
						{
							var mPin = (MatrixPin)SelectedVirtualLine;
							if (mPin.IVirtualLine is VirtualInputGroup)
							{
								var vinGroup = (VirtualInputGroup)mPin.IVirtualLine;
								vinGroup.RemoveMatrixPin(mPin);
							}
						}
					}, () => SelectedVirtualLine != null);

				return _removeVirtualLine;
			}
		}
		#endregion

		#endregion
	}
}
