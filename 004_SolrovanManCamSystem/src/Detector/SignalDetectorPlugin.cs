/*
 * Shows the signal detectors held by one SignalDetector instance in a grid, one row per detector
 * with its name, a level bar, a signal-state image and a GPI image, and lets the user add, edit or
 * remove them. The host calls SetSite, which applies the licensed detector limit, activates the
 * detector, subscribes to its level event and fills the grid; Shutdown deactivates and
 * unsubscribes. Each row's Tag holds its DeviceDetector, which is how level events, selection and
 * clicks find their row or detector. Level events are moved onto the grid's UI thread before any
 * cell changes. Every edit action stops the checker, runs a dialog, then restarts the checker and
 * saves settings.
 */
using D3API.Common;
using Solrovan.Helpers;
using Solrovan.ManCamSystem.CmnForms;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Properties;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;
using NetHelpers.Localized;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.Detector
{
    [LocalizedDisplayName("Str_SignalDetectorPlugin", typeof(Resources))]
    [LocalizedDescription("Str_SignalDetectorPluginDescription", typeof(Resources))]
    [LocalizedHelpURI("Str_SignalDetectorPluginUrlHelp", typeof(Resources))]
    [LocalizedCategory("txt_Cameras_Management_System", typeof(D3API.Common.Properties.Resources))]
    public class SignalDetectorPlugin : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart
    {
        /// <summary>
        /// Stored by SetSite and cleared by Shutdown.
        /// </summary>
        private IPluginSite PluginSite;
        private IContainer components;
        private DataGridView deviceDetectorsGridView;
        private DataGridViewProgressColumn dataGridViewProgressColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private ToolStrip EditDetectorsToolstrip;
        private ToolStripButton AddDetectorTooltipBtn;
        private ToolStripButton EditDetectorTooltipBtn;
        private ToolStripButton RemoveDetectorTooltipBtn;
        private ToolStripButton ShowMainMenuTooltipBtn;
        private ContextMenuStrip EditDeviceContextMenuStrip;
        private ToolStripMenuItem AddDeviceMenuItem;
        private ToolStripMenuItem EditDeviceMenuItem;
        private ToolStripMenuItem RemoveDeviceMenuItem;
        private ContextMenuStrip MainContextMenuStrip;
        private ToolStripMenuItem ModuleAddressMenuItem;
        private DataGridViewTextBoxColumn UserDevice;
        private DataGridViewProgressColumn Signal;
        private DataGridViewImageColumn State;
        private DataGridViewImageColumn GPIStateColumn;
        /// <summary>
        /// Created with the control, so it exists before SetSite activates it; it owns the detector
        /// list, the checker and the saved settings.
        /// </summary>
        private SignalDetector SignalDetect = new SignalDetector();

        public SignalDetectorPlugin()
        {
            InitializeComponent();
        }

        #region - methods -
        /// <summary>
        /// Only attaches the control to the parent window; the connection string, user id and
        /// culture are not used. A failure is logged and reported as false.
        /// </summary>
        public bool Initialize(
            Object parentWnd,
            string dbConnectionString,
            int userId,
            int culture)
        {
            try
            {
                WindowRelator.SetParent(this, parentWnd);
            }
            catch (Exception e)
            {
                SendException("Component initialization error", e);
                return false;
            }

            return true;
        }

        public void SetSize(int width, int height)
        {
            Size = new Size(width, height);
        }

        public string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void SendException(string message, Exception exception)
        {
            // Writes one error entry of the form "message: exception message", a newline, then the
            // stack trace.
            DebugLog.DoDbgLog("CameraManagerPlugin", "MSG", string.Format(message + ": {0}\n{1}", exception.Message, exception.StackTrace), Sys.EVT_LOG_TYPE.EVT_LOG_ERROR);
        }

        /// <summary>
        /// Looked up on every access; null when the plugin manager does not implement the lifetime
        /// interface.
        /// </summary>
        private IApplicationLifetimeEvents AppLifeTimeEvents
        {
            get { return SolrovanEnvironment.PluginManagerImpl as IApplicationLifetimeEvents; }
        }

        /// <summary>
        /// The license limit is set before Activate, and the Synergy defaults are seeded before the
        /// grid is filled, so the first grid fill already shows them.
        /// </summary>
        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;

            if (AppLifeTimeEvents != null)
            {
                AppLifeTimeEvents.ApplicationShutdownBegins += ApplicationShutdownBegins;
            }
            else
            {
                DigiException.AssertAndLog("SolrovanEnvironment.PluginManagerImpl can not implement interface IApplicationLifetimeEvents");
            }

            // The returned value is the maximum detector count that AddDetector_Click allows.
            SignalDetect.DeviceDetectorCountLimit = Solrovan.Sys.Configuration.CheckLicense("component:Solrovan.ManCamSystem.Detector.SignalDetectorPlugin");
            SignalDetect.Activate((IPluginSitePersist)environment);
            SignalDetect.OnUpdateIndicatorLevel += OnUpdateIndicatorLevel;
            // In Synergy mode add, remove and the main menu stay disabled; OnSelectionChanged
            // leaves the remove controls alone so they are not re-enabled.
            if (CheckVersion.IsSynergy())
            {
                AddDetectorTooltipBtn.Enabled = false;
                RemoveDetectorTooltipBtn.Enabled = false;
                AddDeviceMenuItem.Enabled = false;
                RemoveDeviceMenuItem.Enabled = false;
                ShowMainMenuTooltipBtn.Enabled = false;
                InitSynergyDefaultSettings();
            }

            UpdateSignalDetectorsGridView();
        }

        /// <summary>
        /// Only unsubscribes itself; the detector is deactivated in Shutdown, not here.
        /// </summary>
        private void ApplicationShutdownBegins()
        {
            if (AppLifeTimeEvents != null)
            {
                AppLifeTimeEvents.ApplicationShutdownBegins -= ApplicationShutdownBegins;
            }
        }

        /// <summary>
        /// After this, level events from the detector no longer reach the grid.
        /// </summary>
        public void Shutdown()
        {
            SignalDetect.Deactivate();
            SignalDetect.OnUpdateIndicatorLevel -= OnUpdateIndicatorLevel;
            PluginSite = null;
        }

        /// <summary>
        /// Passes values that Initialize ignores; only the parent window matters.
        /// </summary>
        public bool CreateChildWnd(Object parent_window)
        {
            return Initialize(parent_window,
                              MdbEngine.GetDbConnectionString(DB_STR_TYPE.ACTUAL_DB_STR),
                              0,
                              Configuration.GetCurrentCulture());
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            SetBounds(x, y, cx, cy);
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        /// <summary>
        /// Disposes the control; CanDestroyWindow never refuses.
        /// </summary>
        public void DestroyWindow()
        {
            Dispose();
        }
        #endregion
        #region - IConfigPart -

        /// <summary>
        /// Rejects every config line; ConfigFinished does nothing.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            return false;
        }

        public void ConfigFinished() { }
        #endregion

        #region - gui -

        /// <summary>
        /// Rebuilds all rows from the detector list. Each detector is then pushed through
        /// OnUpdateIndicatorLevel with -96, which gives a bar of 100 - 96 = 4 and sets both images
        /// from the detector's current state.
        /// </summary>
        private void UpdateSignalDetectorsGridView()
        {
            deviceDetectorsGridView.Rows.Clear();

            foreach (DeviceDetector detector in SignalDetect.SignalDevicesList)
            {
                DataGridViewRow row = new DataGridViewRow();
                // Rows are matched to detectors by object reference through this Tag.
                row.Tag = detector;

                row.Cells.Add(CreateTextCell(detector.Name));
                // The starting value 10 is replaced at once by the -96 update below.
                row.Cells.Add(CreateProgressCell(10));

                deviceDetectorsGridView.Rows.Add(row);

                this.OnUpdateIndicatorLevel(detector, -96);
            }
        }



        /// <summary>
        /// The tooltip repeats the value's text.
        /// </summary>
        private DataGridViewTextBoxCell CreateTextCell(object value)
        {
            return new DataGridViewTextBoxCell()
            {
                Value = value,
                ToolTipText = value.ToString(),
            };
        }

        private DataGridViewProgressCell CreateProgressCell(object value)
        {
            return new DataGridViewProgressCell()
            {
                Value = value,
            };
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected; null means nothing is selected.
        /// </summary>
        private DeviceDetector GetSelectedSignalDetector()
        {
            if (deviceDetectorsGridView.SelectedRows.Count < 1)
            {
                return null;
            }

            return (DeviceDetector)deviceDetectorsGridView.SelectedRows[0].Tag;
        }

        /// <summary>
        /// Edit is enabled whenever a row is selected.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            DeviceDetector deviceDetector = GetSelectedSignalDetector();

            EditDetectorTooltipBtn.Enabled = EditDeviceMenuItem.Enabled = (deviceDetector != null);
            if (!CheckVersion.IsSynergy())
            {
                RemoveDetectorTooltipBtn.Enabled = RemoveDeviceMenuItem.Enabled = (deviceDetector != null);
            }
        }

        private delegate void UpdateCellValueCallback(DataGridViewCell cell, object value);

        private void UpdateCellValue(DataGridViewCell cell, object value)
        {
            cell.Value = value;
        }
        /// <summary>
        /// Uses the synchronous Invoke, so a caller on another thread waits until the UI thread has
        /// set the value.
        /// </summary>
        private void OnUpdateCellValue(DataGridViewCell cell, object value)
        {
            if (deviceDetectorsGridView.InvokeRequired)
            {
                var uccb = new UpdateCellValueCallback(UpdateCellValue);
                deviceDetectorsGridView.Invoke(uccb, cell, value);
                return;
            }

            UpdateCellValue(cell, value);
        }

        /// <summary>
        /// The bar shows 100 - |value|: -10 gives 90, -96 gives 4. An image is set when the cell is
        /// still empty, and afterwards only when the state saved in the cell's Tag differs from the
        /// detector's current state.
        /// </summary>
        private void OnUpdateIndicatorLevel(DeviceDetector detector, int value)
        {
            // Level updates may arrive from the checker thread, so the whole row update runs on
            // the grid's UI thread.
            if (deviceDetectorsGridView.InvokeRequired)
            {
                // BeginInvoke does not block the caller; the method runs again on the UI thread
                // with the same arguments.
                deviceDetectorsGridView.BeginInvoke(new Action<DeviceDetector, int>(OnUpdateIndicatorLevel), detector, value);
                return;
            }
            foreach (DataGridViewRow row in deviceDetectorsGridView.Rows)
            {
                DeviceDetector tagValue = row.Tag as DeviceDetector;
                if (tagValue == null)
                {
                    continue;
                }

                if (tagValue != detector)
                {
                    continue;
                }

                // Indexes 1, 2 and 3 follow the column order set in InitializeComponent (Signal,
                // State, GPIStateColumn); reordering the columns breaks these casts.
                DataGridViewProgressCell progressCell = (DataGridViewProgressCell)row.Cells[1];
                if (progressCell != null)
                {
                    try
                    {
                        UpdateCellValue(progressCell, 100 - Math.Abs(value));
                    }
                    catch { }
                }

                DataGridViewImageCell signalImageCell = (DataGridViewImageCell)row.Cells[2];
                if (signalImageCell != null)
                {
                    try
                    {
                        // On the first update the Tag is still null, so only this branch runs; the
                        // Tag then records the state for later comparisons.
                        if (signalImageCell.Value == null)
                            UpdateCellValue(signalImageCell, detector.SignalExists ? Resources.green_item : Resources.red_item);

                        if (signalImageCell.Tag != null && (bool)signalImageCell.Tag != detector.SignalExists)
                            UpdateCellValue(signalImageCell, detector.SignalExists ? Resources.green_item : Resources.red_item);

                        signalImageCell.Tag = detector.SignalExists;
                    }
                    catch { }
                }

                DataGridViewImageCell gpiImageCell = (DataGridViewImageCell)row.Cells[3];
                if (gpiImageCell != null)
                {
                    try
                    {
                        if (gpiImageCell.Value == null)
                            UpdateCellValue(gpiImageCell, (detector.GpiState == true && detector.UseGpi == true) ? Resources.green_item : Resources.red_item);

                        if (gpiImageCell.Tag != null && (bool)gpiImageCell.Tag != detector.GpiState)
                            UpdateCellValue(gpiImageCell, (detector.GpiState == true && detector.UseGpi == true) ? Resources.green_item : Resources.red_item);

                        gpiImageCell.Tag = detector.GpiState;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The limit check runs inside try, so the finally block still restarts the checker and
        /// saves when the limit is reached or the dialog is cancelled. For example, with a limit of
        /// 3 and 3 detectors the add is refused.
        /// </summary>
        private void AddDetector_Click(object sender, EventArgs e)
        {
            try
            {
                if (SignalDetect.SignalDevicesList.Count >= SignalDetect.DeviceDetectorCountLimit)
                {
                    MessageBox.Show(Resources.Str_SignalDetectorCountLimitReached, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The checker stays stopped while the dialog is open and is restarted in finally
                // on every exit path.
                SignalDetect.StopSignalChecker();

                DeviceDetector addDetector = new DeviceDetector();
                EditSignalDetector f = new EditSignalDetector(addDetector);
                if (DialogResult.Cancel == f.ShowDialog())
                {
                    return;
                }

                SignalDetect.AddSignalDevice(addDetector);
                UpdateSignalDetectorsGridView();
            }
            finally
            {
                SignalDetect.StartSignalChecker();
                SignalDetect.SaveSettings();
            }
        }

        /// <summary>
        /// The selected detector object itself is passed to the dialog; no copy is made here. The
        /// grid is rebuilt only when the dialog is not cancelled.
        /// </summary>
        private void EditDetector_Click(object sender, EventArgs e)
        {
            try
            {
                SignalDetect.StopSignalChecker();
                DeviceDetector editDetector = GetSelectedSignalDetector();
                if (editDetector == null)
                {
                    return;
                }

                EditSignalDetector f = new EditSignalDetector(editDetector);
                if (DialogResult.Cancel == f.ShowDialog())
                {
                    return;
                }

                UpdateSignalDetectorsGridView();
            }
            finally
            {
                SignalDetect.StartSignalChecker();
                SignalDetect.SaveSettings();
            }
        }

        /// <summary>
        /// Removes the selected detector without asking for confirmation, then rebuilds the grid.
        /// </summary>
        private void RemoveDetector_Click(object sender, EventArgs e)
        {
            try
            {
                SignalDetect.StopSignalChecker();
                DeviceDetector deleteDetector = GetSelectedSignalDetector();
                if (deleteDetector == null)
                {
                    return;
                }

                SignalDetect.RemoveSignalDevice(deleteDetector);
                UpdateSignalDetectorsGridView();
            }
            finally
            {
                SignalDetect.StartSignalChecker();
                SignalDetect.SaveSettings();
            }
        }

        private void SignalDetectorPlugin_Load(object sender, EventArgs e)
        {

        }

        private void ShowMainMenuTooltipBtn_Click(object sender, EventArgs e)
        {
            // The toolstrip's top-right corner in this control's coordinates, converted to screen
            // coordinates for the menu.
            Point p = new Point(EditDetectorsToolstrip.Right, EditDetectorsToolstrip.Top);
            MainContextMenuStrip.Show(this.PointToScreen(p));
        }

        /// <summary>
        /// Events are subscribed again only after OK, so a cancelled dialog leaves the current
        /// subscriptions as they are.
        /// </summary>
        private void ModuleAddressMenuItem_Click(object sender, EventArgs e)
        {
            HostsSettingsForm f = new HostsSettingsForm(SignalDetect.ModuleAddressManager);
            if (DialogResult.OK != f.ShowDialog())
            {
                return;
            }

            SignalDetect.ReSubscribeEvents();
        }

        /// <summary>
        /// Only detectors in TestMode react, and only clicks on the State column (index 2). A click
        /// toggles SignalExists, redraws the row at -10 (bar 90) or -96 (bar 4), then calls
        /// Detecting. Header clicks arrive with index -1 and are ignored.
        /// </summary>
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridViewRow row = deviceDetectorsGridView.Rows[e.RowIndex];
            if (row == null)
            {
                return;
            }

            DeviceDetector detector = (DeviceDetector)row.Tag;
            if (detector == null)
            {
                return;
            }

            if (!detector.TestMode)
            {
                return;
            }

            if (e.ColumnIndex == 2)
            {
                detector.SignalExists = !detector.SignalExists;
                this.OnUpdateIndicatorLevel(detector, detector.SignalExists ? -10 : -96);
                SignalDetect.Detecting();
            }
        }
        /// <summary>
        /// Runs only when the list is empty. The three microphone detectors are added straight to
        /// the list, so AddSignalDevice and the count limit are not involved.
        /// </summary>
        private void InitSynergyDefaultSettings()
        {
            if (SignalDetect.SignalDevicesList.Count > 0)
            {
                return;
            }
            DeviceDetector[] synergy_defaults =
            {
                new DeviceDetector("Host Mic", "host_mic", "", DetectorType.Microphone),
                new DeviceDetector("Guest 1 Mic", "guest_mic1", "", DetectorType.Microphone),
                new DeviceDetector("Guest 2 Mic", "guest_mic2", "", DetectorType.Microphone),
            };
            SignalDetect.SignalDevicesList.AddRange(synergy_defaults);
        }
        #endregion

        #region - designer -

        /// <summary>
        /// The components container holds the two context menus; base.Dispose handles the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the grid columns set here (UserDevice, Signal, State, GPIStateColumn)
        /// defines the cell indexes 0 to 3 that the update and click code depend on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SignalDetectorPlugin));
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            deviceDetectorsGridView = new DataGridView();
            EditDeviceContextMenuStrip = new ContextMenuStrip(components);
            AddDeviceMenuItem = new ToolStripMenuItem();
            EditDeviceMenuItem = new ToolStripMenuItem();
            RemoveDeviceMenuItem = new ToolStripMenuItem();
            dataGridViewProgressColumn1 = new DataGridViewProgressColumn();
            dataGridViewImageColumn1 = new DataGridViewImageColumn();
            EditDetectorsToolstrip = new ToolStrip();
            AddDetectorTooltipBtn = new ToolStripButton();
            EditDetectorTooltipBtn = new ToolStripButton();
            RemoveDetectorTooltipBtn = new ToolStripButton();
            ShowMainMenuTooltipBtn = new ToolStripButton();
            MainContextMenuStrip = new ContextMenuStrip(components);
            ModuleAddressMenuItem = new ToolStripMenuItem();
            UserDevice = new DataGridViewTextBoxColumn();
            Signal = new DataGridViewProgressColumn();
            State = new DataGridViewImageColumn();
            GPIStateColumn = new DataGridViewImageColumn();
            ((ISupportInitialize)deviceDetectorsGridView).BeginInit();
            EditDeviceContextMenuStrip.SuspendLayout();
            EditDetectorsToolstrip.SuspendLayout();
            MainContextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // deviceDetectorsGridView
            // 
            deviceDetectorsGridView.AllowUserToAddRows = false;
            deviceDetectorsGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(deviceDetectorsGridView, "deviceDetectorsGridView");
            deviceDetectorsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            deviceDetectorsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            deviceDetectorsGridView.Columns.AddRange(new DataGridViewColumn[] { UserDevice, Signal, State, GPIStateColumn });
            deviceDetectorsGridView.ContextMenuStrip = EditDeviceContextMenuStrip;
            deviceDetectorsGridView.MultiSelect = false;
            deviceDetectorsGridView.Name = "deviceDetectorsGridView";
            deviceDetectorsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            deviceDetectorsGridView.CellClick += OnCellClick;
            // 
            // EditDeviceContextMenuStrip
            // 
            EditDeviceContextMenuStrip.Items.AddRange(new ToolStripItem[] { AddDeviceMenuItem, EditDeviceMenuItem, RemoveDeviceMenuItem });
            EditDeviceContextMenuStrip.Name = "EditDeviceContextMenuStrip";
            resources.ApplyResources(EditDeviceContextMenuStrip, "EditDeviceContextMenuStrip");
            // 
            // AddDeviceMenuItem
            // 
            AddDeviceMenuItem.Image = Resources.add_mp;
            AddDeviceMenuItem.Name = "AddDeviceMenuItem";
            resources.ApplyResources(AddDeviceMenuItem, "AddDeviceMenuItem");
            AddDeviceMenuItem.Click += AddDetector_Click;
            // 
            // EditDeviceMenuItem
            // 
            EditDeviceMenuItem.Image = Resources.edit_mp;
            EditDeviceMenuItem.Name = "EditDeviceMenuItem";
            resources.ApplyResources(EditDeviceMenuItem, "EditDeviceMenuItem");
            EditDeviceMenuItem.Click += EditDetector_Click;
            // 
            // RemoveDeviceMenuItem
            // 
            RemoveDeviceMenuItem.Image = Resources.delete_mp;
            RemoveDeviceMenuItem.Name = "RemoveDeviceMenuItem";
            resources.ApplyResources(RemoveDeviceMenuItem, "RemoveDeviceMenuItem");
            RemoveDeviceMenuItem.Click += RemoveDetector_Click;
            // 
            // dataGridViewProgressColumn1
            // 
            dataGridViewProgressColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = Color.White;
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.NullValue = resources.GetObject("dataGridViewCellStyle4.NullValue");
            dataGridViewCellStyle4.SelectionBackColor = Color.White;
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            dataGridViewProgressColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewProgressColumn1.FillWeight = 117.2589f;
            resources.ApplyResources(dataGridViewProgressColumn1, "dataGridViewProgressColumn1");
            dataGridViewProgressColumn1.Name = "dataGridViewProgressColumn1";
            dataGridViewProgressColumn1.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewImageColumn1.FillWeight = 32f;
            resources.ApplyResources(dataGridViewImageColumn1, "dataGridViewImageColumn1");
            dataGridViewImageColumn1.Image = Resources.green_item;
            dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            dataGridViewImageColumn1.ReadOnly = true;
            dataGridViewImageColumn1.Resizable = DataGridViewTriState.False;
            // 
            // EditDetectorsToolstrip
            // 
            EditDetectorsToolstrip.Items.AddRange(new ToolStripItem[] { AddDetectorTooltipBtn, EditDetectorTooltipBtn, RemoveDetectorTooltipBtn, ShowMainMenuTooltipBtn });
            resources.ApplyResources(EditDetectorsToolstrip, "EditDetectorsToolstrip");
            EditDetectorsToolstrip.Name = "EditDetectorsToolstrip";
            // 
            // AddDetectorTooltipBtn
            // 
            AddDetectorTooltipBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            AddDetectorTooltipBtn.Image = Resources.add_mp;
            resources.ApplyResources(AddDetectorTooltipBtn, "AddDetectorTooltipBtn");
            AddDetectorTooltipBtn.Name = "AddDetectorTooltipBtn";
            AddDetectorTooltipBtn.Click += AddDetector_Click;
            // 
            // EditDetectorTooltipBtn
            // 
            EditDetectorTooltipBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            EditDetectorTooltipBtn.Image = Resources.edit_mp;
            resources.ApplyResources(EditDetectorTooltipBtn, "EditDetectorTooltipBtn");
            EditDetectorTooltipBtn.Name = "EditDetectorTooltipBtn";
            EditDetectorTooltipBtn.Click += EditDetector_Click;
            // 
            // RemoveDetectorTooltipBtn
            // 
            RemoveDetectorTooltipBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            RemoveDetectorTooltipBtn.Image = Resources.delete_mp;
            resources.ApplyResources(RemoveDetectorTooltipBtn, "RemoveDetectorTooltipBtn");
            RemoveDetectorTooltipBtn.Name = "RemoveDetectorTooltipBtn";
            RemoveDetectorTooltipBtn.Click += RemoveDetector_Click;
            // 
            // ShowMainMenuTooltipBtn
            // 
            ShowMainMenuTooltipBtn.Alignment = ToolStripItemAlignment.Right;
            ShowMainMenuTooltipBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ShowMainMenuTooltipBtn.Image = Resources.report_mp;
            resources.ApplyResources(ShowMainMenuTooltipBtn, "ShowMainMenuTooltipBtn");
            ShowMainMenuTooltipBtn.Name = "ShowMainMenuTooltipBtn";
            ShowMainMenuTooltipBtn.Click += ShowMainMenuTooltipBtn_Click;
            // 
            // MainContextMenuStrip
            // 
            MainContextMenuStrip.Items.AddRange(new ToolStripItem[] { ModuleAddressMenuItem });
            MainContextMenuStrip.Name = "MainContextMenuStrip";
            resources.ApplyResources(MainContextMenuStrip, "MainContextMenuStrip");
            // 
            // ModuleAddressMenuItem
            // 
            ModuleAddressMenuItem.Name = "ModuleAddressMenuItem";
            resources.ApplyResources(ModuleAddressMenuItem, "ModuleAddressMenuItem");
            ModuleAddressMenuItem.Click += ModuleAddressMenuItem_Click;
            // 
            // UserDevice
            // 
            UserDevice.FillWeight = 166.658f;
            resources.ApplyResources(UserDevice, "UserDevice");
            UserDevice.Name = "UserDevice";
            UserDevice.ReadOnly = true;
            // 
            // Signal
            // 
            Signal.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.NullValue = resources.GetObject("dataGridViewCellStyle1.NullValue");
            dataGridViewCellStyle1.SelectionBackColor = Color.White;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            Signal.DefaultCellStyle = dataGridViewCellStyle1;
            Signal.FillWeight = 111.1054f;
            resources.ApplyResources(Signal, "Signal");
            Signal.Name = "Signal";
            Signal.Resizable = DataGridViewTriState.True;
            // 
            // State
            // 
            State.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = resources.GetObject("dataGridViewCellStyle2.NullValue");
            dataGridViewCellStyle2.SelectionBackColor = Color.White;
            State.DefaultCellStyle = dataGridViewCellStyle2;
            State.FillWeight = 30f;
            resources.ApplyResources(State, "State");
            State.Name = "State";
            State.ReadOnly = true;
            State.Resizable = DataGridViewTriState.False;
            // 
            // GPIStateColumn
            // 
            GPIStateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
            dataGridViewCellStyle3.SelectionBackColor = Color.White;
            GPIStateColumn.DefaultCellStyle = dataGridViewCellStyle3;
            GPIStateColumn.FillWeight = 30f;
            resources.ApplyResources(GPIStateColumn, "GPIStateColumn");
            GPIStateColumn.Name = "GPIStateColumn";
            GPIStateColumn.ReadOnly = true;
            GPIStateColumn.Resizable = DataGridViewTriState.False;
            // 
            // SignalDetectorPlugin
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(EditDetectorsToolstrip);
            Controls.Add(deviceDetectorsGridView);
            Name = "SignalDetectorPlugin";
            Load += SignalDetectorPlugin_Load;
            ((ISupportInitialize)deviceDetectorsGridView).EndInit();
            EditDeviceContextMenuStrip.ResumeLayout(false);
            EditDetectorsToolstrip.ResumeLayout(false);
            EditDetectorsToolstrip.PerformLayout();
            MainContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// Sets a progress cell as the template, so every cell the grid creates for this column is a
    /// DataGridViewProgressCell, which is the type that OnUpdateIndicatorLevel casts to.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn()
        {
            CellTemplate = new DataGridViewProgressCell();
        }
    }
}
