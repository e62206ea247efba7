/*
 * Shows a router matrix's input pins in the left grid and its output pins in the right grid, and
 * lets the operator stage connections by dragging an input onto output rows or by using the
 * context menus. The commutation button then sends the staged set to the active matrix. Callbacks
 * from the matrix manager only add states to StateQueue. The 500 ms UI timer calls
 * CheckQueueState, and the handlers subscribed in the constructor react to the queued states
 * there. Staged requests are kept in CommutationArgs, one per output pin, and each output row's
 * CommunicateMatrixPin mirrors them. SetSite must run before the window is used, because
 * LoadSettings reads PluginSite. DestroyWindow saves the layout before disposing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;
using MatrixTypes;
using RouterManualControl.Controls;
using RouterManualControl.CmnSettings;
using RouterManualControl.CommonForms;
using RouterManualControl.CustomForms;
using RouterManualControl.MatrixLayout;
using RouterManualControl.Properties;
using Constants = MatrixTypes.Constants;

namespace RouterManualControl {
	[DependsFrom(typeof(RouterMatrixManager))]
	public partial class RouterManualControlPlugin : UserControl, IBasePlugin, IWindowPlugin {

		/// <summary>
		/// Row model shared by both grids. The designer columns read its properties through
		/// DataPropertyName (SignalStateImage, PflStateImage, PinProtectedStateImage, UserName,
		/// OutputNameList, MatrixMix, CommunicatePin), so renaming one of these properties breaks
		/// the binding of its column.
		/// </summary>
		private class MatrixPinItemView {
			private MatrixPin matrixPin;
			/// <summary>
			/// Cached list of the user names of the input pins in MatrixMixItems, joined with ", ".
			/// Only UpdateOutputPins rebuilds it, so the MatrixMixItems setter alone leaves it
			/// unchanged.
			/// </summary>
			private string outputList = string.Empty;
			/// <summary>
			/// Pin staged for this output in the pending commutation. It is the real input for a
			/// connect, a FakeMatrixPin for a staged break, or null when nothing is staged.
			/// </summary>
			private MatrixPin communicatePin;

			/// <summary>
			/// Builds the cached output list at once, so OutputNameList is filled the first time
			/// the grid binds the row.
			/// </summary>
			public MatrixPinItemView(MatrixPin pin) {
				this.matrixPin = pin;
				this.UpdateOutputPins();
			}

			public string Id {
				get { return matrixPin.Id; }
			}

			public string UserName {
				get { return matrixPin.UserName; }
			}

			public string OutputNameList {
				get { return outputList; }
			}

			public string MatrixMix {
				get { return matrixPin.MatrixMix; }
			}

			public List<MatrixMix> MatrixMixItems {
				get { return matrixPin.MatrixMixItems; }
				// Clears the current list object before replacing it. Any other holder of that
				// same list therefore also sees it emptied.
				set {
					matrixPin.MatrixMixItems.Clear();
					matrixPin.MatrixMixItems = value;
				}
			}

			/// <summary>
			/// Offline takes priority over signal: the image is red when the pin is not Online,
			/// otherwise green with signal and gray without.
			/// </summary>
			public Image SignalStateImage {
				get {
					if (!this.IsPinOnline()) {
						return Resources.red_item_small;
					}

					return matrixPin.SignalState ? Resources.green_item_small : Resources.gray_item_small;
				}
			}

			/// <summary>
			/// Depends on the global active matrix control and not only on this pin, so the grids
			/// must repaint when PFL state changes. OnMatrixPflItemsLoadedEvent invalidates both
			/// grids for this reason.
			/// </summary>
			public Image PflStateImage {
				get {
					return this.IsActivePfl() ? Resources.pfl_on : Resources.pfl_off;
				}
			}

			public Image PinProtectedStateImage {
				get {
					if (!matrixPin.PinProtected)
						return Resources.clear_img ;

					return Resources.protected_img;
				}
			}

			public bool IsPinOnline() {
				return matrixPin.OperationState == AudioPinOpState.Online;
			}

			/// <summary>
			/// Reads the pin's own PinDisabled flag, unlike IsPinDisabled, which looks at the
			/// capability flags.
			/// </summary>
			public bool IsAudioPinStateDisabled() {
				return matrixPin.PinDisabled;
			}

			/// <summary>
			/// Treats a missing pin as unusable, and also any pin whose DefCapsFlags carry
			/// CantReceive or Marked. Each test masks the flag and compares the result with the
			/// whole flag value, so a flag counts only when all of its bits are set. Disabled
			/// output rows cannot take staged connections and are drawn with the disabled look.
			/// </summary>
			public bool IsPinDisabled() {
				if (matrixPin == null)
					return true;

				if (((uint)(matrixPin.DefCapsFlags & PinDefaultCaps.CantReceive) == (uint)PinDefaultCaps.CantReceive)) {
					return true;
				}

				if (((uint)(matrixPin.DefCapsFlags & PinDefaultCaps.Marked) == (uint)PinDefaultCaps.Marked)) {
					return true;
				}

				return false;
			}

			public MatrixPin GetPin() {
				return matrixPin;
			}

			public void UpdatePin(MatrixPin pinItem) {
				matrixPin = pinItem;
				this.UpdateOutputPins();
			}

			/// <summary>
			/// Returns only the input of the first mix entry, or null when the mix list is empty.
			/// The right-grid menu uses it to decide whether the output has a connection that can
			/// be reset.
			/// </summary>
			public MatrixPin GetInputPin() {
				if (0 >= MatrixMixItems.Count)
					return null;

				return MatrixMixItems[0].InputPin;
			}

			public string CommunicatePin {
				// Text of the staged-input column. It is an empty string when nothing is staged,
				// so sorting by this column compares "" and never null.
				get {
					if (communicatePin != null)
						return communicatePin.UserName;

					return "";
				}
			}

			public MatrixPin CommunicateMatrixPin {
				get { return communicatePin; }
				set { communicatePin = value; }
			}

			/// <summary>
			/// Skips mix entries without an input pin. For example, entries with inputs "A", none
			/// and "B" give "A, B". ShowInputsListMenuItem_Click later splits this text on ", ".
			/// </summary>
			private void UpdateOutputPins() {
				List<string> outputPinList = new List<string>();
				foreach (MatrixMix pinItem in MatrixMixItems) {
					if (pinItem.InputPin == null) continue;
					outputPinList.Add(pinItem.InputPin.UserName);
				}

				outputList = string.Join(", ",outputPinList.ToArray());
			}

			public bool IsActivePfl() {
				return PflHelper.IsActivePfl(RouterMatrixManager.MatrixManager.ActiveMatrixControl, this.matrixPin);
			}



		}

		/// <summary>
		/// Staged connection requests. UpdateCommitationPin reuses an existing entry for the same
		/// output, so the list holds at most one entry per output pin. The commutation button is
		/// enabled only while the list is non-empty.
		/// </summary>
		private List<MatrixMixArgs> CommutationArgs = new List<MatrixMixArgs>();
		/// <summary>
		/// Last batch sent to the matrix. It holds the same entry objects as CommutationArgs held
		/// when it was sent. It is emptied by OnMatrixConnectRestoreCommunication after the next
		/// config load.
		/// </summary>
		private List<MatrixMixArgs> MixArgsItems = new List<MatrixMixArgs>();
		/// <summary>
		/// Last matrix type seen. OnChangeActiveMatrix uses it to ignore repeated notifications of
		/// the same type.
		/// </summary>
		private ActiveMatrixType ConnectedMatrixType;
		private IPluginSite PluginSite;
		private ActiveMatrixStatusViewChanger MatrixStatusView;
		/// <summary>
		/// Fresh GUID for each plugin instance. It is used as the id of the placeholder pin that
		/// marks a staged break.
		/// </summary>
		private string FakeMatrixPinId = Guid.NewGuid().ToString();
		private MatrixStateQueue StateQueue = new MatrixStateQueue();
		/// <summary>
		/// Keys under which OtherCustomLayout stores the splitter position, the status bar
		/// visibility and the UI settings.
		/// </summary>
		private const string SplitterLayoutId = "TableSplitter";
		private const string StatusBarLayoutId = "StatusBar";
		private const string MatrixUISettingsId = "MatrixUI";
		/// <summary>
		/// Right-grid rows (output pins). The left list below holds input pins. Both are bound as
		/// DataSource in the constructor.
		/// </summary>
		private BindingListInvoked<MatrixPinItemView> MatrixOutputPinItemViewList;
		private BindingListInvoked<MatrixPinItemView> MatrixInputPinItemViewList;
		/// <summary>
		/// Null until it is loaded or the UI dialog is first opened. ApplyUISettings and
		/// SaveSettings both skip a null value.
		/// </summary>
		private MatrixUISettings UISettings;
		private LayoutSettingsManager LeftTableLayout;
		private LayoutSettingsManager RightTableLayout;
		private LayoutSettingsManager OtherCustomLayout;
		/// <summary>
		/// Layout that filters and orders the visible pins. When it is null, all device pins are
		/// shown, sorted by user name.
		/// </summary>
		private IMatrixLayoutItem SelectedMatrixLayoutItem;


		public RouterManualControlPlugin() {
			InitializeComponent();

			// Column generation is turned off before DataSource is assigned, so only the designer
			// columns appear and the extra view properties get no columns of their own.
			MatrixGridViewLeft.AutoGenerateColumns = false;
			this.MatrixInputPinItemViewList = new BindingListInvoked<MatrixPinItemView>(this.MatrixGridViewLeft);
			this.MatrixGridViewLeft.DataSource = this.MatrixInputPinItemViewList;

			MatrixGridViewRight.AutoGenerateColumns = false;
			this.MatrixOutputPinItemViewList = new BindingListInvoked<MatrixPinItemView>(this.MatrixGridViewRight);
			this.MatrixGridViewRight.DataSource = this.MatrixOutputPinItemViewList;

			// Queue states reach the UI only through these handlers, which run from
			// OnTimerUIUpdate via CheckQueueState.
			this.MatrixStatusView = new ActiveMatrixStatusViewChanger(this);
			this.StateQueue.OnMatrixStateConnectedEvent += OnMatrixStateConnectedEvent;
			this.StateQueue.OnMatrixStateDisconnectedEvent += OnMatrixStateDisconnectedEvent;
			this.StateQueue.OnMatrixStateConfigLoadedEvent += OnMatrixStateConfigLoadedEvent;
			this.StateQueue.OnMatrixPflItemsLoadedEvent += OnMatrixPflItemsLoadedEvent;
			this.StateQueue.OnMatrixLayoutItemsLoadedEvent += OnMatrixLayoutItemsLoadedEvent;
		}

		#region IDigiPlugin

		/// <summary>
		/// Subscribes to the matrix manager. If a matrix is already active, it queues Connected so
		/// the first load happens on the next timer tick. LoadSettings comes last because it needs
		/// PluginSite.UniqueId.
		/// </summary>
		public void SetSite(IPluginSite environment) {
			this.PluginSite = environment;
			DebugLog.Register("RouterManualControlPlugin", "Router manual control", true);
			RouterMatrixManager.MatrixManager.OnChangeActiveMatrix += OnChangeActiveMatrix;
			RouterMatrixManager.MatrixManager.OnMatrixConfigReply += OnMatrixConfigReply;
			if (RouterMatrixManager.MatrixManager.ActiveMatrixControl != null) {
				this.ConnectedMatrixType = RouterMatrixManager.MatrixManager.ActiveMatrixControl.Settings.ActiveMatrixType;
				this.StateQueue.AddStateToQueue(MatrixQueueState.Connected);
			}

			this.LoadSettings();
		}

		/// <summary>
		/// Detaches the two matrix manager events attached in SetSite and drops the site reference.
		/// </summary>
		public void Shutdown() {
			RouterMatrixManager.MatrixManager.OnMatrixConfigReply -= OnMatrixConfigReply;
			RouterMatrixManager.MatrixManager.OnChangeActiveMatrix -= OnChangeActiveMatrix;

			this.PluginSite = null;
		}
		#endregion

		#region IWindowPlugin implementation
		/// <summary>
		/// Sets the culture before parenting the control. Any exception is logged and reported to
		/// the host as false.
		/// </summary>
		public bool CreateChildWnd(object parent_window) {
			try {
				Culture.SetCulture(Solrovan.Sys.Configuration.GetCurrentCulture());
				WindowRelator.SetParent(this, parent_window);
			} catch (Exception ex) {
				this.SendException("Component initialization error", ex);
				return false;
			}

			return true;
		}

		public void SetWindowPosSize(int x, int y, int cx, int cy) {
			SetBounds(x, y, cx, cy);
		}

		public bool CanDestroyWindow() {
			return true;
		}

		/// <summary>
		/// Saving must come before Dispose, because it reads live control state such as the
		/// splitter distance and the grid column layout.
		/// </summary>
		public void DestroyWindow() {
			this.SaveSettings();
			Dispose();
		}
		#endregion

		#region IConfigPart Members

		/// <summary>
		/// Accepts every config line without reading it.
		/// </summary>
		public bool ProcessConfig(string[] strings) {
			return true;
		}

		public void ConfigFinished() {
		}
		#endregion

		#region Settings manipulations
		private void LoadSettings() {
			// All three stores are keyed by the site's UniqueId, so several instances of the
			// plugin keep separate layouts.
			this.LeftTableLayout = new LayoutSettingsManager(string.Format(@"MatrixLeftTableScheme_{0}", PluginSite.UniqueId));
			this.RightTableLayout = new LayoutSettingsManager(string.Format(@"MatrixRightTableScheme_{0}", PluginSite.UniqueId));
			this.OtherCustomLayout = new LayoutSettingsManager(string.Format(@"OtherCustomLayout_{0}", PluginSite.UniqueId));


			this.LeftTableLayout.LoadSettings(PluginSite as IPluginSitePersist);
			this.RightTableLayout.LoadSettings(PluginSite as IPluginSitePersist);
			this.OtherCustomLayout.LoadSettings(PluginSite as IPluginSitePersist);

			DataGridViewHelper.LoadSettings(this.LeftTableLayout, this.MatrixGridViewLeft);
			DataGridViewHelper.LoadSettings(this.RightTableLayout, this.MatrixGridViewRight);


			// The stored splitter distance is applied only when it lies strictly between
			// Panel1MinSize and Width minus Panel2MinSize. For example, with width 800 and both
			// minimums 25, a value of 300 is applied, while 25 or 790 is ignored and the designer
			// value stays.
			var splitterSettings = this.OtherCustomLayout.GetSettings(SplitterLayoutId, this.CommutationMatrixSplitContainer.Name);
			if (null != splitterSettings && splitterSettings is SplitterSettings) {
				int splitterDistance = (splitterSettings as SplitterSettings).SplitterDistance;
				//Check splitter distance
				if ((this.CommutationMatrixSplitContainer.Panel1MinSize < splitterDistance) &&
					(splitterDistance < this.CommutationMatrixSplitContainer.Width - this.CommutationMatrixSplitContainer.Panel2MinSize)) {
					this.CommutationMatrixSplitContainer.SplitterDistance = splitterDistance;
				}
			}

			var statusbarSettings = this.OtherCustomLayout.GetSettings(StatusBarLayoutId, this.StatusBarStrip.Name);
			if (null != statusbarSettings && statusbarSettings is StatusbarSettings) {
				this.StatusBarStrip.Visible = (statusbarSettings as StatusbarSettings).Visible;
				this.StatusBarToolStripMenuItem.Checked = this.StatusBarStrip.Visible;
			}

			// The as-cast yields null when nothing was stored, and ApplyUISettings then leaves the
			// designer panel order.
			this.UISettings = this.OtherCustomLayout.GetSettings(MatrixUISettingsId, MatrixUISettingsId) as MatrixUISettings;
			this.ApplyUISettings();
		}

		/// <summary>
		/// Each store is cleared before it is refilled, so entries from earlier sessions do not
		/// pile up. Nothing is persisted until the three SaveSettings calls at the end.
		/// </summary>
		private void SaveSettings() {
			this.OtherCustomLayout.ClearAll();
			this.OtherCustomLayout.AddSettings(SplitterLayoutId, new SplitterSettings(this.CommutationMatrixSplitContainer.Name, this.CommutationMatrixSplitContainer.SplitterDistance));
			this.OtherCustomLayout.AddSettings(StatusBarLayoutId, new StatusbarSettings(this.StatusBarStrip.Name, this.StatusBarStrip.Visible));
			if(this.UISettings != null) {
				this.OtherCustomLayout.AddSettings(MatrixUISettingsId, this.UISettings);
				}


			this.LeftTableLayout.ClearAll();
			this.RightTableLayout.ClearAll();
			DataGridViewHelper.SaveSettings(this.LeftTableLayout, this.MatrixGridViewLeft);
			DataGridViewHelper.SaveSettings(this.RightTableLayout, this.MatrixGridViewRight);

			this.LeftTableLayout.SaveSettings(this.PluginSite as IPluginSitePersist);
			this.RightTableLayout.SaveSettings(this.PluginSite as IPluginSitePersist);
			this.OtherCustomLayout.SaveSettings(this.PluginSite as IPluginSitePersist);
		}
		#endregion

		#region Active Matrix notifications
		/// <summary>
		/// The message is joined into the format string, so it must contain no literal braces, or
		/// string.Format would treat them as placeholders.
		/// </summary>
		private void SendException(string message, Exception exception) {
			DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", string.Format(message + ": {0}\n{1}", exception.Message, exception.StackTrace), EVT_LOG_TYPE.LOG_ERROR);
		}

		/// <summary>
		/// None always queues Disconnected. Any other type queues Connected only when it differs
		/// from the last one seen. For example, Axia followed by Axia again does nothing.
		/// </summary>
		private void OnChangeActiveMatrix(ActiveMatrixType matrixType) {
			if (matrixType == ActiveMatrixType.None) {
				//Disconnect
				this.ConnectedMatrixType = matrixType;
				this.StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
				return;
			}
			if (this.ConnectedMatrixType != matrixType) {
				this.ConnectedMatrixType = matrixType;
				this.StateQueue.AddStateToQueue(MatrixQueueState.Connected);
			}
		}

		private void UpdateCommutationButtonState() {
			this.CommutationButton.Enabled = this.CommutationArgs.Count > 0;
		}

		/// <summary>
		/// Ignores the pin list it receives. The ConfigLoaded handler reads the config again from
		/// the active control.
		/// </summary>
		private void OnMatrixConfigReply(IMatrixControl matrixCtrl, List<MatrixPin> matrixPinItems) {
			this.StateQueue.AddStateToQueue(MatrixQueueState.ConfigLoaded);
		}

		/// <summary>
		/// Both PFL replies map to the same queue state, which only repaints the grids.
		/// </summary>
		void OnPflReplyValue(ICustomItem item) {
			this.StateQueue.AddStateToQueue(MatrixQueueState.PflItemsLoaded);
		}

		void OnPflReplyItemsLoaded(ICustomItemEntity entity) {
			this.StateQueue.AddStateToQueue(MatrixQueueState.PflItemsLoaded);
		}

		void OnReplyLayoutItemsLoaded(ICustomItemEntity entity) {
			this.StateQueue.AddStateToQueue(MatrixQueueState.LayoutItemsLoaded);
		}

		/// <summary>
		/// With no layout it returns the same list instance. With a layout, the order follows the
		/// layout's VisiblePins, and only visible pins that still exist on the device are kept. For
		/// example, layout [B visible, X visible but no longer on the device, A hidden] with device
		/// pins [A, B] gives [B].
		/// </summary>
		private List<MatrixPin> GetFilteredPins(List<MatrixPin> pins) {
			if (this.SelectedMatrixLayoutItem == null)
				return pins;

			List<MatrixPin> filteredPins = new List<MatrixPin>();
			foreach (VisibleMatrixPin pin in this.SelectedMatrixLayoutItem.VisiblePins) {
				if (!pin.Visible)
					continue;

				//Check if visible pin still present in matrix device pins 
				MatrixPin foundPin = pins.Find(availablePin => availablePin.Id == pin.Id);
				if (foundPin == null) continue;

				filteredPins.Add(foundPin);

			}

			return filteredPins;
		}

		/// <summary>
		/// Merges the pins into the bound list by Id. New pins are added, known pins whose object
		/// differs are refreshed in place, and rows whose Id is gone are removed.
		/// </summary>
		private void UpdatePinItemsView(BindingListInvoked<MatrixPinItemView> updatedList, List<MatrixPin> pins) {
			List<MatrixPin> filteredPins = this.GetFilteredPins(pins);

			foreach (MatrixPin pin in filteredPins) {
				MatrixPinItemView pinView = updatedList.FirstOrDefault<MatrixPinItemView>(x => pin.Id == x.Id);
				if (pinView == null) {
					updatedList.Add(new MatrixPinItemView(pin));
					continue;
				}

				//Update only if have diffrence
				if (pin == pinView.GetPin())
					continue;

				// ResetItem makes the grid re-read the refreshed row. Without it, the row would
				// show the old pin's values until the next repaint of the whole grid.
				var index = updatedList.IndexOf(pinView);
				pinView.UpdatePin(pin);
				if (index != -1) {
					updatedList.ResetItem(index);
				}
			}

			// Remove old pins
			var removedPins = new List<MatrixPinItemView>();
			for (var i = 0; i < updatedList.Count; ++i) {
				var pinItem = updatedList[i];
				if (!filteredPins.Exists(item => item.Id == pinItem.Id)) {
					removedPins.Add(pinItem);
				}
			}
			foreach (var pin in removedPins) {
				updatedList.Remove(pin);
			}

			// Sorting happens only without a layout, so a layout's own pin order is preserved.
			if (this.SelectedMatrixLayoutItem == null) {
				updatedList.Sort(x => x.UserName);
			}
		}

		/// <summary>
		/// Drops staged entries whose pin of the given direction is missing from the list or
		/// carries the Marked flag. It also clears the staged marker on the affected output rows
		/// through ResetCommutationPin.
		/// </summary>
		private void CheckCommutationMap(List<MatrixPin> pins, InputType inpType) {
			List<string> erasedOutPins = new List<string>();

			foreach (MatrixMixArgs args in this.CommutationArgs) {
				var input_id = args.InputPin != null ? args.InputPin.Id : "";
				var output_id = args.OutputPin != null ? args.OutputPin.Id : "";

				var pin_id = inpType == InputType.Output ? output_id : input_id;
				MatrixPin matrixPin = pins.Find(pin => (pin.InputType == inpType && pin.Id == pin_id));
				bool erase = (matrixPin != null);
				if (erase)
					erase = !(((uint) (matrixPin.DefCapsFlags & PinDefaultCaps.Marked) == (uint) PinDefaultCaps.Marked));

				if (!erase) {
					erasedOutPins.Add(args.OutputPin.Id);
				}
			}

			foreach (string outPinKey in erasedOutPins) {
				this.CommutationArgs.RemoveAll(item => {
					bool bRes = item.OutputPin.Id == outPinKey;
					if (bRes) {
						this.ResetCommutationPin(item);
					}
					return bRes;
				});
			}


		}

		/// <summary>
		/// Removes from staging every entry whose output was in the last sent batch, clears the
		/// matching row markers, and then forgets the batch.
		/// </summary>
		private void OnMatrixConnectRestoreCommunication() {
			foreach (MatrixMixArgs itemArg in this.MixArgsItems) {
				this.CommutationArgs.RemoveAll(item => (itemArg.ContainsPin(item.OutputPin.Id, InputType.Output)));
				this.ResetCommutationPin(itemArg);
			}

			this.MixArgsItems.Clear();
		}

		private void ResetCommutationMap() {
			this.CommutationArgs.Clear();
		}

		/// <summary>
		/// Finds the output row by OutputPinId and repaints it only when something was actually
		/// staged on it.
		/// </summary>
		private void ResetCommutationPin(MatrixMixArgs itemArg) {
			MatrixPinItemView pinItem = this.MatrixOutputPinItemViewList.FirstOrDefault<MatrixPinItemView>(x => itemArg.OutputPinId == x.Id);
			if (pinItem != null && pinItem.CommunicateMatrixPin != null) {
				pinItem.CommunicateMatrixPin = null;
				var index = this.MatrixOutputPinItemViewList.IndexOf(pinItem);
				if (index != -1) {
					this.MatrixOutputPinItemViewList.ResetItem(index);
				}
			}
		}

		#endregion

		#region Component events
		/// <summary>
		/// A click outside the data rows clears the selection, so GetSelectedInputPin returns null
		/// and the "connect with input" item stays hidden. Any mouse button on a row selects that
		/// single row.
		/// </summary>
		private void OnLeftGridMouseDown(object sender, MouseEventArgs e) {
			System.Windows.Forms.DataGridView.HitTestInfo htInfo = this.MatrixGridViewLeft.HitTest(e.X, e.Y);
			if (htInfo.Type == DataGridViewHitTestType.None || htInfo.Type == DataGridViewHitTestType.ColumnHeader || htInfo.Type == DataGridViewHitTestType.TopLeftHeader) {
				// deselect all
				MatrixGridViewLeft.ClearSelection();
				return;
			}

			MatrixGridViewLeft.ClearSelection();
			DataGridViewHelper.SelectRow(this.MatrixGridViewLeft, htInfo.RowIndex);
			this.PrepareContextMenuForLeftGrid(htInfo.RowIndex);
		}

		/// <summary>
		/// Stages one output according to needPin. Disabled outputs are ignored. Null removes the
		/// entry and the marker. A FakeMatrixPin stages SmartBreak with no input. A real pin stages
		/// Connect. An existing entry for the output is updated instead of adding a second one.
		/// Callers must call ResetItem on the row and UpdateCommutationButtonState afterwards.
		/// </summary>
		private void UpdateCommitationPin(MatrixPinItemView pinView, MatrixPin needPin) {
			MatrixPin outpPin = pinView.GetPin();
			if (pinView.IsPinDisabled()) {
				return;
			}

			//Reset anwards event
			if (needPin == null) {
				pinView.CommunicateMatrixPin = null;
				this.CommutationArgs.RemoveAll(item => item.ContainsPin(outpPin.Id, InputType.Output));
				return;
			}

			//update Args set
			bool reset = (needPin is FakeMatrixPin);
			MatrixMixArgs outMixArgs = this.CommutationArgs.Find(item => item.ContainsPin(outpPin.Id, InputType.Output));
			if (outMixArgs == null) {
				outMixArgs = new MatrixMixArgs();
				outMixArgs.OutputPin = outpPin;
				outMixArgs.InputPin = !reset ? needPin : null;
				outMixArgs.Action =  reset ? MixAction.SmartBreak : MixAction.Connect;
				pinView.CommunicateMatrixPin = needPin;
				this.CommutationArgs.Add(outMixArgs);
			} else {
				outMixArgs.Action = reset ? MixAction.SmartBreak : MixAction.Connect;
				outMixArgs.InputPin = !reset ? needPin : null;
				pinView.CommunicateMatrixPin = needPin;
			}
		}

		/// <summary>
		/// Unstages every output that is not visible in the given layout pins. For example, a
		/// staged output whose layout entry has Visible false loses its marker and its
		/// CommutationArgs entry.
		/// </summary>
		private void ClearCommutationForPins(List<VisibleMatrixPin> filterPins) {
			foreach (MatrixPinItemView pinView in MatrixOutputPinItemViewList) {
				//Skip if already unset
				if (pinView.CommunicateMatrixPin == null)
					continue;

				MatrixPin outpPin = pinView.GetPin();
				//Just in case check out pin 
				if (outpPin == null)
					continue;

				if (filterPins.Exists(item => item.Id == outpPin.Id && item.Visible))
					continue;

				pinView.CommunicateMatrixPin = null;
				this.CommutationArgs.RemoveAll(item => item.ContainsPin(outpPin.Id, InputType.Output));
			}

			this.UpdateCommutationButtonState();
		}

		/// <summary>
		/// The left grid allows a single selection only, so the first selected row is the chosen
		/// input. An index outside the bound list yields null.
		/// </summary>
		private MatrixPin GetSelectedInputPin() {
			MatrixPin pinItem = null;

			if (MatrixGridViewLeft.SelectedRows.Count == 0)
				return pinItem;

			int index = MatrixGridViewLeft.SelectedRows[0].Index;
			if (MatrixInputPinItemViewList.Count <= index || index < 0)
				return pinItem;

			pinItem = MatrixInputPinItemViewList[index].GetPin();
			return pinItem;
		}

		/// <summary>
		/// Set or reset Active PFL.
		/// </summary>
		/// <param name="gridView"></param>
		/// <param name="pinItemsView"></param>
		private void SetPfl(DataGridView gridView, BindingListInvoked<MatrixPinItemView> pinItemsView) {
			if (gridView.SelectedRows.Count == 0)
				return;

			int rowIndex = gridView.SelectedRows[0].Index;
			if (pinItemsView.Count <= rowIndex || rowIndex < 0)
				return;

			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (matrixCTRL == null)
				return;

			MatrixPin dstPin = RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin;
			if (dstPin == null || (dstPin != null && string.IsNullOrEmpty(dstPin.Id))) {
				System.Windows.Forms.MessageBox.Show(Resources.PreListenNotSelected,
						Resources.Warning, System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			MatrixPinItemView pinView = pinItemsView[rowIndex];
			//reset 
			if (pinView.IsActivePfl()) {
				PflHelper.SetPfl(matrixCTRL, RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin, new MatrixPin());
				return;
			}

			//Set pfl
			PflHelper.SetPfl(matrixCTRL, RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin, pinView.GetPin());
		}

		/// <summary>
		/// Check CurrentPFL pin, if it's not present or it should be decativated - unset it.
		/// </summary>
		/// <param name="pins"></param>
		private void CheckPflChange(List<MatrixPin> pins) {
			// Keeps the current PFL only when the list has a pin with the same Id that carries the
			// Marked flag. In every other case it resets the active PFL and stores an empty
			// destination pin.
			var curPflPin = RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin;
			if (curPflPin == null)
				return;

			if (string.IsNullOrEmpty(curPflPin.Id))
				return;

			var pflPin = pins.FirstOrDefault(x => x.Id == curPflPin.Id && ((uint)(x.DefCapsFlags & PinDefaultCaps.Marked) == (uint)PinDefaultCaps.Marked));
			if (pflPin != null)
				return;

			PflHelper.ResetActivePfl(RouterMatrixManager.MatrixManager.ActiveMatrixControl);
			RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin = new MatrixPin();
		}

		/// <summary>
		/// Rebuilds both grids from scratch. Selection and scroll position are restored by row
		/// number and not by pin, and index 0 is the default when nothing was selected. The rebuilt
		/// rows have no staged markers, so callers reset CommutationArgs before calling this.
		/// </summary>
		private void SetSelectedFilter() {
			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (matrixCTRL == null) return;

			var matrixPinsList = matrixCTRL.GetMatrixConfig();

			List<MatrixPin> outputPins = matrixPinsList.FindAll(pin => pin.InputType == InputType.Output);
			List<MatrixPin> inputPins = matrixPinsList.FindAll(pin => pin.InputType == InputType.Input);

			if (this.SelectedMatrixLayoutItem != null) {
				this.ClearCommutationForPins(this.SelectedMatrixLayoutItem.VisiblePins);
			}

			//Save row indexes
			var leftSelectedRowIndex = (MatrixGridViewLeft.SelectedRows.Count > 0) ? MatrixGridViewLeft.SelectedRows[0].Index : 0;
			var rigthSelectedRowIndex = (MatrixGridViewRight.SelectedRows.Count > 0) ? MatrixGridViewRight.SelectedRows[0].Index : 0;
			var leftFirstVisibleRowIndex = DataGridViewHelper.GetFirstVisibleGridRow(this.MatrixGridViewLeft);
			var rightFirstVisibleRowIndex = DataGridViewHelper.GetFirstVisibleGridRow(this.MatrixGridViewRight);

			//Clear table and fill with the new data
			this.MatrixOutputPinItemViewList.Clear();
			this.MatrixInputPinItemViewList.Clear();

			this.UpdatePinItemsView(this.MatrixOutputPinItemViewList, outputPins);
			this.UpdatePinItemsView(this.MatrixInputPinItemViewList, inputPins);

			//Set start grid row
			DataGridViewHelper.SetStartVisibleGridRow(this.MatrixGridViewLeft, leftFirstVisibleRowIndex);
			DataGridViewHelper.SetStartVisibleGridRow(this.MatrixGridViewRight, rightFirstVisibleRowIndex);
			DataGridViewHelper.SelectRow(this.MatrixGridViewLeft, leftSelectedRowIndex);
			DataGridViewHelper.SelectRow(this.MatrixGridViewRight, rigthSelectedRowIndex);
		}

		/// <summary>
		/// Refuses pins with the CantReceive flag and shows a warning. It then asks for
		/// confirmation and sends a single state change. A protected pin is sent
		/// SetStatePinProtectedPin, and an unprotected pin is sent SetStatePinProtectedAll.
		/// </summary>
		private void SetPinProtected(DataGridView gridView, BindingListInvoked<MatrixPinItemView> pinItemsView) {
			if (gridView.SelectedRows.Count == 0)
				return;

			var rowIndex = gridView.SelectedRows[0].Index;
			if (pinItemsView.Count <= rowIndex || rowIndex < 0)
				return;


			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (matrixCTRL == null)
				return;

			MatrixPin selectedPin = pinItemsView[rowIndex].GetPin();
			if (selectedPin == null) 
				return;

			// check if the pin has PinDefaultCaps.CantReceive
			if((uint)(selectedPin.DefCapsFlags & PinDefaultCaps.CantReceive) == (uint)PinDefaultCaps.CantReceive)
				{
				MessageBox.Show(
					String.Format(Resources.BlockingUnavailable, selectedPin.UserName),
					Resources.Warning,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
				}

			String message = selectedPin.PinProtected ? Resources.ResetBlocking : Resources.SetBlocking;
			if(DialogResult.Cancel == MessageBox.Show(
			   String.Format(message, selectedPin.UserName),
			   Resources.QuestionStr,
			   MessageBoxButtons.OKCancel,
			   MessageBoxIcon.Question))
				{
				return;
				}

			List<MatrixStateArgs> trxPinsStates = new List<MatrixStateArgs>();
			MatrixStateArgs stateArgs = new MatrixStateArgs();

			stateArgs.MatrixPin = selectedPin;
			stateArgs.ActionBits = selectedPin.PinProtected ? StateActionBits.SetStatePinProtectedPin : StateActionBits.SetStatePinProtectedAll;
			trxPinsStates.Add(stateArgs);

			matrixCTRL.SetPinState(trxPinsStates);
		}

		/// <summary>
		/// Nothing is sent when ProtectedPinChecker rejects the batch.
		/// </summary>
		private void CommutationButton_Click(object sender, EventArgs e) {
			if (this.CommutationArgs.Count == 0)
				return;

			if (!this.CheckActiveMatrix())
				return;

			// If protection enabled, show message and return
			if (!ProtectedPinChecker.CheckProtectedPinInCommutation(
				RouterMatrixManager.MatrixManager.ActiveMatrixControl,
				this.CommutationArgs)) {
				return;
			}

			// MixArgsItems gets its own list but the same entry objects. Staged entries stay in
			// CommutationArgs after sending until the next config load clears them.
			this.MixArgsItems.Clear();
			this.MixArgsItems.AddRange(this.CommutationArgs);
			RouterMatrixManager.MatrixManager.ActiveMatrixControl.SetConnectRequest(this.MixArgsItems);
		}

		private void SelectPresetToolStripButton_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix()) {
				return;
			}
			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			// Offers the preset manager's items. Cancel or an empty selection ends the action
			// before the protection check.
			SelectValueForm form = new SelectValueForm(matrixCTRL.PresetManager.Items.Collections()) { ValuesName = Resources.PresetsList };
			if (System.Windows.Forms.DialogResult.Cancel == form.ShowDialog(this)) {
				return;
			}

			PresetItem presetItem = (PresetItem)form.SelectedObject;
			if (presetItem == null)
				return;

			// If protection enabled, show message and return
			if (!ProtectedPinChecker.CheckProtectedPinInPreset(matrixCTRL, presetItem)) {
				return;
			}

			// The item is marked Executing before it is handed to the manager.
			presetItem.State = ItemState.Executing;
			matrixCTRL.PresetManager.ExecuteItem(presetItem);
		}

		private void SetMacrosToolStripButton_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix()) {
				return;
			}

			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			// Same flow as presets, over the macros manager's items.
			SelectValueForm form = new SelectValueForm(matrixCTRL.MacrosManager.Items.Collections()) { ValuesName = Resources.MacrosList };
			if (System.Windows.Forms.DialogResult.Cancel == form.ShowDialog(this)) {
				return;
			}

			MacrosItem macroItem = (MacrosItem)form.SelectedObject;
			if (macroItem == null)
				return;

			// If protection enabled, show message and return
			if (!ProtectedPinChecker.CheckProtectedPinInMacros(matrixCTRL, macroItem)) {
				return;
			}

			macroItem.State = ItemState.Executing;
			matrixCTRL.MacrosManager.ExecuteItem(macroItem);
		}

		private void PresetsMenuItem_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix()) {
				return;
			}

			PresetSettings presetSetings = new PresetSettings(this, RouterMatrixManager.MatrixManager.ActiveMatrixControl);
			presetSetings.ShowDialog(this);
		}

		private void MasrosesMenuItem_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix())
				return;

			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			MacrosSettings macrosSetings = new MacrosSettings(this, matrixCTRL);
			macrosSetings.ShowDialog(this);
		}

		private void TemplatesMenuItem_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix())
				return;

			ScheduleTemplates templates = new ScheduleTemplates(this, RouterMatrixManager.MatrixManager.ActiveMatrixControl);
			templates.ShowDialog(this);
		}

		/// <summary>
		/// Check active matrix existance.
		/// </summary>
		/// <returns> true if active matrix avaliable.</returns>
		private bool CheckActiveMatrix() {
			if (RouterMatrixManager.MatrixManager.ActiveMatrixControl == null) {
				System.Windows.Forms.MessageBox.Show(Resources.NoActiveMatrix,
						Resources.Warning, System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Get first matrix configuration form configuration items. Assume that there is only one configuration in collection.
		/// </summary>
		/// <param name="matrix"></param>
		/// <returns></returns>
		private IMatrixConfiguration GetMatrixConfiguration(IMatrixControl matrix) {
			IMatrixConfiguration configItem = null;

			if(matrix == null)
				return configItem;

			if(matrix.ConfigManager.Items.Count == 0)
				return configItem;

			return matrix.ConfigManager.Items[0] as IMatrixConfiguration;
		}

		private void MatrixConfigutarionMenuItem_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix()) {
				return;
			}

			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			// Waits in AsyncRequestForm over the config manager, and Cancel aborts. The modal
			// editor then works on the first configuration's node. Only on success are the edited
			// values loaded back into the config and saved.
			AsyncRequestForm form = new AsyncRequestForm(matrixCTRL.ConfigManager);
			if (System.Windows.Forms.DialogResult.Cancel == form.ShowDialog(this)) {
				return;
			}

			IMatrixConfiguration config = this.GetMatrixConfiguration(matrixCTRL);
			IValueContainer eventCnt = EventManager.CreateDigiEvent();
			IValueContainer cfgStateNode = (this.PluginSite as IPluginSitePersist).GetSettingsNode(SettingsScope.Session);
			MatrixTypes.MatrixTypes matrixType = matrixCTRL.Status.Type;
			if (!MatrixConfigurator.Configurator.DoModalEdit(config.Node, eventCnt, cfgStateNode, matrixType)) {
				return;
			}

			(config as IDefaultItemLoadEvent).Load(eventCnt);
			matrixCTRL.ConfigManager.TrySaveItem(config);
		}

		private void LayoutToolStripItem_Click(object sender, EventArgs e) {
			if (!this.CheckActiveMatrix()) {
				return;
			}

			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			// Both the old and the new selection being null means nothing changed. Any other
			// outcome clears all staging and rebuilds the grids, and choosing no layout shows
			// every pin sorted by name again.
			var form = new AsyncRequestForm(matrixCTRL.MatrixLayoutManager);
			if (DialogResult.Cancel == form.ShowDialog(this)) {
				return;
			}

			MatrixLayoutFilterList layoutList = new MatrixLayoutFilterList(matrixCTRL);
			layoutList.ShowDialog(this);

			//Check if it was cancel and selection is nothing
			if (this.SelectedMatrixLayoutItem == null && layoutList.SelectedLayoutItem == null)
				return;

			//Creating new commutation map
			this.ResetCommutationMap();
			this.UpdateCommutationButtonState();

			//Filter pins
			this.SelectedMatrixLayoutItem = layoutList.SelectedLayoutItem;
			this.SetSelectedFilter();
		}

		/// <summary>
		/// Creates the settings object before the dialog opens, so it is persisted on save even if
		/// the dialog is cancelled.
		/// </summary>
		private void UserInterfaceToolStripItem_Click(object sender, EventArgs e) {
			if (this.UISettings == null) {
				this.UISettings = new MatrixUISettings(MatrixUISettingsId);
			}

			RouterManualUISettings uiSettingsForm = new RouterManualUISettings(this.UISettings);

			if (DialogResult.Cancel == uiSettingsForm.ShowDialog(this)) {
				return;
			}

			this.ApplyUISettings();
		}

		private void StatusBarToolStripMenuItem_Click(object sender, EventArgs e) {
			this.StatusBarStrip.Visible = !this.StatusBarStrip.Visible;
			this.StatusBarToolStripMenuItem.Checked = this.StatusBarStrip.Visible;
		}

		/// <summary>
		/// Both panels are detached and then re-added. AxiaToSynapse keeps the designer order with
		/// inputs in Panel1, and any other direction puts the outputs first.
		/// </summary>
		private void ApplyUISettings() {
			if (null == this.UISettings)
				return;

			//Detach controls
			this.CommutationMatrixSplitContainer.Panel1.Controls.Clear();
			this.CommutationMatrixSplitContainer.Panel2.Controls.Clear();

			//Reattach
			Panel leftPanel = (this.UISettings.ViewDirection == MainPanelViewDirection.AxiaToSynapse) ? this.LeftPanel : this.RightPanel;
			Panel rightPanel = (this.UISettings.ViewDirection == MainPanelViewDirection.AxiaToSynapse) ? this.RightPanel : this.LeftPanel;
			this.CommutationMatrixSplitContainer.Panel1.Controls.Add(leftPanel);
			this.CommutationMatrixSplitContainer.Panel2.Controls.Add(rightPanel);
		}

		/// <summary>
		/// Accepts only MatrixPin data from an input that is Online and not PinDisabled. The target
		/// row must exist, pass IsPinDisabled, be online and not be audio-disabled. e.X and e.Y are
		/// screen coordinates, which is why PointToClient is called before HitTest.
		/// </summary>
		private void OnRightGridDragOver(object sender, DragEventArgs e) {
			MatrixPin pin = e.Data.GetData(typeof(MatrixPin)) as MatrixPin;
			if (pin == null) {
				e.Effect = DragDropEffects.None;
				return;
			}

			// Pin disabled?
			if (pin.OperationState != AudioPinOpState.Online || pin.PinDisabled) {
				e.Effect = DragDropEffects.None;
				return;
			}

			Point clientPoint = new Point(e.X, e.Y);
			Point gridCoord = this.MatrixGridViewRight.PointToClient(clientPoint);
			DataGridView.HitTestInfo htInfo = this.MatrixGridViewRight.HitTest(gridCoord.X, gridCoord.Y);

			if (MatrixOutputPinItemViewList.Count <= htInfo.RowIndex || htInfo.RowIndex < 0) {
				e.Effect = DragDropEffects.None;
				return;
			}

			MatrixPinItemView pinItem = this.MatrixOutputPinItemViewList[htInfo.RowIndex];
			if (pinItem.IsPinDisabled()) {
				e.Effect = DragDropEffects.None;
				return;
			}
			if (!pinItem.IsPinOnline()) {
				e.Effect = DragDropEffects.None;
				return;
			}

			if (pinItem.IsAudioPinStateDisabled()) {
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Drop is delivered only where DragOver left an effect other than None. It stages the
		/// dragged input for the output row under the cursor, then repaints that row and updates
		/// the button.
		/// </summary>
		private void OnRightGridDragDrop(object sender, DragEventArgs e) {
			MatrixPin pin = e.Data.GetData(typeof(MatrixPin)) as MatrixPin;
			if (pin == null)
				return;

			Point currentPoint = new Point(e.X, e.Y);
			Point clientPoint = this.MatrixGridViewRight.PointToClient(currentPoint);
			DataGridView.HitTestInfo htInfo = this.MatrixGridViewRight.HitTest(clientPoint.X, clientPoint.Y);

			if (MatrixOutputPinItemViewList.Count <= htInfo.RowIndex || htInfo.RowIndex < 0)
				return;

			MatrixPinItemView pinItem = MatrixOutputPinItemViewList[htInfo.RowIndex];
			if (pinItem == null)
				return;

			this.UpdateCommitationPin(pinItem, pin);
			this.MatrixOutputPinItemViewList.ResetItem(htInfo.RowIndex);
			this.UpdateCommutationButtonState();

		}

		/// <summary>
		/// Dragging starts only with the left button held over a data row and a selected input. It
		/// drags a clone of the selected pin, so the staged entry does not hold the live list
		/// object.
		/// </summary>
		private void OnLeftGridMouseMove(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left) {
				return;
			}

			System.Windows.Forms.DataGridView.HitTestInfo htInfo = this.MatrixGridViewLeft.HitTest(e.X, e.Y);
			if (htInfo.Type == DataGridViewHitTestType.None || htInfo.Type == DataGridViewHitTestType.ColumnHeader || htInfo.Type == DataGridViewHitTestType.TopLeftHeader)
				return;

			if (MatrixGridViewLeft.SelectedRows.Count == 0) {
				this.MatrixGridViewLeft.AllowDrop = false;
				return;
			}

			this.MatrixGridViewLeft.AllowDrop = true;

			int rowIndex = MatrixGridViewLeft.SelectedRows[0].Index;
			if (MatrixInputPinItemViewList.Count <= rowIndex || rowIndex < 0)
				return;

			MatrixPinItemView pinItemSource = MatrixInputPinItemViewList[rowIndex];
			if (pinItemSource == null)
				return;

			MatrixGridViewLeft.DoDragDrop(pinItemSource.GetPin().Clone(), DragDropEffects.Move);
		}

		/// <summary>
		/// The left grid accepts entry, but DragOver sets None, so a drop onto the input grid has
		/// no effect.
		/// </summary>
		private void OnLeftGridDragEnter(object sender, DragEventArgs e) {
			e.Effect = e.AllowedEffect;
		}

		private void OnLeftGridDragOver(object sender, DragEventArgs e) {
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// A right click on an unselected row replaces the selection. A right click on an already
		/// selected row keeps the multi-selection, so the menu actions apply to all selected
		/// outputs. The menu is prepared for every button.
		/// </summary>
		private void OnRightGridMouseDown(object sender, MouseEventArgs e) {
			System.Windows.Forms.DataGridView.HitTestInfo htInfo = this.MatrixGridViewRight.HitTest(e.X, e.Y);

			//Make new selection when right button pressed
			if (e.Button == MouseButtons.Right) {
				if (htInfo.RowIndex >= 0 && MatrixGridViewRight.Rows.Count > htInfo.RowIndex) {
					if (!MatrixGridViewRight.Rows[htInfo.RowIndex].Selected) {
						MatrixGridViewRight.ClearSelection();
						DataGridViewHelper.SelectRow(MatrixGridViewRight, htInfo.RowIndex);
					}
				}
			}

			this.PrepareContextMenuForRightGrid(htInfo.RowIndex);
		}

		/// <summary>
		/// Prepare right grid context menu.
		/// </summary>
		/// <param name="rowIndex"></param>
		private void PrepareContextMenuForRightGrid(int rowIndex) {
			///Default values
			this.ClearSelectedInputMenuItem.Enabled = false;
			this.ResetCommutationMenuItem.Enabled = false;
			this.CommutateWithInputMenuItem.Visible = false;
			this.SetPflRightMenuItem.Enabled = (MatrixGridViewRight.SelectedRows.Count == 1);
			this.SetPinProtectedRightMenuItem.Enabled = (MatrixGridViewRight.SelectedRows.Count == 1);

			MatrixPin inPin = this.GetSelectedInputPin();
			if (MatrixOutputPinItemViewList.Count <= rowIndex || rowIndex < 0)
				return;


			MatrixPinItemView pinItem = MatrixOutputPinItemViewList[rowIndex];
			MatrixPin outPin = pinItem.GetPin(); 
			if (outPin == null)
				return;
			
			this.SetPinProtectedRightMenuItem.Text = !outPin.PinProtected ? Resources.Apply_PinProtected : Resources.Reset_PinProtected;
			this.SetPflRightMenuItem.Text = (!pinItem.IsActivePfl()) ? Resources.Apply_Prelisten : Resources.Reset_Prelisten;

			if (pinItem.IsPinDisabled())
				return;

			// "Clear" needs a staged pin, "Reset" needs a live connection, and "Connect" needs a
			// selected input. The Connect text names that input.
			this.ClearSelectedInputMenuItem.Enabled = pinItem.CommunicateMatrixPin != null;
			this.ResetCommutationMenuItem.Enabled = pinItem.GetInputPin() != null;

			this.CommutateWithInputMenuItem.Visible = inPin != null;
			if (inPin != null) {
				this.CommutateWithInputMenuItem.Text = String.Format(Resources.ConnectWithInput, inPin.UserName);
			}
		}

		/// <summary>
		/// Stages a break for each selected output. The placeholder pin carries Resources.Reset as
		/// its name, so the staged column shows that text.
		/// </summary>
		private void ResetCommutationMenuItem_Click(object sender, EventArgs e) {
			if (this.MatrixGridViewRight.SelectedRows.Count == 0) {
				return;
			}

			int cnt = MatrixGridViewRight.SelectedRows.Count;
			for (int i = 0; i < cnt; ++i) {
				int rowIndex = MatrixGridViewRight.SelectedRows[i].Index;
				if (MatrixOutputPinItemViewList.Count <= rowIndex || rowIndex < 0)
					continue;

				MatrixPinItemView pinItem = MatrixOutputPinItemViewList[rowIndex];
				FakeMatrixPin fakePin = new FakeMatrixPin(this.FakeMatrixPinId, Resources.Reset);
				this.UpdateCommitationPin(pinItem, fakePin);
				this.MatrixOutputPinItemViewList.ResetItem(rowIndex);
			}

			this.UpdateCommutationButtonState();
		}

		/// <summary>
		/// Removes staging from each selected output. Disabled outputs are left untouched by
		/// UpdateCommitationPin.
		/// </summary>
		private void ClearSelectedInputMenuItem_Click(object sender, EventArgs e) {
			if (this.MatrixGridViewRight.SelectedRows.Count == 0) {
				return;
			}

			int cnt = MatrixGridViewRight.SelectedRows.Count;
			for (int i = 0; i < cnt; ++i) {
				int rowIndex = MatrixGridViewRight.SelectedRows[i].Index;
				if (MatrixOutputPinItemViewList.Count <= rowIndex || rowIndex < 0)
					continue;

				MatrixPinItemView pinItem = MatrixOutputPinItemViewList[rowIndex];
				this.UpdateCommitationPin(pinItem, null);
				this.MatrixOutputPinItemViewList.ResetItem(rowIndex);
			}

			this.UpdateCommutationButtonState();
		}

		/// <summary>
		/// Stages the single selected input on every selected output row.
		/// </summary>
		private void CommutateWithInputMenuItem_Click(object sender, EventArgs e) {
			if (this.MatrixGridViewRight.SelectedRows.Count == 0) {
				return;
			}

			MatrixPin inPin = this.GetSelectedInputPin();
			if (inPin == null)
				return;

			int cnt = MatrixGridViewRight.SelectedRows.Count;
			for (int i = 0; i < cnt; ++i) {
				int rowIndex = MatrixGridViewRight.SelectedRows[i].Index;
				if (MatrixOutputPinItemViewList.Count <= rowIndex || rowIndex < 0)
					continue;

				MatrixPinItemView pinItem = MatrixOutputPinItemViewList[rowIndex];
				this.UpdateCommitationPin(pinItem, inPin);
				this.MatrixOutputPinItemViewList.ResetItem(rowIndex);
			}

			this.UpdateCommutationButtonState();
		}

		/// <summary>
		/// Set or reset Active PFL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetPflRightMenuItem_Click(object sender, EventArgs e) {
			this.SetPfl(MatrixGridViewRight, this.MatrixOutputPinItemViewList);
		}

		private void SetPinProtectedRightMenuItem_Click(object sender, EventArgs e) {
			this.SetPinProtected(MatrixGridViewRight, this.MatrixOutputPinItemViewList);
		}

		/// <summary>
		/// Prepare left grid context menu.
		/// </summary>
		/// <param name="rowIndex"></param>
		private void PrepareContextMenuForLeftGrid(int rowIndex) {
			///Default values
			this.SetPflLeftMenuItem.Enabled = false;
			// Both items stay disabled unless the row index points into the input list.
			this.ShowInputsListMenuItem.Enabled = false;

			if (MatrixInputPinItemViewList.Count <= rowIndex || rowIndex < 0)
				return;

			this.SetPflLeftMenuItem.Enabled = true;
			this.ShowInputsListMenuItem.Enabled = true;

			MatrixPinItemView pinItem = MatrixInputPinItemViewList[rowIndex];

			this.SetPflLeftMenuItem.Text = (!pinItem.IsActivePfl()) ? Resources.Apply_Prelisten : Resources.Reset_Prelisten;

			MatrixPin matrixPin = pinItem.GetPin();
			this.SetPinProtectedRightMenuItem.Text = !matrixPin.PinProtected ? Resources.Apply_PinProtected : Resources.Reset_PinProtected;
		}

		/// <summary>
		/// Set or reset Active PFL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetPflLeftMenuItem_Click(object sender, EventArgs e) {
			this.SetPfl(MatrixGridViewLeft, this.MatrixInputPinItemViewList);
		}

		private void ShowInputsListMenuItem_Click(object sender, EventArgs e) {
			if (this.MatrixGridViewLeft.SelectedRows.Count == 0) {
				return;
			}

			var rowIndex = MatrixGridViewLeft.SelectedRows[0].Index;
			if (MatrixInputPinItemViewList.Count <= rowIndex || rowIndex < 0)
				return;


			// Turns the comma-joined list into one name per line for the dialog.
			string resulst = MatrixInputPinItemViewList[rowIndex].OutputNameList.Replace(@", ", "\r\n");
			StaticFieldView staticFieldForm = new StaticFieldView(resulst) { Text = Resources.OutputsList };
			staticFieldForm.ShowDialog();
		}
		#endregion

		#region Queued events implementation

		private void OnMatrixStateConnectedEvent() {
			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (matrixCTRL == null) {
				this.StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
				return;
			}

			// Each handler is removed before it is added, so repeated Connected states do not
			// subscribe it twice.
			matrixCTRL.PflManager.OnReplyValue -= new ReplyEvent(OnPflReplyValue);
			matrixCTRL.PflManager.OnReplyValue += new ReplyEvent(OnPflReplyValue);
			matrixCTRL.PflManager.OnReplyItemsLoaded -= new CustomItemEvent(OnPflReplyItemsLoaded);
			matrixCTRL.PflManager.OnReplyItemsLoaded += new CustomItemEvent(OnPflReplyItemsLoaded);
			matrixCTRL.MatrixLayoutManager.OnReplyItemsLoaded -= new CustomItemEvent(OnReplyLayoutItemsLoaded);
			matrixCTRL.MatrixLayoutManager.OnReplyItemsLoaded += new CustomItemEvent(OnReplyLayoutItemsLoaded);
			this.ConnectedMatrixType = matrixCTRL.Settings.ActiveMatrixType;
			// Requests layouts and config. Their replies come back as LayoutItemsLoaded and
			// ConfigLoaded states. The type name is shown only when the status reports true.
			matrixCTRL.MatrixLayoutManager.LoadItems();
			matrixCTRL.GetConfigRequest();
			var matrixTypeStr = string.Empty;
			if (matrixCTRL.Status.Status) {
				if (matrixCTRL.Status.Type == MatrixTypes.MatrixTypes.Axia) {
					matrixTypeStr = Constants.Axia;
				} else if (matrixCTRL.Status.Type == MatrixTypes.MatrixTypes.Synapse) {
					matrixTypeStr = Constants.Synapse;
				}
			}

			this.MatrixStatusView.ChangeActiveMatrixStatus(this.MatrixToolStripStatusLabel, this.ConnectedMatrixType,
				matrixTypeStr);
		}

		/// <summary>
		/// Empties both grids and shows the disconnected status. Staging is not touched here; the
		/// next config load resets it.
		/// </summary>
		private void OnMatrixStateDisconnectedEvent() {
			this.MatrixOutputPinItemViewList.Clear();
			this.MatrixInputPinItemViewList.Clear();
			this.ConnectedMatrixType = ActiveMatrixType.None;
			this.MatrixStatusView.ChangeActiveMatrixStatus(this.MatrixToolStripStatusLabel, this.ConnectedMatrixType, string.Empty);
		}

		private void OnMatrixStateConfigLoadedEvent() {
			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (matrixCTRL == null) {
				this.StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
				return;
			}

			// The order matters: staging is cleared before the grids are rebuilt, the sent batch
			// is dropped, and then the button and the PFL destination are rechecked.
			List<MatrixPin> inputPins = matrixCTRL.GetMatrixConfig().FindAll(pin => pin.InputType == InputType.Output);
			this.ResetCommutationMap();
			this.SetSelectedFilter();
			this.OnMatrixConnectRestoreCommunication();
			this.UpdateCommutationButtonState();

			this.CheckPflChange(inputPins);
		}

		private void OnMatrixPflItemsLoadedEvent() {
			// Repaint only; the PFL images are recomputed from PflStateImage during painting.
			MatrixGridViewLeft.Invalidate();
			MatrixGridViewRight.Invalidate();
		}

		/// <summary>
		/// Picks the first layout flagged Active, or none. The grids are not refiltered here; the
		/// choice takes effect the next time SetSelectedFilter runs, for example on config load.
		/// </summary>
		private void OnMatrixLayoutItemsLoadedEvent() {
			IMatrixControl matrixCTRL = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
			if (null == matrixCTRL)
				return;

			//Find active layout items
			this.SelectedMatrixLayoutItem = null;
			foreach (ICustomItem item in matrixCTRL.MatrixLayoutManager.Items) {
				IMatrixLayoutItem layoutItem = item as IMatrixLayoutItem;
				if (layoutItem != null && layoutItem.Active) {
					this.SelectedMatrixLayoutItem = layoutItem;
					break;
				}
			}
		}
		#endregion

		/// <summary>
		/// A ColumnIndex of -1 means the click was on a row header and is ignored. Only clicks in
		/// the PFL column toggle PFL.
		/// </summary>
		private void OnRightGridCellClick(object sender, DataGridViewCellEventArgs e) {
			if (this.MatrixGridViewRight.Columns.Count <= e.ColumnIndex || e.ColumnIndex < 0)
				return;

			if (this.MatrixGridViewRight.Columns[e.ColumnIndex].Name == this.pflRightCol.Name) {
				this.SetPfl(MatrixGridViewRight, this.MatrixOutputPinItemViewList);
			}
		}

		private void OnLeftGridCellClick(object sender, DataGridViewCellEventArgs e) {
			if (this.MatrixGridViewLeft.Columns.Count <= e.ColumnIndex || e.ColumnIndex < 0)
				return;

			if (this.MatrixGridViewLeft.Columns[e.ColumnIndex].Name == this.pflLeftColumn.Name) {
				this.SetPfl(MatrixGridViewLeft, this.MatrixInputPinItemViewList);
			}
		}

		/// <summary>
		/// Disabled outputs get the gray look first. The offline check runs second, so its red
		/// selection wins on rows that are both disabled and offline.
		/// </summary>
		private void OnRightGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			HighlightDisableCommutationPin(this.MatrixOutputPinItemViewList, e);
			HighlightOfflinePin(this.MatrixOutputPinItemViewList, e);
		}

		/// <summary>
		/// Every left-grid cell gets the gray selection and light background. The offline check
		/// then recolors offline rows red.
		/// </summary>
		private void OnLeftGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			HighlightDisable(e);
			HighlightOfflinePin(this.MatrixInputPinItemViewList, e);
		}

		/// <summary>
		/// Guards against header rows (-1) and indexes past the list, which can occur while the
		/// list is being rebuilt.
		/// </summary>
		private void HighlightOfflinePin(BindingListInvoked<MatrixPinItemView> pinsList, DataGridViewCellFormattingEventArgs e) {
			if (0 == pinsList.Count)
				return;

			if (-1 == e.RowIndex)
				return;

			if (pinsList.Count <= e.RowIndex)
				return;

			MatrixPinItemView item = pinsList[e.RowIndex];
			if (!item.IsPinOnline() || item.IsAudioPinStateDisabled()) {
				e.CellStyle.ForeColor = System.Drawing.Color.Red;
				e.CellStyle.SelectionBackColor = System.Drawing.Color.Red;
				e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
			}
		}

		private void HighlightDisableCommutationPin(BindingListInvoked<MatrixPinItemView> pinsList, DataGridViewCellFormattingEventArgs e) {
			if (0 == pinsList.Count)
				return;

			if (-1 == e.RowIndex)
				return;

			if (pinsList.Count <= e.RowIndex)
				return;

			if (!pinsList[e.RowIndex].IsPinDisabled())
				return;

			HighlightDisable(e);
		}

		private void HighlightDisable(DataGridViewCellFormattingEventArgs e) {
			e.CellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(120, 120, 120);
			e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
			e.CellStyle.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
		}

		private void OnRightGridKeyDown(object sender, KeyEventArgs e) {
			//Key 'Space' sets or resets PFL
			if (e.KeyCode == Keys.Space) {
				this.SetPfl(MatrixGridViewRight, this.MatrixOutputPinItemViewList);
			}
		}

		private void OnLeftGridKeyDown(object sender, KeyEventArgs e) {
			//Key 'Space' sets or resets PFL
			if (e.KeyCode == Keys.Space) {
				this.SetPfl(MatrixGridViewLeft, this.MatrixInputPinItemViewList);
			}
		}

		private void OnTimerUIUpdate(object sender, EventArgs e) {
			this.StateQueue.CheckQueueState();
		}

		#region PinItem to List sorting. v 1.5.1.38
		/// <summary>
		/// A null pin on either side compares as equal. Otherwise the order is the
		/// culture-sensitive CompareTo of the user names.
		/// </summary>
		private class SortMatrixPinViewByName : IComparer<MatrixPinItemView> {
			public SortMatrixPinViewByName() { }
			int IComparer<MatrixPinItemView>.Compare(MatrixPinItemView itemView1, MatrixPinItemView itemView2) {
				MatrixPin item1 = itemView1.GetPin();
				MatrixPin item2 = itemView2.GetPin();

				if (item1 == null || item2 == null)
					return 0;

				return item1.UserName.CompareTo(item2.UserName);
			}
		}

		private class SortMatrixPinByName : IComparer<MatrixPin> {
			public SortMatrixPinByName() { }
			int IComparer<MatrixPin>.Compare(MatrixPin item1, MatrixPin item2) {
				if (item1 == null || item2 == null)
					return 0;

				return item1.UserName.CompareTo(item2.UserName);
			}
		}

		/// <summary>
		/// Sort keys keyed by the columns' DataPropertyName. It is filled lazily on first use by
		/// GetComparer.
		/// </summary>
		private Dictionary<string, Func<MatrixPinItemView, IComparable>> comparers = new Dictionary<string, Func<MatrixPinItemView, IComparable>>();

		private void RegisterComparers() {
			comparers["UserName"] = p => p.UserName;
			comparers["OutputNameList"] = p => p.OutputNameList;
			comparers["CommunicatePin"] = p => p.CommunicatePin;
			comparers["MatrixMix"] = p => p.MatrixMix;
		}

		/// <summary>
		/// Returns null for properties without a key, such as the image columns, and the header
		/// click then does nothing.
		/// </summary>
		private Func<MatrixPinItemView, IComparable> GetComparer(string prop_name) {
			if (comparers.Count == 0) RegisterComparers();

			Func<MatrixPinItemView, IComparable> res = null;
			comparers.TryGetValue(prop_name, out res);
			return res;
		}

		/// <summary>
		/// Only Programmatic columns sort. The first click sorts ascending and later clicks
		/// alternate direction. The glyphs of the other columns are cleared first, so only the
		/// sorted column shows one.
		/// </summary>
		private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			// 1. prepare data
			DataGridViewEx dg = sender as DataGridViewEx;
			if (dg == null) return;
			DataGridViewColumn sortedCol = dg.Columns[e.ColumnIndex];
			if (sortedCol.SortMode != DataGridViewColumnSortMode.Programmatic) return;

			// 2. clean sort indicators
			foreach (DataGridViewColumn col in dg.Columns) {
				if (col != sortedCol) col.HeaderCell.SortGlyphDirection = SortOrder.None;
			}

			BindingListInvoked<MatrixPinItemView> bind_list = dg.DataSource as BindingListInvoked<MatrixPinItemView>;
			if (bind_list == null) return;
			Func<MatrixPinItemView, IComparable> comparer = GetComparer(sortedCol.DataPropertyName);
			if (comparer == null) return;

			// 3. do sorting
			if (sortedCol.HeaderCell.SortGlyphDirection == SortOrder.Ascending) {
				bind_list.SortEx(comparer, false);
				sortedCol.HeaderCell.SortGlyphDirection = SortOrder.Descending;
			} else {
				bind_list.SortEx(comparer, true);
				sortedCol.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
			}
		}


		#endregion



	}
}	
