/*
 * Shows live meter indicators and state-driven buttons for one chosen layout of the active router
 * matrix, and keeps pane sizes, status-bar visibility and window size between sessions. Matrix and
 * manager callbacks only add states to StateQueue; the 40 ms UI timer calls CheckQueueState, and
 * the queue's events are wired to the OnMatrixState handlers. A connect subscribes to the matrix
 * managers and loads indicator settings, whose reply loads layouts, whose reply leads to
 * ItemsLoaded. ItemsLoaded picks the layout, builds nested SplitContainers with one IndicatorGroup
 * per group, subscribes its meters and requests the config that refreshes button states. Meter
 * replies are pushed into matching indicators through FindIndicators, under layoutLocker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;
using D3API.Common;
using D3API.Common.Forms;
using NetHelpers.Localized;
using D3API.PropertyGrid;
using RouterManualControl.Layout;
using RouterManualControl.CommonForms;
using RouterManualControl.Properties;
using D23API;
using System.Xml;

namespace RouterManualControl
{
    [DependsFrom(typeof(RouterMatrixManager))]
    public partial class RouterMeterControlPlugin : UserControl, IBasePlugin, IWindowPlugin
    {
        #region Fields

        /// <summary>
        /// Set in SetSite and cleared in Shutdown; its UniqueId keys every settings store and tags
        /// subscribed meter items as owned by this instance.
        /// </summary>
        private IPluginSite PluginSite;
        private ActiveMatrixStatusViewChanger MatrixStatusView;
        /// <summary>
        /// Taken when currentLayout is replaced in SetDefaultLayout and UpdateCurrentLayout, and
        /// while FindIndicators walks its groups, so a meter reply never scans a layout that is
        /// being swapped.
        /// </summary>
        private object layoutLocker = new object();
        /// <summary>
        /// The layout on screen; null means none is chosen, and the toolbar then shows the
        /// LayoutNotSelected text.
        /// </summary>
        private ILayoutItem currentLayout;
        /// <summary>
        /// First item of the matrix's indicator settings manager; passed to every rebuild and
        /// cloned as the starting point of the settings editor.
        /// </summary>
        private ICommonIndicatorSettings defaultIndicatorSettings;
        private List<IndicatorlViewCtrl> LevelCtrls = new List<IndicatorlViewCtrl>();
        /// <summary>
        /// Gates OnMatrixStateItemsLoadedEvent: once true, further ItemsLoaded states are ignored,
        /// so only a reconnect, a change to the current layout or a settings save (each of which
        /// clears it) makes the panel rebuild.
        /// </summary>
        private bool configurationWasLoaded;

        /// <summary>
        /// Last matrix type seen; OnChangeActiveMatrix compares against it so repeating the same
        /// type does not reconnect.
        /// </summary>
        private ActiveMatrixType ConnectedMatrixType;
        private MatrixStateQueue StateQueue = new MatrixStateQueue();
        /// <summary>
        /// Key under which OtherCustomLayout stores the status bar visibility entry.
        /// </summary>
        private string StatusBarLayoutId = "StatusBar";
        /// <summary>
        /// Key under which OtherCustomLayout stores the saved window size entry.
        /// </summary>
        private string WndSizeLayoutId = "WndSize";

        /// <summary>
        /// Splitter positions per layout, keyed by layout Id, with one entry per group Id.
        /// </summary>
        private LayoutSettingsManager LayoutSetManager;
        private MeterControlUserSettings UserSettings;
        /// <summary>
        /// Holds the status bar and window size entries; it is cleared and refilled on every save.
        /// </summary>
        private LayoutSettingsManager OtherCustomLayout;
        /// <summary>
        /// Saved window size still waiting to be reached; OnSizeChanged clears it after the one
        /// rebuild it triggers.
        /// </summary>
        private LayoutSettings WndSizeSettings;

        #endregion Fields

        #region Life Cycle Of Plugin

        /// <summary>
        /// The designer code creates UpdateUITimer enabled with a 40 ms interval, so queued states
        /// start being drained as soon as the control exists.
        /// </summary>
        public RouterMeterControlPlugin()
        {
            InitializeComponent();

            MatrixStatusView = new ActiveMatrixStatusViewChanger(this);

            // Handlers are wired before SetSite can enqueue Connected, so no queued state is
            // raised with nothing attached.
            StateQueue.OnMatrixStateConnectedEvent += OnMatrixStateConnectedEvent;
            StateQueue.OnMatrixStateDisconnectedEvent += OnMatrixStateDisconnectedEvent;
            StateQueue.OnMatrixStateItemsLoadedEvent += OnMatrixStateItemsLoadedEvent;
            StateQueue.OnMatrixStateConfigLoadedEvent += OnMatrixStateConfigLoadedEvent;
            StateQueue.OnMatrixPflItemsLoadedEvent += OnMatrixPflItemsLoadedEvent;
            StateQueue.OnMatrixIndicatorSettingsEvent += OnMatrixIndicatorSettingsEvent;

            // Registers this assembly's resources under the "RouterManualControl" key so the
            // localized display name, description and category attributes used by the property
            // editor resolve to its strings.
            NetHelpers.Localized.LocalizedDisplayNameAttribute.SetResourceManager("RouterManualControl", Resources.ResourceManager);
            D3API.PropertyGrid.LocalizedDescriptionAttribute.SetResourceManager("RouterManualControl", Resources.ResourceManager);
            D3API.PropertyGrid.LocalizedCategoryAttribute.SetResourceManager("RouterManualControl", Resources.ResourceManager);
        }

        /// <summary>
        /// Receives the host site; PluginSite must be assigned before LoadSettings, which builds
        /// every settings key from its UniqueId.
        /// </summary>
        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;

            DebugLog.Register("RouterMeterControlPlugin", "Router meter control", true);

            LoadSettings();

            // Future active-matrix changes and config replies arrive through these two manager
            // events.
            RouterMatrixManager.MatrixManager.OnChangeActiveMatrix += new ChangeActiveMatrixEvent(OnChangeActiveMatrix);
            RouterMatrixManager.MatrixManager.OnMatrixConfigReply += new MatrixConfigReply(OnMatrixConfigReply);

            // A matrix that is already active when the plugin starts raises no change event, so
            // its type is recorded and Connected is queued by hand.
            IMatrixControl matrixControl = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
            if (matrixControl != null)
            {
                ConnectedMatrixType = matrixControl.Settings.ActiveMatrixType;
                StateQueue.AddStateToQueue(MatrixQueueState.Connected);
            }

        }

        /// <summary>
        /// Detaches the two manager events; removing a new delegate works because delegates compare
        /// equal by target and method.
        /// </summary>
        public void Shutdown()
        {
            RouterMatrixManager.MatrixManager.OnMatrixConfigReply -= new MatrixConfigReply(OnMatrixConfigReply);
            RouterMatrixManager.MatrixManager.OnChangeActiveMatrix -= new ChangeActiveMatrixEvent(OnChangeActiveMatrix);
            PluginSite = null;
        }

        /// <summary>
        /// Applies the configured culture and then attaches this control to the host's parent
        /// window; any failure is logged and reported to the host as false.
        /// </summary>
        public bool CreateChildWnd(Object parent_window)
        {
            try
            {
                Culture.SetCulture(Configuration.GetCurrentCulture());
                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception exc)
            {
                SendException("Component initialization error", exc);
                return false;
            }
            return true;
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
        /// Settings are saved before Dispose because SaveSettings reads splitter distances and the
        /// control size from live controls.
        /// </summary>
        public void DestroyWindow()
        {
            SaveSettings();
            Dispose();
        }

        #endregion Life Cycle Of Plugin

        #region ITask interface

        /// <summary>
        /// Accepts any configuration lines without reading them.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            return true;
        }

        public void ConfigFinished()
        {
        }

        #endregion ITask interface

        #region Configuration

        private bool ConfigurationWasLoaded()
        {
            return configurationWasLoaded;
        }

        private void SetConfigurationLoadedFlag(bool flag)
        {
            configurationWasLoaded = flag;
        }

        #region Exceptions and logs

        /// <summary>
        /// Writes one error entry such as "Component initialization error: &lt;exception
        /// message&gt;" followed by the stack trace on a new line.
        /// </summary>
        private void SendException(string message, Exception exception)
        {
            DebugLog.DoDbgLog("RouterScheduleControlPlugin", "MSG",
                string.Format(message + ": {0}\n{1}",
                exception.Message, exception.StackTrace),
                EVT_LOG_TYPE.error);
        }

        #endregion Exceptions and logs

        /// <summary>
        /// Creates the three stores with keys derived from the site id, for example a UniqueId of 7
        /// gives "GroupScheme_7", "OtherCustomLayout_7" and "UserSettings_7", and loads each from
        /// the host's persistence.
        /// </summary>
        private void LoadSettings()
        {
            LayoutSetManager = new LayoutSettingsManager("GroupScheme_" + PluginSite.UniqueId);
            OtherCustomLayout = new LayoutSettingsManager("OtherCustomLayout_" + PluginSite.UniqueId);
            LayoutSetManager.LoadSettings(PluginSite as IPluginSitePersist);
            OtherCustomLayout.LoadSettings(PluginSite as IPluginSitePersist);

            UserSettings = new MeterControlUserSettings("UserSettings_" + PluginSite.UniqueId);
            UserSettings.LoadSettings(PluginSite as IPluginSitePersist);


            // The stored visibility is applied only when the entry has the StatusbarSettings type;
            // otherwise the designer defaults (visible, menu item checked) remain.
            ILayoutSettings statusBarSettings = OtherCustomLayout.GetSettings(StatusBarLayoutId, StatusBarStrip.Name);
            if ((statusBarSettings != null) &&
                 (statusBarSettings is StatusbarSettings))
            {
                StatusBarStrip.Visible = (statusBarSettings as StatusbarSettings).Visible;
                this.StatusBarToolStripMenuItem.Checked = StatusBarStrip.Visible;
            }

            // The saved size is not applied here; it is kept for OnSizeChanged, which rebuilds
            // once the window has grown to it.
            ILayoutSettings wndSize = OtherCustomLayout.GetSettings(WndSizeLayoutId, "WndSize_" + PluginSite.UniqueId);
            if ((wndSize != null) &&
                 (wndSize is LayoutSettings))
            {
                WndSizeSettings = (LayoutSettings)wndSize;
            }
        }

        /// <summary>
        /// OtherCustomLayout is emptied first so only the current status bar and window size
        /// entries are written.
        /// </summary>
        private void SaveSettings()
        {
            OtherCustomLayout.ClearAll();
            OtherCustomLayout.AddSettings(StatusBarLayoutId, new StatusbarSettings(StatusBarStrip.Name, StatusBarStrip.Visible));
            OtherCustomLayout.AddSettings(WndSizeLayoutId, new LayoutSettings("WndSize_" + PluginSite.UniqueId, this.Width, this.Height));
            // Refreshes the current layout's splitter entries before LayoutSetManager is
            // persisted.
            SaveLastVisibleLayout(ControlsPanel, currentLayout);
            LayoutSetManager.SaveSettings(PluginSite as IPluginSitePersist);
            UserSettings.SaveSettings(PluginSite as IPluginSitePersist);
            OtherCustomLayout.SaveSettings(PluginSite as IPluginSitePersist);
        }

        #endregion Configuration

        #region External Events Handlers

        /// <summary>
        /// None queues Disconnected; a type different from the recorded one queues Connected; the
        /// same type again does nothing.
        /// </summary>
        private void OnChangeActiveMatrix(ActiveMatrixType matrixType)
        {
            if (matrixType == ActiveMatrixType.None)
            {
                ConnectedMatrixType = matrixType;
                StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
                return;
            }

            if (ConnectedMatrixType != matrixType)
            {
                ConnectedMatrixType = matrixType;
                StateQueue.AddStateToQueue(MatrixQueueState.Connected);
                return;
            }
        }

        /// <summary>
        /// Each handler is removed before being added, so repeated connects to the same control
        /// never register it twice.
        /// </summary>
        private void EventSubscribe(IMatrixControl matrixControl)
        {
            if (matrixControl == null)
                return;

            matrixControl.SubscribeMeter.OnReplyItemsLoaded -= OnReplyItemsLoaded;
            matrixControl.SubscribeMeter.OnReplyItemsLoaded += OnReplyItemsLoaded;

            matrixControl.SubscribeMeter.OnReplyTimeout -= OnReplyTimeout;
            matrixControl.SubscribeMeter.OnReplyTimeout += OnReplyTimeout;

            matrixControl.SubscribeMeter.OnReplyError -= OnReplyError;
            matrixControl.SubscribeMeter.OnReplyError += OnReplyError;

            matrixControl.PflManager.OnReplyValue -= OnPflReplyValue;
            matrixControl.PflManager.OnReplyValue += OnPflReplyValue;

            matrixControl.PflManager.OnReplyItemsLoaded -= OnPflReplyItemsLoaded;
            matrixControl.PflManager.OnReplyItemsLoaded += OnPflReplyItemsLoaded;

            matrixControl.IndicatorLayoutManager.OnReplyItemsLoaded -= OnMatrixActivateReplyItemsLoaded;
            matrixControl.IndicatorLayoutManager.OnReplyItemsLoaded += OnMatrixActivateReplyItemsLoaded;

            matrixControl.IndicatorLayoutManager.OnReplyValue -= OnIndicatorLayoutNotifyValue;
            matrixControl.IndicatorLayoutManager.OnReplyValue += OnIndicatorLayoutNotifyValue;

            matrixControl.IndicatorSettingsManager.OnReplyValue -= OnIndicatorSettingsReplyValue;
            matrixControl.IndicatorSettingsManager.OnReplyValue += OnIndicatorSettingsReplyValue;

            matrixControl.IndicatorSettingsManager.OnReplyItemsLoaded -= OnMatrixReplyIndicatorSettingsItems;
            matrixControl.IndicatorSettingsManager.OnReplyItemsLoaded += OnMatrixReplyIndicatorSettingsItems;

            // Starts the load chain: the settings reply queues IndicatorSettings, whose handler
            // loads the layouts.
            matrixControl.IndicatorSettingsManager.LoadItems();

        }

        /// <summary>
        /// Any reply with the layout list queues ItemsLoaded; it only rebuilds while
        /// configurationWasLoaded is false.
        /// </summary>
        private void OnMatrixActivateReplyItemsLoaded(ICustomItemEntity entity)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.ItemsLoaded);
        }

        /// <summary>
        /// A change to the layout on screen clears the loaded flag so the next ItemsLoaded
        /// re-resolves and rebuilds it; changes to other layouts are ignored.
        /// </summary>
        private void OnIndicatorLayoutNotifyValue(MatrixTypes.ICustomItem item)
        {
            if (currentLayout == null || item == null)
                return;

            if (currentLayout.Id == item.Id)
            {
                SetConfigurationLoadedFlag(false);
                StateQueue.AddStateToQueue(MatrixQueueState.ItemsLoaded);
            }
        }

        /// <summary>
        /// Queues ConfigLoaded, whose handler recomputes every button's state against the matrix
        /// outputs.
        /// </summary>
        private void OnMatrixConfigReply(IMatrixControl matrixCtrl, List<MatrixTypes.MatrixPin> matrixPinItems)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.ConfigLoaded);
        }

        /// <summary>
        /// Both a single PFL value and a full PFL list map to the same state, which refreshes PFL
        /// marks on all indicators.
        /// </summary>
        private void OnPflReplyValue(MatrixTypes.ICustomItem item)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.PflItemsLoaded);
        }

        private void OnPflReplyItemsLoaded(ICustomItemEntity entity)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.PflItemsLoaded);
        }

        /// <summary>
        /// Both list and single-value settings replies map to the IndicatorSettings state.
        /// </summary>
        private void OnMatrixReplyIndicatorSettingsItems(ICustomItemEntity entity)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.IndicatorSettings);
        }

        private void OnIndicatorSettingsReplyValue(MatrixTypes.ICustomItem item)
        {
            StateQueue.AddStateToQueue(MatrixQueueState.IndicatorSettings);
        }

        /// <summary>
        /// Pushes each reported meter value into every indicator whose meter id matches; the cast
        /// requires each reply item to implement IMeterItem.
        /// </summary>
        private void OnReplyItemsLoaded(ICustomItemEntity entity)
        {
            foreach (MatrixTypes.ICustomItem metItem in entity.Items)
            {
                List<IIndicatorData> indicators = FindIndicators(metItem.Id);
                foreach (IIndicatorData i in indicators)
                {
                    i.UpdateValues((IMeterItem)metItem);
                }
            }
        }

        /// <summary>
        /// Collects matches into a new list under the lock, so value updates run after the lock is
        /// released; with no layout it returns an empty list, and a meter used in several groups
        /// yields one entry per indicator.
        /// </summary>
        private List<IIndicatorData> FindIndicators(string id)
        {
            List<IIndicatorData> indicators = new List<IIndicatorData>();
            lock (layoutLocker)
            {
                if (currentLayout == null)
                    return indicators;

                foreach (IGroup g in currentLayout.Groups)
                {
                    indicators.AddRange(g.Indicators.FindAll(
                        delegate(IIndicatorData item)
                        {
                            return item.MeterItem.Id == id;
                        }));
                }
            }

            return indicators;
        }

        private void OnReplyError(MatrixTypes.ICustomItem preset, IReplyError error)
        {
        }

        private void OnReplyTimeout(MatrixTypes.ICustomItem item)
        {
        }

        #endregion External Events Handlers

        /// <summary>
        /// Shows a warning box and returns false when no matrix is active, so menu handlers stop
        /// before touching it.
        /// </summary>
        private bool CheckActiveMatrix()
        {
            IMatrixControl matrix = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
            if (matrix == null)
            {
                MessageBox.Show(Resources.NoActiveMatrix, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void UpdateLayoutName()
        {
            if (currentLayout == null)
                this.LayoutNameToolStripItem.Text = Resources.LayoutNotSelected;
            else
                this.LayoutNameToolStripItem.Text = currentLayout.UserName;
        }

        /// <summary>
        /// Splitters are saved first, then AsyncRequestForm waits for the layout list; Cancel there
        /// aborts without changes.
        /// </summary>
        private void GroupEditMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckActiveMatrix()) return;
            SaveLastVisibleLayout(ControlsPanel, currentLayout);

            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            AsyncRequestForm af = new AsyncRequestForm(matrix.IndicatorLayoutManager);
            if (DialogResult.Cancel == af.ShowDialog(this))  //scheme list has been not load
                return;

            // The dialog receives a clone, so edits made inside it do not reach currentLayout
            // directly.
            LayoutsList list = new LayoutsList(matrix, UserSettings);
            list.SelectedLayoutItem = currentLayout == null ? null : (ILayoutItem)currentLayout.Clone();
            list.ShowDialog(this);

            //remove not selected layout from meter subscribe
            RemoveItemsFromSubscribe(currentLayout);
            SaveLastVisibleLayout(ControlsPanel, currentLayout);



            // && binds tighter than ||, so this switches layouts only when a different Id is
            // selected or when none was shown and one is now chosen; keeping the same layout or
            // selecting nothing leaves the controls as they are.
            if ((currentLayout != null) && (list.SelectedLayoutItem != null) && (currentLayout.Id != list.SelectedLayoutItem.Id) ||
                (currentLayout == null) && (list.SelectedLayoutItem != null))
            {
                UpdateCurrentLayout(list.SelectedLayoutItem);
                RebuildControls(matrix, currentLayout, defaultIndicatorSettings);
            }

            //subscribe selected layout to meter
            AddItemsToSubscribe(currentLayout);

            SubcribeToValues();
            UpdateButtonsState(matrix, currentLayout);
        }

        /// <summary>
        /// Looks up the layout whose Id equals the user's default layout id; items that are not
        /// layouts are skipped, and no match leaves currentLayout null.
        /// </summary>
        private void SetDefaultLayout()
        {
            IMatrixControl matrix = RouterMatrixManager.MatrixManager.ActiveMatrixControl;
            if (matrix == null)
                return;

            ILayoutItem item =
                matrix.IndicatorLayoutManager.Items.Find(
                delegate(MatrixTypes.ICustomItem t)
                {
                    ILayoutItem match = t as ILayoutItem;
                    if (match == null)
                        return false;
                    return match.Id == UserSettings.DefaultLayoutId;
                }) as ILayoutItem;

            lock (layoutLocker)
            {
                currentLayout = item;
            }
            UpdateLayoutName();
        }

        /// <summary>
        /// Re-resolves the given layout by Id against the manager's current items, so currentLayout
        /// refers to the manager's object and not a clone or an outdated copy; a null argument or a
        /// missing Id gives null.
        /// </summary>
        private void UpdateCurrentLayout(ILayoutItem usedLayout)
        {
            try
            {
                IMatrixControl matrix =
                    RouterMatrixManager.MatrixManager.ActiveMatrixControl;

                if (matrix == null)
                {
                    currentLayout = null;
                    return;
                }

                ILayoutItem item =
                    matrix.IndicatorLayoutManager.Items.Find(
                    delegate(MatrixTypes.ICustomItem t)
                    {
                        ILayoutItem match = t as ILayoutItem;
                        if (match == null)
                            return false;
                        return (usedLayout != null) && (match.Id == usedLayout.Id);
                    }) as ILayoutItem;

                lock (layoutLocker)
                {
                    currentLayout = item;
                }
            }
            finally
            {
                // Runs in finally so the toolbar name is refreshed even on the early return with
                // no matrix.
                UpdateLayoutName();
            }
        }

        /// <summary>
        /// Clones each indicator's meter item and stamps it with this site's UniqueId, so the
        /// layout's own items are left unchanged; a null layout gives an empty list.
        /// </summary>
        private List<MatrixTypes.ICustomItem> GetSubscribeItems(ILayoutItem layoutItem)
        {
            List<MatrixTypes.ICustomItem> subscribeItems = new List<MatrixTypes.ICustomItem>();
            if (layoutItem == null)
                return subscribeItems;

            foreach (IGroup g in layoutItem.Groups)
            {
                foreach (IIndicatorData ind in g.Indicators)
                {
                    IMeterItem tmpMeterItem = (IMeterItem)ind.MeterItem.Clone();
                    tmpMeterItem.OwnerId = PluginSite.UniqueId;
                    subscribeItems.Add(tmpMeterItem);
                }
            }
            return subscribeItems;
        }

        /// <summary>
        /// No active matrix means nothing is subscribed; SubcribeToValues must follow for the added
        /// items to be requested.
        /// </summary>
        private void AddItemsToSubscribe(ILayoutItem layoutItem)
        {
            IMatrixControl matrix =
            RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            List<MatrixTypes.ICustomItem> subscribeItems = GetSubscribeItems(layoutItem);
            matrix.SubscribeMeter.AddToSubscribe(subscribeItems);
        }

        private void RemoveItemsFromSubscribe(ILayoutItem layoutItem)
        {
            IMatrixControl matrix =
            RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            List<MatrixTypes.ICustomItem> subscribeItems = GetSubscribeItems(layoutItem);
            matrix.SubscribeMeter.RemoveFromSubscribe(subscribeItems);
        }

        private void SubcribeToValues()
        {
            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            matrix.SubscribeMeter.Subscribe();
        }

        /// <summary>
        /// Takes the largest title font height over group fonts and over indicator fonts that
        /// override the group's settings, then doubles it; for example group 13 px, an overriding
        /// indicator 16 px and a non-overriding one 20 px give 32. No groups give 0.
        /// </summary>
        private int GetMaxIndicatorTitleFontHeight(List<IGroup> groups)
        {
            int maxLabelFontHeight = 0;
            foreach (IGroup g in groups)
            {
                maxLabelFontHeight = Math.Max(maxLabelFontHeight, g.IndicatorSettings.TextFont.Height);
                foreach (IIndicatorData ind in g.Indicators)
                {
                    if (ind.IndicatorSettings.OverrideCmnSettings)
                        maxLabelFontHeight = Math.Max(maxLabelFontHeight, ind.IndicatorSettings.TextFont.Height);
                }
            }
            return maxLabelFontHeight * 2;
        }

        private void RebuildControls(IMatrixControl matrix, ILayoutItem layoutItem, ICommonIndicatorSettings settings)
        {
            AddControlToPanel(ControlsPanel, matrix, layoutItem, settings);
        }

        private void ClearPanel(Panel parent)
        {
            parent.Controls.Clear();
        }

        /// <summary>
        /// A null layout just empties the panel; otherwise old controls are removed and groups are
        /// laid into a chain of nested vertical-splitter containers, each group sized from its pane
        /// at creation time.
        /// </summary>
        private void AddControlToPanel(
            Panel parent,
            IMatrixControl matrix,
            ILayoutItem layoutItem,
            ICommonIndicatorSettings settings)
        {

            if (layoutItem == null)
            {
                ClearPanel(parent);
                return;
            }

            List<IGroup> groups = layoutItem.Groups;

            parent.Controls.Clear();

            int labelHeight = GetMaxIndicatorTitleFontHeight(groups);

            // The root container fills the panel; further containers are nested in each previous
            // Panel2 below.
            SplitContainer splitCont = CreateSplitContainer();
            parent.Controls.Add(splitCont);

            SplitterPanel panel1 = splitCont.Panel1;
            SplitterPanel panel2 = splitCont.Panel2;
            SplitterPanel parentPanel = panel1;
            Point startPoint = new Point(0, 0);
            for (int i = 0; i < groups.Count; i++)
            {
                Rectangle size = new Rectangle(startPoint, parentPanel.Size);
                IndicatorGroup indicatorGroup = new IndicatorGroup(matrix, groups[i], settings, size, labelHeight);
                // The group Id is stored in Tag so WalkAndSaveSplittersDistance can key the saved
                // distances by group.
                indicatorGroup.Tag = groups[i].Id;

                ILayoutSettings savedSets = LayoutSetManager.GetSettings(layoutItem.Id, groups[i].Id);
                if ((savedSets != null) && (savedSets is LayoutSettings))
                {
                    // Saved Height restores the group's own splitter; saved Width moves the
                    // container's splitter only if it lies strictly inside the allowed range.
                    indicatorGroup.SplitterDistance = (savedSets as LayoutSettings).Height;
                    try
                    {
                        int width = (savedSets as LayoutSettings).Width;
                        // With Panel1MinSize 10, Panel2MinSize 0 and a 500 px container, a saved
                        // width of 120 is applied while 5 or 500 is ignored; any exception from
                        // setting the distance is swallowed.
                        if (splitCont.Panel1MinSize < width &&
                            width < splitCont.Width - splitCont.Panel2MinSize)
                        {
                            splitCont.SplitterDistance = width;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Without saved values the container's splitter is placed at the new
                        // group's width, under the same range check.
                        int width = indicatorGroup.Size.Width;
                        if (splitCont.Panel1MinSize < width &&
                            width < splitCont.Width - splitCont.Panel2MinSize)
                        {
                            splitCont.SplitterDistance = width;
                        }
                    }
                    catch
                    {
                    }
                }

                parentPanel.Controls.Add(indicatorGroup);

                // While at least two more groups remain after this one, a new container is
                // nested in Panel2 so the next group gets its own splitter. For example, three
                // groups give root.Panel1, child.Panel1 and child.Panel2.
                if (groups.Count - i > 2)
                {
                    //добавляем новый сплтиер
                    //размещаем в одном сплиттер в верхней половине,
                    //а второй в нижней

                    splitCont = CreateSplitContainer();
                    panel2.Controls.Add(splitCont);
                    SplitterPanel newParentPanel = splitCont.Panel1;
                    panel2 = splitCont.Panel2;

                    parentPanel = newParentPanel;
                }
                else
                {
                    // The last two groups share the final container: once this branch is taken,
                    // later groups go into its Panel2, and with a single group the root's Panel2
                    // stays empty.
                    parentPanel = panel2;
                }
            }
        }

        /// <summary>
        /// Uses the default vertical splitter, so groups sit side by side; FixedPanel keeps
        /// Panel1's width when the window resizes, and Panel2MinSize 0 lets the last pane shrink to
        /// nothing.
        /// </summary>
        private SplitContainer CreateSplitContainer()
        {
            return new SplitContainer()
            {
                Dock = DockStyle.Fill,
                Panel1MinSize = 10,
                Panel2MinSize = 0,
                FixedPanel = FixedPanel.Panel1
            };
        }

        /// <summary>
        /// Clears the layout's stored entries before walking, so groups no longer present leave
        /// nothing behind; an empty panel therefore ends with no stored entries for that layout.
        /// </summary>
        private void SaveLastVisibleLayout(Panel parentCtrl, ILayoutItem layoutItem)
        {
            if (layoutItem == null) return;

            string layoutId = layoutItem.Id;
            LayoutSetManager.Clear(layoutId);
            if (parentCtrl.Controls.Count == 0)
                return;

            WalkAndSaveSplittersDistance(parentCtrl.Controls[0], layoutItem);
        }

        /// <summary>
        /// Mirrors AddControlToPanel: for each container, a group in Panel1 or Panel2 is stored
        /// with that container's SplitterDistance as Width and its own SplitterDistance as Height,
        /// and a nested container in Panel2 is walked recursively.
        /// </summary>
        private void WalkAndSaveSplittersDistance(Control parent, ILayoutItem layoutItem)
        {
            SplitContainer splitCont = parent as SplitContainer;
            if (splitCont == null)
                return;


            if (splitCont.Panel1.Controls.Count != 0)
            {
                Control childCtrl = splitCont.Panel1.Controls[0];
                if (childCtrl is IndicatorGroup)
                {
                    LayoutSettings savedValues = new LayoutSettings();
                    savedValues.Id = (string)(childCtrl as IndicatorGroup).Tag;
                    savedValues.Width = splitCont.SplitterDistance;
                    savedValues.Height = (childCtrl as IndicatorGroup).SplitterDistance;
                    LayoutSetManager.AddSettings(layoutItem.Id, savedValues);
                }
            }


            if (splitCont.Panel2.Controls.Count != 0)
            {
                Control childCtrl = splitCont.Panel2.Controls[0];
                if (childCtrl is IndicatorGroup)
                {
                    LayoutSettings savedValues = new LayoutSettings();
                    savedValues.Id = (string)(childCtrl as IndicatorGroup).Tag;
                    savedValues.Width = splitCont.SplitterDistance;
                    savedValues.Height = (childCtrl as IndicatorGroup).SplitterDistance;
                    LayoutSetManager.AddSettings(layoutItem.Id, savedValues);
                }
                else if (childCtrl is SplitContainer)
                {
                    WalkAndSaveSplittersDistance(childCtrl, layoutItem);
                }

            }
        }


        /// <summary>
        /// Edits a clone of the default settings, or a new set with a fresh Guid id when none has
        /// arrived yet, so cancelling leaves the current settings untouched.
        /// </summary>
        private void IndicatorMenuItem_ButtonClick(object sender, EventArgs e)
        {
            if (!CheckActiveMatrix()) return;
            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            ICommonIndicatorSettings editedSettings = defaultIndicatorSettings == null ? null :
                (ICommonIndicatorSettings)defaultIndicatorSettings.Clone();

            if (editedSettings == null)
            {
                editedSettings = new CommonIndicatorSettings();
                editedSettings.Id = Guid.NewGuid().ToString();
            }

            List<ISettingsObject> settings = new List<ISettingsObject>();
            settings.Add(editedSettings.IndicatorLayoutSettings);
            settings.Add(editedSettings.IndicatorMeterSettings);

            using (MultiplyPropertyEditor propEditor = new MultiplyPropertyEditor())
            {
                propEditor.Text = Resources.IndicatorSettingsEditor;
                propEditor.Tune(settings);

                if (DialogResult.Cancel == propEditor.ShowDialog())
                    return;

                // Splitters are saved and the loaded flag cleared, so if the save produces a
                // settings reply, the chain that reloads the layouts ends in an ItemsLoaded that
                // rebuilds the panel with the new settings.
                SaveLastVisibleLayout(ControlsPanel, currentLayout);
                SetConfigurationLoadedFlag(false);

                editedSettings.State = MatrixTypes.ItemState.Updating;
                matrix.IndicatorSettingsManager.TrySaveItem(editedSettings);

            }
        }

        /// <summary>
        /// A WinForms timer ticks on the UI thread, so states queued from matrix callbacks are
        /// handled where the controls can be touched.
        /// </summary>
        private void OnUpdateUITimer(object sender, EventArgs e)
        {


            StateQueue.CheckQueueState();
        }

        /// <summary>
        /// If the matrix vanished before the state was handled, Disconnected is queued instead;
        /// otherwise the loaded flag is cleared so the coming ItemsLoaded rebuilds.
        /// </summary>
        private void OnMatrixStateConnectedEvent()
        {
            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
            {
                StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
                return;
            }

            SetConfigurationLoadedFlag(false);
            ConnectedMatrixType = matrix.Settings.ActiveMatrixType;

            EventSubscribe(matrix);

            // The status label gets the Axia or Synapse name only when the matrix status reports
            // true and has one of those types; otherwise the name is empty.
            string matrixType = string.Empty;
            if (matrix.Status.Status)
            {
                if (matrix.Status.Type == MatrixTypes.MatrixTypes.Axia)
                    matrixType = MatrixTypes.Constants.Axia;
                else if (matrix.Status.Type == MatrixTypes.MatrixTypes.Synapse)
                    matrixType = MatrixTypes.Constants.Synapse;

            }

            MatrixStatusView.ChangeActiveMatrixStatus(MatrixToolStripStatusLabel, ConnectedMatrixType, matrixType);
        }

        /// <summary>
        /// Empties the panel, resets the status label and sets currentLayout to null through
        /// UpdateCurrentLayout, which yields null with or without a matrix.
        /// </summary>
        private void OnMatrixStateDisconnectedEvent()
        {
            ConnectedMatrixType = ActiveMatrixType.None;

            ClearPanel(ControlsPanel);
            MatrixStatusView.ChangeActiveMatrixStatus(MatrixToolStripStatusLabel, ConnectedMatrixType, string.Empty);

            UpdateCurrentLayout(null);

        }

        /// <summary>
        /// Skipped once configuration was loaded; otherwise the layout is resolved, drawn,
        /// subscribed and the matrix config requested, whose reply through OnMatrixConfigReply
        /// queues ConfigLoaded to set button states.
        /// </summary>
        private void OnMatrixStateItemsLoadedEvent()
        {
            if (ConfigurationWasLoaded())
                return;

            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
            {
                StateQueue.AddStateToQueue(MatrixQueueState.Disconnected);
                return;
            }

            // Without a current layout the user's default is tried; if none matches, the rebuild
            // below just empties the panel and an empty list is subscribed.
            if (currentLayout == null)
            {
                SetDefaultLayout();
            }
            else
            {
                UpdateCurrentLayout(currentLayout);
            }

            RebuildControls(matrix, currentLayout, defaultIndicatorSettings);

            //subscribe selected layout to meter
            AddItemsToSubscribe(currentLayout);

            SubcribeToValues();
            matrix.GetConfigRequest();

            // Set last, so any earlier return leaves the next ItemsLoaded free to try again.
            SetConfigurationLoadedFlag(true);
        }

        private void OnMatrixStateConfigLoadedEvent()
        {
            IMatrixControl matrix =
                RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            UpdateButtonsState(matrix, currentLayout);

        }

        /// <summary>
        /// Marks each indicator of the current layout with whether PFL is active for its pin.
        /// </summary>
        private void OnMatrixPflItemsLoadedEvent()
        {
            IMatrixControl matrix =
            RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            if (currentLayout == null)
                return;

            foreach (IGroup g in currentLayout.Groups)
                foreach (IIndicatorData id in g.Indicators)
                {
                    id.SetPfl(PflHelper.IsActivePfl(matrix, id.Pin));
                }
        }

        /// <summary>
        /// The first settings item becomes the default; an empty list keeps the previous default,
        /// and a first item of another type sets it to null. Loading the layouts afterwards
        /// continues the chain to ItemsLoaded.
        /// </summary>
        private void OnMatrixIndicatorSettingsEvent()
        {
            IMatrixControl matrix =
            RouterMatrixManager.MatrixManager.ActiveMatrixControl;

            if (matrix == null)
                return;

            ICustomItemManager items = matrix.IndicatorSettingsManager;
            if ((items != null) && (items.Items.Count > 0))
            {
                defaultIndicatorSettings = items.Items[0] as ICommonIndicatorSettings;
            }

            matrix.IndicatorLayoutManager.LoadItems();
        }

        /// <summary>
        /// Reads the output pins once and sends every button of every group its computed on/off
        /// state.
        /// </summary>
        private void UpdateButtonsState(IMatrixControl matrix, ILayoutItem layoutItem)
        {
            if (matrix == null || layoutItem == null)
                return;

            List<IGroup> groups = layoutItem.Groups;
            List<MatrixTypes.MatrixPin> outputs = matrix.GetOutputPins();
            foreach (IGroup g in groups)
                foreach (IButtonData id in g.Buttons)
                {
                    id.SendCommutationEvent(CheckButtonState(matrix, id, outputs));
                }
        }

        /// <summary>
        /// A direct commutation is checked alone; a preset or macros is expanded into commutations
        /// that must all hold; a missing or other action type gives false.
        /// </summary>
        private bool CheckButtonState(IMatrixControl matrix, IButtonData item, List<MatrixTypes.MatrixPin> pins)
        {
            if (matrix == null) return false;

            ITaskAction action = item.Action;
            if (action == null)
            {
                return false;
            }
            else if (action is ICommutationAction)
            {
                return CheckCommutation(action as ICommutationAction, pins);
            }
            else if (action is IPresetAction)
            {
                return CheckGroupCommutation(GetCommutationsFromPreset(matrix, action as IPresetAction), pins);
            }
            else if (action is IMacrosAction)
            {
                return CheckGroupCommutation(GetCommutationsFromMacros(matrix, action as IMacrosAction), pins);
            }

            return false;
        }

        /// <summary>
        /// True only when the action's output exists among the current outputs and is mixed from
        /// the action's input; for example an action routing input 12 to output 5 matches an output
        /// 5 whose MatrixMixId is 12.
        /// </summary>
        private bool CheckCommutation(ICommutationAction action, List<MatrixTypes.MatrixPin> pins)
        {
            if (action.OutputPin == null)
                return false;

            MatrixTypes.MatrixPin outputPin = pins.Find(delegate(MatrixTypes.MatrixPin item)
            {
                return item.Id == action.OutputPin.Id;
            });
            if (outputPin == null)
                return false;

            if (action.InputPin == null)
                return false;

            return outputPin.MatrixMixId == action.InputPin.Id;
        }

        /// <summary>
        /// Empty pins or actions give false; commutations are merged by output Id with the later
        /// one winning, and every remaining one must hold. For example 5←1, 5←2, 6←3 checks only
        /// 5←2 and 6←3.
        /// </summary>
        private bool CheckGroupCommutation(List<ICommutationAction> actions, List<MatrixTypes.MatrixPin> pins)
        {
            if (pins.Count == 0 || actions.Count == 0)
                return false;

            Dictionary<string, ICommutationAction> listActions = new Dictionary<string, ICommutationAction>();
            foreach (ICommutationAction ca in actions)
            {
                // Each action here needs a non-null OutputPin.
                string key = ca.OutputPin.Id;
                if (listActions.ContainsKey(key))
                {
                    listActions[key] = ca;
                    continue;
                }
                listActions.Add(key, ca);
            }

            foreach (var pair in listActions)
            {
                if (!CheckCommutation(pair.Value, pins))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the preset by Id among the matrix's current presets and converts its commutations
        /// in order; a null preset, a missing Id or an item that is not a PresetItem gives an empty
        /// list, so the button reads false.
        /// </summary>
        private List<ICommutationAction> GetCommutationsFromPreset(IMatrixControl matrix, IPresetAction action)
        {
            List<ICommutationAction> commutations = new List<ICommutationAction>();
            if (matrix == null || action.Preset == null)
                return commutations;

            List<MatrixTypes.ICustomItem> presetItems = new List<MatrixTypes.ICustomItem>(matrix.PresetManager.Items.Collections());
            MatrixTypes.ICustomItem item = presetItems.Find(delegate(MatrixTypes.ICustomItem tmp)
            {
                return tmp.Id == action.Preset.Id;
            });
            if (item == null)
                return commutations;

            PresetItem preset = item as PresetItem;
            if (preset == null)
                return commutations;

            foreach (Commutation cmt in preset.CommutationList)
            {
                commutations.Add(cmt.GetAsCommutationAction());
            }

            return commutations;
        }

        /// <summary>
        /// Each preset named by the macros is looked up again by Id in the preset manager, so its
        /// current commutations are used; missing presets are skipped, and appending in order lets
        /// later presets win the merge in CheckGroupCommutation.
        /// </summary>
        private List<ICommutationAction> GetCommutationsFromMacros(IMatrixControl matrix, IMacrosAction action)
        {
            List<ICommutationAction> commutations = new List<ICommutationAction>();
            if (matrix == null || action.Macros == null)
                return commutations;

            List<MatrixTypes.ICustomItem> macrosItems = new List<MatrixTypes.ICustomItem>(matrix.MacrosManager.Items.Collections());
            MatrixTypes.ICustomItem item = macrosItems.Find(delegate(MatrixTypes.ICustomItem tmp)
            {
                return tmp.Id == action.Macros.Id;
            });
            if (item == null)
                return commutations;

            MacrosItem macros = item as MacrosItem;
            if (macros == null)
                return commutations;

            List<MatrixTypes.ICustomItem> presetItems = new List<MatrixTypes.ICustomItem>(matrix.PresetManager.Items.Collections());
            foreach (PresetItem preset in macros.Presets)
            {
                MatrixTypes.ICustomItem found = presetItems.Find(delegate(MatrixTypes.ICustomItem tmp)
                {
                    return tmp.Id == preset.Id;
                });
                if (found == null)
                    continue;

                PresetItem ps = found as PresetItem;
                if (ps == null)
                    continue;

                foreach (Commutation cmt in ps.CommutationList)
                {
                    commutations.Add(cmt.GetAsCommutationAction());
                }
            }

            return commutations;
        }

        /// <summary>
        /// Toggles the status bar and its menu check together; SaveSettings persists the state.
        /// </summary>
        private void StatusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StatusBarStrip.Visible = !StatusBarStrip.Visible;
            this.StatusBarToolStripMenuItem.Checked = StatusBarStrip.Visible;
        }

        /// <summary>
        /// Waits until the window reaches the saved size, then rebuilds once so the saved splitter
        /// widths pass the range check against full-size containers; for a saved 800×600, a resize
        /// to 640×480 does nothing, reaching 800×600 rebuilds, and later resizes do nothing.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            if (WndSizeSettings != null &&
                WndSizeSettings.Width <= this.Width &&
                WndSizeSettings.Height <= this.Height)
            {
                WndSizeSettings = null;

                IMatrixControl matrix =
                    RouterMatrixManager.MatrixManager.ActiveMatrixControl;

                if (matrix != null)
                {
                    RebuildControls(matrix, currentLayout, defaultIndicatorSettings);
                    UpdateButtonsState(matrix, currentLayout);
                }
            }
        }

        /// <summary>
        /// Invalidates nested containers in both panels before this one; children that are not
        /// SplitContainers arrive as null and end their recursion at once.
        /// </summary>
        private void InvalidateSplitContainer(SplitContainer splitCont)
        {
            if (splitCont == null)
                return;

            foreach (Control child in splitCont.Panel1.Controls)
                InvalidateSplitContainer(child as SplitContainer);

            foreach (Control child in splitCont.Panel2.Controls)
                InvalidateSplitContainer(child as SplitContainer);

            splitCont.Invalidate();

        }
    }
}
