/*
 * Hosts a Windows Forms panel where an operator switches cameras, toggles automatic/manual and
 * remote modes, picks presets and plays clips through a RemoteControlManager. The host calls
 * SetSite first, which loads settings, subscribes to the manager and builds the camera and clip
 * buttons. ConfigFinished then activates the manager, and Shutdown deactivates it and saves
 * settings. User actions build a UsingCamera from the manager's current one, overwrite the fields
 * this panel owns and assign it back. Manager notifications only queue UpdateEvent values, which a
 * form timer drains on the UI thread; shortcuts from settings reach the nested extender through a
 * static list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;

using Solrovan.Plugins;
using Solrovan.Actions;
using Solrovan.Unisex;
using Solrovan.Sys;
using Solrovan.Helpers;

using Solrovan.ManCamSystem.RemoteControl.Managers;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.CmnForms;

namespace Solrovan.ManCamSystem.RemoteControl
{
	/// <summary>
	/// Serves as both the hosted window and the remote-control endpoint; the three mode flags below
	/// mirror the manager state this panel last sent or received.
	/// </summary>
	[NetHelpers.Localized.LocalizedDisplayName("Str_RemoteControlPlugin", typeof(Solrovan.ManCamSystem.Properties.Resources))]
	[LocalizedDescription("Str_RemoteControlDescription", typeof(Solrovan.ManCamSystem.Properties.Resources))]
	[LocalizedHelpURI("Str_RemoteControlUrlHelp", typeof(Solrovan.ManCamSystem.Properties.Resources))]
	[LocalizedCategory("txt_Cameras_Management_System", typeof(D3API.Common.Properties.Resources))]
	public class RemoteControlPlugin : UserControl, IBasePlugin, IWindowPlugin, IConfigMember, IConfigPart, IRemoteControl
	{
		private IPluginSite						PluginSite;

		/// <summary>
		/// Created with the control but only started when ConfigFinished passes it the Settings
		/// loaded in SetSite.
		/// </summary>
		private RemoteControlManager			RemoteControlMan = new RemoteControlManager();
		/// <summary>
		/// Null until SetSite runs; layout, clip buttons, the menu dialogs and Shutdown all read
		/// it.
		/// </summary>
		private RemoteControlManagerSettings	Settings;

		/// <summary>
		/// Local copies of the flags written into every UsingCamera this control builds; all start
		/// true, matching the green highlights SetSite paints. AutomaticMode is also overwritten by
		/// each manager notification.
		/// </summary>
		private bool							AutomaticMode = true;
		private bool							RemoteMode = true;
		private bool							AutoCameraCtrl = true;

		private List<PhysDevice>				PhysDeviceList = new List<PhysDevice>();
		/// <summary>
		/// Queue between manager callbacks and the UI: callbacks push, OnTimerTick pops; None is
		/// the value the manager is constructed with.
		/// </summary>
		private UIEventManager<UpdateEvent>		EventManager = new UIEventManager<UpdateEvent>(UpdateEvent.None);

		/// <summary>
		/// Deferred UI work items; OnTimerTick does nothing for None.
		/// </summary>
		public enum UpdateEvent
		{
			None,
			RedrawControlButtons,
			CmnViewResize,
			ChangeCmnViewState,
		}

		//-----------------------------------------------------------------------------
		//Constructor, Initializer.

		/*
		* ManCamSystem.RemoteControl.RemoteControlPlugin
		*/
		public RemoteControlPlugin()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only parents the control into the host window; if that throws, the exception is logged
		/// and false tells the host creation failed.
		/// </summary>
		public bool Initialize(object parentWnd, string dbConnectionString , int userId, int culture)
		{
			try
			{
				WindowRelator.SetParent(this, parentWnd);
			}
			catch (Exception ex)
			{
				SendException("Component initialization error", ex);
				return false;
			}
			// success
			return true;
		}

		public void SetSize(int width, int height)
		{
			this.Size = new Size(width, height);
		}

		public string GetVersion()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Writes the message, exception text and stack trace as one error log entry.
		/// </summary>
		private void SendException(string message, Exception exception)
		{
			DebugLog.DoDbgLog("CameraManagerPlugin", "MSG",
						string.Format(message + ":" + " {0}\n{1}", exception.Message, exception.StackTrace),
						EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
		}

		/// <summary>
		/// Order matters: Settings must be loaded before the clip buttons and shortcut list are
		/// built from it. The initial green highlights and the disabled preset list and titration
		/// button match the three flags starting true.
		/// </summary>
		public void SetSite(IPluginSite environment)
		{
			this.PluginSite = environment;

			Sys.DebugLog.Register("ManCamSystem", Solrovan.ManCamSystem.Properties.Resources.Str_DebugLogUserName, true);

			// If the plugin manager lacks the lifetime-events interface, this is asserted and
			// logged and setup continues without the shutdown hook.
			if (AppLifeTimeEvents != null)
			{
				AppLifeTimeEvents.ApplicationShutdownBegins += ApplicationShutdownBegins;
			}
			else
			{
				DigiException.AssertAndLog("SolrovanEnvironment.PluginManagerImpl can not implement interface "
										   + typeof(IApplicationLifetimeEvents).Name);
			}

			Settings = new RemoteControlManagerSettings((IPluginSitePersist)environment);
			Settings.Load(this);

			RemoteControlMan.OnUpdateUsingCameraEventHandler += OnUpdateUsingCameraEventHandler;
			CreateControlButtons();
			OnChangeActiveButton(AutomaticModeBtn, Color.LightGreen);
			OnChangeActiveButton(RemoteCtrlOnBtn, Color.LightGreen);
			OnChangeActiveButton(VaddioCamControlButton, Color.LightGreen);
			OnChangeControlState(PresetsComboBox, !this.AutomaticMode);
			OnChangeControlState(PlayTitrationBtn, !this.AutomaticMode);

			// Static so HotKeysExtender can read it without an instance; it stays null until
			// SetSite runs.
			ShortcutsList = Settings.ShutcutsManager.Shortcuts;
			CreateClipControlButtons();
		}

		/// <summary>
		/// Only detaches itself from the shutdown event so the event source no longer references
		/// this control.
		/// </summary>
		private void ApplicationShutdownBegins()
		{
			if (AppLifeTimeEvents != null)
			{
				AppLifeTimeEvents.ApplicationShutdownBegins -= ApplicationShutdownBegins;
			}
		}

		/// <summary>
		/// Reverses SetSite and ConfigFinished: stop the manager, persist settings, then detach
		/// from manager notifications.
		/// </summary>
		public void Shutdown()
		{
			RemoteControlMan.Deactivate();
			Settings.Save();
			RemoteControlMan.OnUpdateUsingCameraEventHandler -= OnUpdateUsingCameraEventHandler;
			this.PluginSite = null;
		}

		public bool CreateChildWnd(object parent_window)
		{
			// Supplies the connection string and culture from the system configuration and a user
			// id of 0.
			return this.Initialize(parent_window, Sys.MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_TYPE_D3NPF), 0, Sys.Configuration.GetCurrentCulture());
		}

		public void SetWindowPosSize(int x, int y, int cx, int cy)
		{
			this.SetBounds(x, y, cx, cy);
		}

		public bool CanDestroyWindow()
		{
			return true;
		}

		public void DestroyWindow()
		{
			this.Dispose();
		}

		public bool ProcessConfig(string[] strings)
		{
			return true;
		}

		/// <summary>
		/// Activation waits until configuration is finished, so the manager starts with the
		/// Settings loaded in SetSite.
		/// </summary>
		public void ConfigFinished()
		{
			RemoteControlMan.Activate(Settings);
		}

		/// <summary>
		/// Null when the plugin manager does not implement the lifetime-events interface; both
		/// callers check for that.
		/// </summary>
		private IApplicationLifetimeEvents AppLifeTimeEvents
		{
			get { return SolrovanEnvironment.PluginManagerImpl as IApplicationLifetimeEvents; }
		}

		//-----------------------------------------------------------------------------
		//Updater.

		private void CreateControlButtons()
		{
			OnRedrawControlButtons(ControlButtonsPanel);
		}

		private void CreateClipControlButtons()
		{
			// Without a movie action manager, existing clip buttons are left as they are.
			if (Settings.MovieActionManager == null)
			{
				return;
			}

			// Click handlers are removed before clearing so the discarded buttons no longer
			// reference this control.
			foreach (Control ctrl in ClipControlButtonsPanel.Controls)
			{
				if (ctrl is Button)
				{
					Button btn = (Button)ctrl;
					if (btn != null)
					{
						btn.Click -= OnPlayMovieClip;
					}
				}
			}

			ClipControlButtonsPanel.Controls.Clear();
			foreach (var actionPlay in Settings.MovieActionManager.MovieActionPlayList)
			{
				// Only actions flagged UseAction get a button; the action itself rides in Tag for
				// OnPlayMovieClip.
				if (actionPlay.UseAction)
				{
					Button btn = new Button();
					btn.Text = actionPlay.UserName;
					btn.Click += OnPlayMovieClip;
					btn.Tag = actionPlay;
					ClipControlButtonsPanel.Controls.Add(btn);
				}
			}
		}

		private void RedrawControlButtons(GroupBox controlsBox)
		{			
			foreach (Control ctrl in controlsBox.Controls)
			{
				if (ctrl is Button)
				{
					Button btn = (Button)ctrl;
					if (btn != null)
					{
						btn.Click -= OnChangeCamera;
					}
				}
			}

			controlsBox.Controls.Clear();
			// One button per virtual device, created hidden; OnControlSizeChanged later sizes,
			// places and shows them, which is why RedrawControlButtons and CmnViewResize are
			// queued together.
			foreach (VideoDevice device in RemoteControlMan.VirtualDevices)
			{
				Button btn = new Button();
				btn.Text = device.Name;
				btn.Click += OnChangeCamera;
				btn.Tag = device;
				btn.Visible = false;
				controlsBox.Controls.Add(btn);
			}
		}

		/// <summary>
		/// Marshals onto the UI thread with a blocking Invoke when called from another thread; the
		/// other On... wrappers below follow the same pattern.
		/// </summary>
		private void OnRedrawControlButtons(GroupBox controlsBox)
		{
			if (controlsBox.InvokeRequired)
			{
				RedrawControlButtonsCallback d = new RedrawControlButtonsCallback(RedrawControlButtons);
				controlsBox.Invoke(d, new object[] { controlsBox });
			}
			else
			{
				RedrawControlButtons(controlsBox);
			}
		}

		private delegate void RedrawControlButtonsCallback(GroupBox controlsBox);

		private void ChangeActiveButton(Button btn, Color backColor)
		{
			btn.BackColor = backColor;
		}

		private void OnChangeActiveButton(Button btn, Color backColor)
		{
			if (btn.InvokeRequired)
			{
				ChangeActiveButtonCallback d = new ChangeActiveButtonCallback(ChangeActiveButton);
				btn.Invoke(d, new object[] { btn, backColor });
			}
			else
			{
				ChangeActiveButton(btn, backColor);
			}
		}

		private delegate void ChangeActiveButtonCallback(Button btn, Color backColor);

		/// <summary>
		/// Skips rebinding when the item count and selected id are unchanged: three old items with
		/// "B" selected and three new items with active "B" return here. Only Count is compared,
		/// not item contents.
		/// </summary>
		private void ChangePresetItems(List<ICustomItem> items, string activeItem)
		{
			List<ICustomItem> oldItems = (List<ICustomItem>)PresetsComboBox.DataSource;
			if (oldItems != null && oldItems.Count == items.Count && (string)PresetsComboBox.SelectedValue == activeItem)
			{
				return;
			}

			// Detached while the data source and selection change, so the programmatic selection
			// does not run OnPresetChanged and push a UsingCamera back to the manager.
			PresetsComboBox.SelectedIndexChanged -= OnPresetChanged;

			PresetsComboBox.DataSource = items;
			PresetsComboBox.DisplayMember = "Name";
			PresetsComboBox.ValueMember = "Id";
			// Setting SelectedValue is skipped for an empty list.
			if (items.Count > 0)
			{
				PresetsComboBox.SelectedValue = activeItem;
			}

			PresetsComboBox.SelectedIndexChanged += OnPresetChanged;
		}

		private delegate void ChangeRuleItemsCallback(List<ICustomItem> items, string activeItem);

		private void ChangeControlState(Control ctrl, bool enable)
		{
			ctrl.Enabled = enable;
		}

		private void OnChangeControlState(Control ctrl, bool enable)
		{
			if (ctrl.InvokeRequired)
			{
				ChangeControlStateCallback d = new ChangeControlStateCallback(ChangeControlState);
				ctrl.Invoke(d, new object[] { ctrl, enable });
			}
			else
			{
				ChangeControlState(ctrl, enable);
			}
		}

		private delegate void ChangeControlStateCallback(Control ctrl, bool enable);

		private void ChangeTextValue(TextBox ctrl, string text)
		{
			ctrl.Text = text;
		}

		private void OnChangeTextValue(TextBox ctrl, string text)
		{
			if (ctrl.InvokeRequired)
			{
				ChangeTextValueCallback d = new ChangeTextValueCallback(ChangeTextValue);
				ctrl.Invoke(d, new object[] { ctrl, text });
			}
			else
			{
				ChangeTextValue(ctrl, text);
			}
		}

		private delegate void ChangeTextValueCallback(TextBox ctrl, string text);

		/// <summary>
		/// Returns every camera button to the default color; OnChangeCmnViewState is the code here
		/// that paints the active one green.
		/// </summary>
		private void ResetButtonColors()
		{
			foreach (Control ctrl in ControlButtonsPanel.Controls)
			{
				if (ctrl is Button)
				{
					Button btn = (Button)ctrl;
					if (btn != null)
					{
						OnChangeActiveButton(btn, SystemColors.Control);
					}
				}
			}
		}

		/// <summary>
		/// Camera clicks are ignored in automatic mode. This handler clears highlights but does not
		/// paint the clicked button.
		/// </summary>
		private void OnChangeCamera(object sender, EventArgs e)
		{
			if (AutomaticMode)
			{
				return;
			}

			ResetButtonColors();
			Button btn = (Button)sender;

			VideoDevice device = (VideoDevice)btn.Tag;
			// A button with a null Tag is ignored.
			if (device == null)
			{
				return;
			}

			ChangeCamera(device);
		}

		/// <summary>
		/// Plays the action CreateClipControlButtons stored in the button's Tag; a null Tag is
		/// ignored.
		/// </summary>
		private void OnPlayMovieClip(object sender, EventArgs e)
		{
			Button btn = (Button)sender;

			MovieActionPlay action = (MovieActionPlay)btn.Tag;
			if (action == null)
			{
				return;
			}

			PlayMovieClip(action);
		}

		/// <summary>
		/// Touches no controls; it records the mode and queues events, so it does not depend on the
		/// thread the manager raises it on. A preset change queues a rebuild and relayout ahead of
		/// the state refresh.
		/// </summary>
		private void OnUpdateUsingCameraEventHandler(UsingCamera usingCamera, bool presetChanged)
		{
			if (presetChanged)
			{
				this.EventManager.PushEvent(UpdateEvent.RedrawControlButtons);
				this.EventManager.PushEvent(UpdateEvent.CmnViewResize);
			}

			AutomaticMode = usingCamera.AutomaticMode;
			this.EventManager.PushEvent(UpdateEvent.ChangeCmnViewState);
		}

		/// <summary>
		/// The first camera button whose tagged item id equals ActiveCameraId is painted green and
		/// the search stops.
		/// </summary>
		private void OnChangeCmnViewState(UsingCamera usingCamera)
		{
			ResetButtonColors();
			foreach (Control ctrl in ControlButtonsPanel.Controls)
			{
				if (ctrl is Button)
				{
					Button btn = (Button)ctrl;
					if (btn != null && ((ICustomItem)btn.Tag).Id == usingCamera.ActiveCameraId)
					{
						OnChangeActiveButton(btn, Color.LightGreen);
						break;
					}
				}
			}

			// Rebinds presets from the manager and selects the active scene, then syncs the mode
			// buttons. The preset list and titration button are enabled only in manual mode.
			ChangePresetItems(RemoteControlMan.PresetItems, usingCamera.ActiveSceneId);
			OnChangeActiveButton(AutomaticModeBtn, (usingCamera.AutomaticMode) ? Color.LightGreen : SystemColors.Control);
			OnChangeActiveButton(ManualModeBtn, (usingCamera.AutomaticMode) ? SystemColors.Control : Color.LightGreen);
			OnChangeActiveButton(VaddioCamControlButton, (usingCamera.AutoCameraCtrl) ? Color.LightGreen : SystemColors.Control);
			OnChangeControlState(PresetsComboBox, !AutomaticMode);
			OnChangeControlState(PlayTitrationBtn, !AutomaticMode);
		}

		//-----------------------------------------------------------------------------
		//User actions

		private void OnModeChanged(object sender, EventArgs e)
		{
			// Shared by both mode buttons and ChangeMode: the sender decides the mode. Both
			// buttons are cleared first and the sender is painted green at the end.
			OnChangeActiveButton(AutomaticModeBtn, SystemColors.Control);
			OnChangeActiveButton(ManualModeBtn, SystemColors.Control);

			Button btn = (Button)sender;
			AutomaticMode = (btn == AutomaticModeBtn);

			// Starts from the manager's current UsingCamera and overwrites the fields this control
			// owns. With no preset selected, ActiveSceneId stays as the constructor set it,
			// whereas the remote-mode handler sends an empty id in that case.
			UsingCamera usingCamera = new UsingCamera(RemoteControlMan.UsingCamera);
			usingCamera.AutomaticMode = AutomaticMode;
			usingCamera.AutoCameraCtrl = AutoCameraCtrl;
			if (PresetsComboBox.SelectedItem != null)
			{
				ISceneItem scene = (ISceneItem)PresetsComboBox.SelectedItem;
				usingCamera.ActiveSceneId = (scene != null) ? scene.Id : (string.Empty);
			}
			usingCamera.RemoteMode = RemoteMode;
			RemoteControlMan.UsingCamera = usingCamera;

			OnChangeControlState(PresetsComboBox, !AutomaticMode);
			OnChangeControlState(PlayTitrationBtn, !AutomaticMode);
			OnChangeActiveButton(btn, Color.LightGreen);
		}

		private void OnRemoteModeChange(object sender, EventArgs e)
		{
			// Same pattern for the remote flag: the sender decides whether remote control is on.
			OnChangeActiveButton(RemoteCtrlOnBtn, SystemColors.Control);
			OnChangeActiveButton(RemoteCtrlOffBtn, SystemColors.Control);

			Button btn = (Button)sender;
			RemoteMode = (btn == RemoteCtrlOnBtn);

			UsingCamera usingCamera = new UsingCamera(RemoteControlMan.UsingCamera);
			usingCamera.AutomaticMode = AutomaticMode;
			usingCamera.AutoCameraCtrl = AutoCameraCtrl;
			ISceneItem scene = (ISceneItem)PresetsComboBox.SelectedItem;
			usingCamera.ActiveSceneId = (scene != null) ? scene.Id : (string.Empty);
			usingCamera.RemoteMode = RemoteMode;
			RemoteControlMan.UsingCamera = usingCamera;

			OnChangeActiveButton(btn, Color.LightGreen);
		}

		private void OnPresetChanged(object sender, EventArgs e)
		{
			// Captured before the new UsingCamera is built, to decide whether the box must be set
			// back.
			string oldActivePresetId = RemoteControlMan.UsingCamera.ActiveSceneId;

			UsingCamera usingCamera = new UsingCamera(RemoteControlMan.UsingCamera);
			usingCamera.AutomaticMode = AutomaticMode;
			usingCamera.AutoCameraCtrl = AutoCameraCtrl;
			ISceneItem scene = (ISceneItem)PresetsComboBox.SelectedItem;
			usingCamera.ActiveSceneId = (scene != null) ? scene.Id : (string.Empty);

			// True when the chosen value differs from the manager's active scene. Example: active
			// "A", the user picks "B". The box is set back to "A" with the handler detached, a
			// UsingCamera with scene "B" is assigned, and then "A" is written into the manager's
			// UsingCamera.ActiveSceneId.
			bool restoreOldPresetId = (PresetsComboBox.SelectedValue != null && PresetsComboBox.SelectedValue.ToString() != oldActivePresetId);

			if (restoreOldPresetId)
			{
				this.PresetsComboBox.SelectedIndexChanged -= OnPresetChanged;
				this.PresetsComboBox.SelectedValue = oldActivePresetId;
				this.PresetsComboBox.SelectedIndexChanged += OnPresetChanged;
			}

			usingCamera.RemoteMode = RemoteMode;
			RemoteControlMan.UsingCamera = usingCamera;

			if (restoreOldPresetId)
			{
				RemoteControlMan.UsingCamera.ActiveSceneId = oldActivePresetId;
			}
		}

		private void OnControlSizeChanged(object sender, EventArgs e)
		{
			// Lays out the camera buttons in a grid of Settings.MaxButtonsCount columns sized from
			// the sender's width. It then stacks the automatic panel and the clip panel below,
			// each only if enabled in Settings. Any exception is logged instead of leaving the
			// resize event.
			try
			{
				Control opControlsBox = (Control)sender;
				int countOfControlsInRow = Settings.MaxButtonsCount;
				int margin = 10;
				int top = 30;
				int spacing = 15;
				int minSize = 40;
				int maxSize = minSize * 5;

				// A column count of zero leaves the layout unchanged and avoids dividing by zero
				// below.
				if (countOfControlsInRow == 0)
				{
					return;
				}

				// Example: width 400 and 4 columns give (400 - 30 - 60) / 4 = 77 with integer
				// division.
				int btnSizeHeight = (opControlsBox.Width - 3 * margin - (countOfControlsInRow) * spacing) / countOfControlsInRow;

				// Sizes strictly between 40 and 200 are kept; results below 40 become 40, and 200
				// or more become 200.
				btnSizeHeight = (btnSizeHeight > minSize && btnSizeHeight < maxSize) ? btnSizeHeight : ((btnSizeHeight < minSize) ? minSize : maxSize);

				// Height is three quarters of the width, rounded by Convert.ToInt32: 77 gives
				// 57.75, so 58.
				Size btnSize = new Size(btnSizeHeight, Convert.ToInt32(btnSizeHeight * 0.75));
				Point btnPos = new Point(margin, top);
				foreach (Control opControl in ControlButtonsPanel.Controls)
				{
					if (opControl is Button)
					{
						Button btn = (Button)opControl;
						if (btn != null)
						{
							btn.Size = btnSize;
							btn.Location = btnPos;
							btn.Visible = true;

							btnPos.X += spacing + btnSize.Width;

							// Wraps once X reaches a full row's width plus margin: with 77 and 4
							// columns X runs 10, 102, 194, 286 and then 378, which equals 4*77 +
							// 4*15 + 10. The fifth button therefore starts at X 10, Y 30 + 73 =
							// 103.
							int boardRight = btnSize.Width * countOfControlsInRow + countOfControlsInRow * spacing + margin;
							if (btnPos.X >= boardRight)
							{
								btnPos.X = margin;
								btnPos.Y += spacing + btnSize.Height;
							}
						}
					}
				}

				// If no wrap happened (one partial row), Y is moved past that row so it marks the
				// row's bottom edge.
				if (btnPos.Y == top && ControlButtonsPanel.Controls.Count > 0)
				{
					btnPos.Y += spacing + btnSize.Height;
				}

				// Guards the division by the button count in the next statement.
				if (ControlButtonsPanel.Controls.Count == 0)
				{
					return;
				}

				// Integer division picks the height. With 4 columns, 3 or 4 buttons give 4 / n ==
				// 1 and the height is Y (103). One or two buttons, or five and more, add another
				// row step: 5 buttons end at Y 103 and get 176.
				int opControlsBoxSizeHeight = (countOfControlsInRow / ControlButtonsPanel.Controls.Count == 1) ? btnPos.Y : btnPos.Y + spacing + btnSize.Height;
				ControlButtonsPanel.Size = new Size(ControlButtonsPanel.Size.Width, opControlsBoxSizeHeight);
				int nextBoxY = ControlButtonsPanel.Location.Y + ControlButtonsPanel.Size.Height + margin;

				// The following panels are stacked from nextBoxY, each 10 pixels below the
				// previous one, only when shown.
				AutomaticButtonsPanel.Visible = Settings.UseAutomaticView;
				if (Settings.UseAutomaticView)
				{
					AutomaticButtonsPanel.Location = new Point(AutomaticButtonsPanel.Location.X, nextBoxY);
					nextBoxY = AutomaticButtonsPanel.Location.Y + AutomaticButtonsPanel.Size.Height + margin;
				}

				ClipControlButtonsPanel.Visible = Settings.ClipControlView;
				if (Settings.ClipControlView)
				{
					// Clip buttons reuse the camera button size and column count but restart at
					// the top-left of their own panel.
					btnPos = new Point(margin, top);

					ClipControlButtonsPanel.Location = new Point(ClipControlButtonsPanel.Location.X, nextBoxY);
					foreach (Control opControl in ClipControlButtonsPanel.Controls)
					{
						if (opControl is Button)
						{
							Button btn = (Button)opControl;
							if (btn != null)
							{
								btn.Size = btnSize;
								btn.Location = btnPos;

								btnPos.X += spacing + btnSize.Width;

								int boardRight = btnSize.Width * countOfControlsInRow + countOfControlsInRow * spacing + margin;
								if (btnPos.X >= boardRight)
								{
									btnPos.X = margin;
									btnPos.Y += spacing + btnSize.Height;
								}
							}
						}
					}

					if (btnPos.Y == top && ClipControlButtonsPanel.Controls.Count > 0)
					{
						btnPos.Y += spacing + btnSize.Height;
					}

					// The clip panel takes the camera panel's width. Its height follows the same
					// integer-division rule, or is 0 when it holds no buttons.
					ClipControlButtonsPanel.Size = new Size(ControlButtonsPanel.Size.Width,
						(ClipControlButtonsPanel.Controls.Count > 0) ? (countOfControlsInRow / ClipControlButtonsPanel.Controls.Count == 1) ? btnPos.Y : btnPos.Y + spacing + btnSize.Height : 0);
				}
			}
			catch (Exception ex)
			{
				DebugLog.DoDbgLog("ManCamSystem", "OnControlSizeChanged Error", ex.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
			}
		}

		/// <summary>
		/// Edits the column count and panel visibility in a modal dialog. On OK the values go into
		/// Settings and the layout is recomputed at once; any other result changes nothing.
		/// </summary>
		private void layoutMenuItem_Click(object sender, EventArgs e)
		{
			LayoutForm form = new LayoutForm();
			form.MaxButtonsCount = Settings.MaxButtonsCount;
			form.UseAutomaticView = Settings.UseAutomaticView;
			form.UseClipControlView = Settings.ClipControlView;
			if (DialogResult.OK != form.ShowDialog())
			{
				return;
			}

			Settings.MaxButtonsCount = form.MaxButtonsCount;
			Settings.UseAutomaticView = form.UseAutomaticView;
			Settings.ClipControlView = form.UseClipControlView;

			OnControlSizeChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Once the host address dialog returns OK, the manager is told to re-subscribe its events.
		/// </summary>
		private void ModuleAddressMenuItem_Click(object sender, EventArgs e)
		{
			HostsSettingsForm form = new HostsSettingsForm(Settings.ModuleAddressManager);
			if (DialogResult.OK != form.ShowDialog())
			{
				return;
			}

			RemoteControlMan.ReSubscribeEvents();
		}

		private void OnUpdateGrid(DataGridView grid, Dictionary<string, string> textMap)
		{
			try
			{
				if (grid.InvokeRequired)
				{
					OnUpdateGridCallback d = new OnUpdateGridCallback(UpdateGrid);
					grid.Invoke(d, new object[] { grid, textMap });
				}
				else
				{
					UpdateGrid(grid, textMap);
				}
			}
			catch
			{ }
		}

		private void UpdateGrid(DataGridView grid, Dictionary<string, string> textMap)
		{
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				DataGridViewRow row = grid.Rows[i];
				if (row != null)
				{
					VideoDevice device = (VideoDevice)row.Tag;
					if (device != null && textMap.ContainsKey(device.Id))
					{
						string[] titrationValues = textMap[device.Id].Split(new char[] { ';' });

						for (int n = 0; n < titrationValues.Length; n++)
						{
							row.Cells[1 + n].Value = titrationValues[n];
						}
					}
				}
			}
		}

		private delegate void OnUpdateGridCallback(DataGridView grid, Dictionary<string, string> textMap);

		private DataGridViewTextBoxCell CreateTextCell(object value)
		{
			return new DataGridViewTextBoxCell { Value = value, ToolTipText = value.ToString() };
		}

		/// <summary>
		/// Does nothing while the manager has no UsingCamera; otherwise asks it to play the active
		/// camera's titration.
		/// </summary>
		private void PlayTitrationBtn_Click(object sender, EventArgs e)
		{
			if (RemoteControlMan.UsingCamera == null)
				return;

			RemoteControlMan.PlayActiveCameraTitration();
		}

		/// <summary>
		/// Toggles the auto camera control flag, pushes it to the manager in a new UsingCamera,
		/// then repaints the toggle button to show the new state.
		/// </summary>
		private void VaddioCamControlButton_Click(object sender, EventArgs e)
		{
			if (RemoteControlMan.UsingCamera == null)
			{
				return;
			}

			AutoCameraCtrl = !AutoCameraCtrl;

			UsingCamera usingCamera = new UsingCamera(RemoteControlMan.UsingCamera);
			usingCamera.AutomaticMode = AutomaticMode;
			usingCamera.AutoCameraCtrl = AutoCameraCtrl;
			ISceneItem scene = (ISceneItem)PresetsComboBox.SelectedItem;
			usingCamera.ActiveSceneId = (scene != null) ? scene.Id : (string.Empty);
			usingCamera.RemoteMode = RemoteMode;
			RemoteControlMan.UsingCamera = usingCamera;

			OnChangeActiveButton(VaddioCamControlButton, (AutoCameraCtrl) ? Color.LightGreen : SystemColors.Control);
		}

		private Dictionary<string, string> GetTitrationMap(DataGridView grid)
		{
			Dictionary<string, string> textMap = new Dictionary<string, string>();

			for (int i = 0; i < grid.Rows.Count; i++)
			{
				DataGridViewRow row = grid.Rows[i];
				if (row != null)
				{
					VideoDevice device = (VideoDevice)row.Tag;

					if (device != null)
					{
						textMap.Add(device.Id, string.Format("{0};{1}", Convert.ToString(row.Cells[1].Value), Convert.ToString(row.Cells[2].Value)));
					}
				}
			}

			return textMap;
		}

		/// <summary>
		/// Returns the first virtual device whose Name matches exactly (case-sensitive), or null.
		/// </summary>
		private VideoDevice GetVideoDevice(string devName)
		{
			foreach (VideoDevice userDevice in RemoteControlMan.VirtualDevices)
			{
				if (userDevice.Name == devName)
				{
					return userDevice;
				}
			}
			return (null);
		}

		/// <summary>
		/// Manual mode only. Sets the active camera id, and the scene id when a preset is selected;
		/// otherwise the scene id stays as the UsingCamera constructor set it.
		/// </summary>
		private void ChangeCamera(VideoDevice device)
		{
			if (AutomaticMode)
			{
				return;
			}

			UsingCamera usingCamera = new UsingCamera(RemoteControlMan.UsingCamera);
			usingCamera.AutomaticMode = AutomaticMode;
			usingCamera.AutoCameraCtrl = AutoCameraCtrl;
			usingCamera.RemoteMode = RemoteMode;
			usingCamera.ActiveCameraId = device.Id;
			ISceneItem scene = (ISceneItem)PresetsComboBox.SelectedItem;
			if (scene != null)
			{
				usingCamera.ActiveSceneId = scene.Id;
			}
			RemoteControlMan.UsingCamera = usingCamera;
		}

		private void PlayMovieClip(MovieActionPlay actionPlay)
		{
			RemoteControlMan.PlayMovieClip(actionPlay);
		}


		/// <summary>
		/// These public entry points reuse the click handlers by passing the matching button as
		/// sender, so hotkeys and clicks take the same path.
		/// </summary>
		public void ChangeMode(bool automaticMode)
		{
			OnModeChanged(automaticMode ? AutomaticModeBtn : ManualModeBtn, EventArgs.Empty);
		}

		public void ChangeRemoteMode(bool remoteMode)
		{
			OnRemoteModeChange(remoteMode ? RemoteCtrlOnBtn : RemoteCtrlOffBtn, EventArgs.Empty);
		}

		public void TitrateCurrentCamera()
		{
			PlayTitrationBtn_Click(this.PlayTitrationBtn, EventArgs.Empty);
		}

		/// <summary>
		/// Unknown names are ignored, and ChangeCamera still ignores a found device in automatic
		/// mode.
		/// </summary>
		public void SetActiveDevice(string deviceName)
		{
			VideoDevice device = GetVideoDevice(deviceName);

			if (device == null)
			{
				return;
			}

			ChangeCamera(device);
		}


		//-----------------------------------------------------------------------------
		//IRemoteControl members implementation.
		public static List<MCSShortcut> ShortcutsList;

		/// <summary>
		/// Default shortcuts are dispatched by ShortCutName, and names not listed do nothing.
		/// Device shortcuts select a camera by ObjectName, and other shortcut types are ignored.
		/// </summary>
		public void CallShortcutEvent(MCSShortcut shortcut)
		{
			switch (shortcut.ShortcutType)
			{
				case MCSShortcutType.Default:
					{
						switch (shortcut.ShortCutName)
						{
							case "AutomaticMode":
								ChangeMode(true);
								break;

							case "ManualMode":
								ChangeMode(false);
								break;

							case "RemoteOn":
								ChangeRemoteMode(true);
								break;

							case "RemoteOff":
								ChangeRemoteMode(false);
								break;

							case "PlayActiveCameraTitration":
								TitrateCurrentCamera();
								break;
						}
						break;
					}

				case MCSShortcutType.Device:
					SetActiveDevice(shortcut.ObjectName);
					break;
			}
		}

		//-----------------------------------------------------------------------------
		//Form events.
		private void ClipControlMenuItem_Click(object sender, EventArgs e)
		{
			// After the clip dialog returns OK, the clip buttons are rebuilt from the movie action
			// list and the layout is recomputed so they get placed.
			var form = new MovieClipControlForm(Settings.MovieActionManager);
			if (DialogResult.OK != form.ShowDialog())
			{
				return;
			}

			CreateClipControlButtons();
			OnControlSizeChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Handles one PopEvent result per tick; None and unmatched values do nothing. A Windows
		/// Forms timer ticks on the UI thread, so these calls reach controls directly.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			switch (this.EventManager.PopEvent())
			{
				case UpdateEvent.RedrawControlButtons:
					this.OnRedrawControlButtons(ControlButtonsPanel);
					break;
				case UpdateEvent.CmnViewResize:
					this.OnControlSizeChanged(this, EventArgs.Empty);
					break;
				case UpdateEvent.ChangeCmnViewState:
					this.OnChangeCmnViewState(this.RemoteControlMan.UsingCamera);
					break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteControlPlugin));
			this.ControlButtonsPanel = new System.Windows.Forms.GroupBox();
			this.AutomaticButtonsPanel = new System.Windows.Forms.GroupBox();
			this.VaddioCamControlButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.PresetsComboBox = new System.Windows.Forms.ComboBox();
			this.PlayTitrationBtn = new System.Windows.Forms.Button();
			this.RemoteCtrlOffBtn = new System.Windows.Forms.Button();
			this.RemoteCtrlOnBtn = new System.Windows.Forms.Button();
			this.ManualModeBtn = new System.Windows.Forms.Button();
			this.AutomaticModeBtn = new System.Windows.Forms.Button();
			this.ClipControlButtonsPanel = new System.Windows.Forms.GroupBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.layoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clipControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moduleAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.AutomaticButtonsPanel.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ControlButtonsPanel
			// 
			resources.ApplyResources(this.ControlButtonsPanel, "ControlButtonsPanel");
			this.ControlButtonsPanel.Name = "ControlButtonsPanel";
			this.ControlButtonsPanel.TabStop = false;
			// 
			// AutomaticButtonsPanel
			// 
			resources.ApplyResources(this.AutomaticButtonsPanel, "AutomaticButtonsPanel");
			this.AutomaticButtonsPanel.Controls.Add(this.VaddioCamControlButton);
			this.AutomaticButtonsPanel.Controls.Add(this.label2);
			this.AutomaticButtonsPanel.Controls.Add(this.PresetsComboBox);
			this.AutomaticButtonsPanel.Controls.Add(this.PlayTitrationBtn);
			this.AutomaticButtonsPanel.Controls.Add(this.RemoteCtrlOffBtn);
			this.AutomaticButtonsPanel.Controls.Add(this.RemoteCtrlOnBtn);
			this.AutomaticButtonsPanel.Controls.Add(this.ManualModeBtn);
			this.AutomaticButtonsPanel.Controls.Add(this.AutomaticModeBtn);
			this.AutomaticButtonsPanel.Name = "AutomaticButtonsPanel";
			this.AutomaticButtonsPanel.TabStop = false;
			// 
			// VaddioCamControlButton
			// 
			resources.ApplyResources(this.VaddioCamControlButton, "VaddioCamControlButton");
			this.VaddioCamControlButton.Name = "VaddioCamControlButton";
			this.VaddioCamControlButton.UseVisualStyleBackColor = true;
			this.VaddioCamControlButton.Click += new System.EventHandler(this.VaddioCamControlButton_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// PresetsComboBox
			// 
			resources.ApplyResources(this.PresetsComboBox, "PresetsComboBox");
			this.PresetsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PresetsComboBox.FormattingEnabled = true;
			this.PresetsComboBox.Name = "PresetsComboBox";
			this.PresetsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPresetChanged);
			// 
			// PlayTitrationBtn
			// 
			resources.ApplyResources(this.PlayTitrationBtn, "PlayTitrationBtn");
			this.PlayTitrationBtn.Name = "PlayTitrationBtn";
			this.PlayTitrationBtn.UseVisualStyleBackColor = true;
			this.PlayTitrationBtn.Click += new System.EventHandler(this.PlayTitrationBtn_Click);
			// 
			// RemoteCtrlOffBtn
			// 
			resources.ApplyResources(this.RemoteCtrlOffBtn, "RemoteCtrlOffBtn");
			this.RemoteCtrlOffBtn.BackColor = System.Drawing.SystemColors.Control;
			this.RemoteCtrlOffBtn.Name = "RemoteCtrlOffBtn";
			this.RemoteCtrlOffBtn.UseVisualStyleBackColor = true;
			this.RemoteCtrlOffBtn.Click += new System.EventHandler(this.OnRemoteModeChange);
			// 
			// RemoteCtrlOnBtn
			// 
			resources.ApplyResources(this.RemoteCtrlOnBtn, "RemoteCtrlOnBtn");
			this.RemoteCtrlOnBtn.Name = "RemoteCtrlOnBtn";
			this.RemoteCtrlOnBtn.UseVisualStyleBackColor = true;
			this.RemoteCtrlOnBtn.Click += new System.EventHandler(this.OnRemoteModeChange);
			// 
			// ManualModeBtn
			// 
			resources.ApplyResources(this.ManualModeBtn, "ManualModeBtn");
			this.ManualModeBtn.BackColor = System.Drawing.SystemColors.Control;
			this.ManualModeBtn.Name = "ManualModeBtn";
			this.ManualModeBtn.UseVisualStyleBackColor = true;
			this.ManualModeBtn.Click += new System.EventHandler(this.OnModeChanged);
			// 
			// AutomaticModeBtn
			// 
			resources.ApplyResources(this.AutomaticModeBtn, "AutomaticModeBtn");
			this.AutomaticModeBtn.Name = "AutomaticModeBtn";
			this.AutomaticModeBtn.UseVisualStyleBackColor = true;
			this.AutomaticModeBtn.Click += new System.EventHandler(this.OnModeChanged);
			// 
			// ClipControlButtonsPanel
			// 
			resources.ApplyResources(this.ClipControlButtonsPanel, "ClipControlButtonsPanel");
			this.ClipControlButtonsPanel.Name = "ClipControlButtonsPanel";
			this.ClipControlButtonsPanel.TabStop = false;
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripDropDownButton1
			// 
			resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
			this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layoutToolStripMenuItem,
            this.clipControlToolStripMenuItem,
            this.moduleAddressToolStripMenuItem});
			this.toolStripDropDownButton1.Image = global::Solrovan.ManCamSystem.Properties.Resources.report_mp;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			// 
			// layoutToolStripMenuItem
			// 
			resources.ApplyResources(this.layoutToolStripMenuItem, "layoutToolStripMenuItem");
			this.layoutToolStripMenuItem.Name = "layoutToolStripMenuItem";
			this.layoutToolStripMenuItem.Click += new System.EventHandler(this.layoutMenuItem_Click);
			// 
			// clipControlToolStripMenuItem
			// 
			resources.ApplyResources(this.clipControlToolStripMenuItem, "clipControlToolStripMenuItem");
			this.clipControlToolStripMenuItem.Name = "clipControlToolStripMenuItem";
			this.clipControlToolStripMenuItem.Click += new System.EventHandler(this.ClipControlMenuItem_Click);
			// 
			// moduleAddressToolStripMenuItem
			// 
			resources.ApplyResources(this.moduleAddressToolStripMenuItem, "moduleAddressToolStripMenuItem");
			this.moduleAddressToolStripMenuItem.Name = "moduleAddressToolStripMenuItem";
			this.moduleAddressToolStripMenuItem.Click += new System.EventHandler(this.ModuleAddressMenuItem_Click);
			// 
			// UpdateTimer
			// 
			this.UpdateTimer.Enabled = true;
			this.UpdateTimer.Tick += new System.EventHandler(this.OnTimerTick);
			// 
			// RemoteControlPlugin
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.ClipControlButtonsPanel);
			this.Controls.Add(this.AutomaticButtonsPanel);
			this.Controls.Add(this.ControlButtonsPanel);
			this.Name = "RemoteControlPlugin";
			this.SizeChanged += new System.EventHandler(this.OnControlSizeChanged);
			this.AutomaticButtonsPanel.ResumeLayout(false);
			this.AutomaticButtonsPanel.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;
		private GroupBox ControlButtonsPanel;
		private GroupBox AutomaticButtonsPanel;
		private Button ManualModeBtn;
		private Button AutomaticModeBtn;
		private Button RemoteCtrlOffBtn;
		private Button RemoteCtrlOnBtn;
		private Button PlayTitrationBtn;
		private Label label2;
		private ComboBox PresetsComboBox;
		private GroupBox ClipControlButtonsPanel;
		private ToolStrip toolStrip1;
		private ToolStripDropDownButton toolStripDropDownButton1;
		private ToolStripMenuItem layoutToolStripMenuItem;
		private ToolStripMenuItem clipControlToolStripMenuItem;
		private ToolStripMenuItem moduleAddressToolStripMenuItem;
		/// <summary>
		/// Enabled from construction with the default 100 ms interval; its Tick drives OnTimerTick.
		/// </summary>
		private System.Windows.Forms.Timer UpdateTimer;
		private Button VaddioCamControlButton;

		/// <summary>
		/// Supplies the shortcuts as actions to the host's extender mechanism; it holds no plugin
		/// instance and reads only the static ShortcutsList.
		/// </summary>
		[Extender("MainHotKeys")]
		[DependsFrom(typeof(RemoteControlPlugin))]
		public class HotKeysExtender : IBasePlugin, IActionExtender
		{
			private IPluginSite PluginSite;

			public void SetSite(IPluginSite site)
			{
				this.PluginSite = site;
			}

			public void Shutdown()
			{
				this.PluginSite = null;
			}

			/// <summary>
			/// Returns a new list on each call, empty until a RemoteControlPlugin's SetSite has
			/// filled ShortcutsList.
			/// </summary>
			public System.Collections.Generic.IEnumerable<IAction> GetActionsFor(object any_object)
			{
				var shortcuts = new List<IAction>();

				if (RemoteControlPlugin.ShortcutsList != null)
				{
					shortcuts.AddRange(RemoteControlPlugin.ShortcutsList);
				}

				return shortcuts;
			}
		}
	}
}
