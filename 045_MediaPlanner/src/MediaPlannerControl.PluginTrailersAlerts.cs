/*
 * Hosts the media planner as a plugin window and manages its trailer (phonogram) grid and its
 * alert display. The host calls SetSite to connect events and CreateChildWnd to run Initialize.
 * Initialize sets the user and the database accessor, which reloads settings, then checks the
 * database version and restores the layout. UpdateTrailersGrid rebuilds the trailer list from the
 * selected media plan, and the add, edit, delete and play handlers work on the trailer selected in
 * that list. Alerts from SendAlert are queued and shown on the UI timer tick.
 * TryResolveEditingData must succeed before a re-initialization, a user change or window
 * destruction, because it lets the user save or discard open editors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.Plugins;
using Solrovan.Unisex;
using Solrovan;
using MediaPlanner.DataAccess;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using NetHelpers.Localized;
using Sys = Solrovan.Sys;
using Timer = System.Timers.Timer;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MediaPlanner.Properties;


namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IDisposable, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart, IEventEndPoint, IMediaPlannerComponent
    {
        #region Fields

        /// <summary> Settings </summary>
        private MediaPlannerComponentSettings settings = new MediaPlannerComponentSettings();

        /// <summary> User Id who is login </summary>
        private int userId = -1;

        /// <summary> Db manager </summary>
        private MediaPlanDBAccessor dataAccessor = null;

        /// <summary> All plonograms </summary>
        private List<Phonogram> _phonograms = new List<Phonogram>( 0 );

        /// <summary> Debug message for a display to a user</summary>
        private readonly ConcurrentQueue<string> _alertsQueue = new ConcurrentQueue<string>();
        /// <summary>
        /// Alerts drained from _alertsQueue on the UI thread are kept here, and the same list
        /// instance is handed to the alert form every time it is shown.
        /// </summary>
        private readonly List<AlertInfo> _alerts = new List<AlertInfo>();

        /// <summary> Debug alert form </summary>
        private AlertForm _alertForm = null;

        /// <summary> Flag for disabling updating of trailer's grid data data </summary>
        private bool _canSelectPhonogram = true;


        #endregion

        #region Properties

        /// <summary>
        /// Path to saving reports.
        /// </summary>
        public string PathToSaveReports { get; set; }

        /// <summary>
        /// Exposes the host callback object that this control uses for logging, permission queries
        /// and trailer playback.
        /// </summary>
        public ExternalEngine CallbackTable { get { return callbackTable; } }

        /// <summary>
        /// Returns the private UserId, which stays -1 until Initialize, ReInitialize or ChangeUser
        /// assigns a user.
        /// </summary>
        public int LogginUserId { get { return UserId; } }

        public MediaPlannerComponentSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        /// <summary> Spots show types </summary>
        public List<SpotShowType> SpotShowTypes { get { return spotShowTypes; } set { spotShowTypes = value; } }

        /// <summary>
        /// Fixed schema version required by the component; Initialize returns false when the
        /// database reports a lower version than this.
        /// </summary>
        public int ComponentDbActualVersion { get { return 620; } }

        /// <summary>
        /// Read from the current settings object, which is replaced on every data accessor change,
        /// so the value follows the most recently loaded settings.
        /// </summary>
        public decimal VatCoeff { get { return Settings.VatCoeff; } }

        public ExternalSettings SettingsNode { get { return settingsNode; } }
        /// <summary>
        /// Database manager.
        /// </summary>
        public MediaPlanDBAccessor DataAccessor
        {
            get { return dataAccessor; }
            // Rejects null and runs CheckConnection before storing, so a connection failure throws
            // and keeps the previous accessor; only after the field is set are settings reloaded.
            private set
            {
                if ( value == null )
                    throw new ArgumentNullException( "value" );
                value.CheckConnection();
                dataAccessor = value;
                // Must come after the field assignment, because OnDataAccessorChange loads the
                // settings through the DataAccessor getter.
                OnDataAccessorChange( EventArgs.Empty );
            }
        }

        /// <summary>
        /// User id who is login.
        /// </summary>
        private int UserId
        {
            get { return userId; }
            // Raises UserChanged on every assignment, even when the id is unchanged.
            set
            {
                userId = value;
                OnUserChange( EventArgs.Empty );
            }
        }

        /// <summary>
        /// Raised after the new accessor is stored and the settings have been reloaded from it.
        /// </summary>
        public event EventHandler DataAccessorChanged;
        /// <summary>
        /// Raised from the UserId setter after the new id is stored.
        /// </summary>
        public event EventHandler UserChanged;

        #endregion


        /// <summary>
        /// Get phonogram currently selected in UI or null if none is selected.
        /// </summary>
        private Phonogram GetSelectedTrailer()
        {
            // Returns null while UpdateTrailersGrid is rebinding, so selection events fired during
            // the rebind do not look up the list being replaced.
            if ( _canSelectPhonogram == false || trailersGrid.SelectedRows.Count == 0 )
                return null;
            try
            {
                // A cell that holds no int makes the cast throw; the exception is logged and the
                // method returns null.
                int phonogramId = (int)trailersGrid.SelectedRows[ 0 ].Cells[ trailerIdColumn.Name ].Value;
                // Looks in the list built by the last UpdateTrailersGrid; an id that is not in
                // that list yields null.
                return _phonograms.FirstOrDefault( x => x.Id == phonogramId );
            }
            catch ( Exception exception )
            {
                callbackTable.SendMessage( EVT_LOG_TYPE.EVT_ERROR, exception.Message );
            }
            return null;
        }


        /// <summary>
        /// Returns false on an empty connection string, on a database older than
        /// ComponentDbActualVersion, or on any exception inside the try; the parent window is
        /// attached only on success paths.
        /// </summary>
        public bool Initialize( object parentWnd, string dbConnectionString, int userId, int culture )
        {
            Application.EnableVisualStyles();

            if ( String.IsNullOrEmpty( dbConnectionString ) )
            {
                callbackTable.SendMessage( (int)EVT_LOG_TYPE.EVT_WARNING, Resources.Str_EmptyDbConnection );
                MessageBox.Show(
                    Resources.Str_EmptyDbConnection,
                    Resources.Str_Alert,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information );
                return false;
            }
            // Controls are built only once; a null components container means the designer
            // controls do not exist yet.
            if ( components == null )
                InitCtrls();
            try
            {
                UserId = userId;
                // Assigning the accessor checks the connection and loads settings, so the settings
                // used below come from this database.
                DataAccessor = new MediaPlanDBAccessor( this, dbConnectionString );
                syncContext = new SyncContext( this );
                syncContext.OnSyncEventsAppear += OnSyncEventsAppear;

                int actualDbVersion = DataAccessor.GetActualDbVersion();
                // Proceeds only when the database version is at least the required version;
                // otherwise it warns the host and the user and stops before any defaults are
                // written.
                if ( ComponentDbActualVersion > actualDbVersion )
                {
                    string message = String.Format( Resources.Str_CheckMdbMpUpdate, actualDbVersion, ComponentDbActualVersion );
                    callbackTable.SendMessage( (int)EVT_LOG_TYPE.EVT_WARNING, message );
                    MessageBox.Show( message, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return false;
                }

                DataAccessor.SetDefaultSpotTypes();
                LoadLayout();
                // Menu items are shown according to the licenses held by the license checker.
                viewingGridsToolStripMenuItem.Visible = MediaPlannerPluginLicenseChecker.HasCommercialScheduleLicense;
                linuxPlayHistoryControlMenuItem.Visible = MediaPlannerPluginLicenseChecker.HasLinuxPlayersVsProfilesLicense;
                // A non-positive user id leaves the control disabled.
                Enabled = userId > 0;
                WindowRelator.SetParent( this, parentWnd );
                // An unset LastClosedDay (default DateTime) is treated as a first run: it is set
                // to now and saved.
                if ( settings.LastClosedDay == default( DateTime ) )
                {
                    settings.LastClosedDay = DateTime.Now;
                    settings.Save( dataAccessor, SettingsNode );
                }
                // The user's login is read from Administration.CurrentUser only when the id is
                // positive.
                WriteLog( String.Format( "@ Login user @ User={0}({1})", userId, userId > 0 ? Administration.CurrentUser.Login : "" ), Actions.Login );
            }
            catch ( Exception e )
            {
                SendException( "Component initialization error", e );
                return false; 
            }
            // These steps sit outside the try, so exceptions here reach the caller instead of
            // returning false.
            DataAccessor.SetDefaultPayments();
            UpdateAttributes();
            CreateReportsIfNotExists();
            return true;
        }

        /// <summary>
        /// Runs only after open editors are resolved; unlike Initialize it skips the version check,
        /// the layout load and the defaults, and it reports success in a message box.
        /// </summary>
        public bool ReInitialize( string dbConnectionString, int userId )
        {
            if ( TryResolveEditingData( Handle ))
            {
                try
                {
                    UserId = userId;
                    DataAccessor = new MediaPlanDBAccessor( this, dbConnectionString );
                    Enabled = userId > 0;
                }
                catch ( Exception e )
                {
                    SendException( "Component re-initialization error", e );
                    return false;
                }
                MessageBox.Show("Component re-initialized");
                return true;
            }
            return false;
        }
        public bool ChangeUser(int userId)
        {
            if ( TryResolveEditingData( Handle ))
            {
                // Caches are cleared so that data cached under the previous user is read again.
                dataAccessor.ClearCovenanteeCache();
                dataAccessor.ClearUsersCache();
                dataAccessor.ClearTatiffScaleCache();
                dataAccessor.ClearMediaPlanCache();

                UserId = userId;
                Enabled = userId > 0;
                WriteLog( String.Format( "@ Change logged user @ User={0}({1})", userId, userId > 0 ? Administration.CurrentUser.Login : "" ), Actions.ChangeUser );
                MessageBox.Show( "User changed!" );
                return true;
            }
            return false;
        }


        #region IBasePlugin

        /// <summary>
        /// Stores the site, binds settings persistence to the host, connects on "MAIN_THREAD" and
        /// subscribes to USER_CHANGED, which OnEvent handles; the cast throws if the site does not
        /// implement IPluginSitePersist.
        /// </summary>
        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;
			
			settingsNode.SetIValueContainer( (IPluginSitePersist)environment );
			
			EventSubscription = EventManager.Connect(this, "MAIN_THREAD");
			EventSubscription.Subscribe("USER_CHANGED", null, null);
        }

        public void Shutdown()
        {
            // Needs SetSite to have run first; otherwise EventSubscription is null.
            EventSubscription.Disconnect();
            EventSubscription = null;
            PluginSite = null;
        }
        #endregion

        #region IWindowPlugin
        /// <summary>
        /// Refuses when the host has no current user; otherwise passes the host's MDB connection
        /// string, the user's DbId and the culture to Initialize.
        /// </summary>
        public bool CreateChildWnd(object parent_window)
        {
            if (Administration.CurrentUser == null)
            {
                callbackTable.SendMessage((int)EVT_LOG_TYPE.EVT_WARNING, Resources.Str_NotUsers);
                MessageBox.Show(Resources.Str_NotUsers, Resources.Str_Alert,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return Initialize(parent_window, MdbEngine.GetDbConnectionString(DB_STR_TYPE.MDB),
                Administration.CurrentUser.DbId, Configuration.GetCurrentCulture());
        }
        #endregion




        #region IWindow Methods

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            SetBounds(x, y, cx, cy);
        }

        public bool CanDestroyWindow()
        {
            // The window may close only if the user resolves or discards all open edits.
            return TryResolveEditingData( Handle );
        }

        public void DestroyWindow()
        {
            // Disposes only when unsaved edits were resolved; after a cancel the control stays
            // alive.
            if ( TryResolveEditingData( Handle ))
            {        
                if ( gridSettings != null )
                    gridSettings.Dispose();
                Dispose();
            }
        }
        #endregion

        #region IConfigMember
        public bool ProcessConfig(string[] strings)
        {
            // Consumes no configuration lines.
            return false;
        }

        public void ConfigFinished()
        {
        }
        #endregion

        #region IEventEndPoint Members

        public string EventEndPointName
        {
            // Requires SetSite, since the name comes from the plugin site.
            get { return PluginSite.UniqueId; }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Only USER_CHANGED is handled, and the user is switched only when the host's user
            // differs, so repeated events have no effect.
            if (evt.Type == "USER_CHANGED")
            {
                if (UserId != Administration.CurrentUser.DbId)
                {
                    ChangeUser(Administration.CurrentUser.DbId);
                }
            }
            // Null means no reply event is returned to the event manager.
            return null;
        }

        #endregion


        #region IDisposable
        public void Dispose()
        {
            // Timers are stopped before they are disposed, and the binding source handlers are
            // detached before the base control is disposed.
            if ( mpStateTimer.Enabled )
                mpStateTimer.Stop();
            if ( _uiTimer.Enabled )
                _uiTimer.Stop();
            syncContext.Dispose();
            mpStateTimer.Dispose();
            _uiTimer.Dispose();
            dataAccessor.Dispose();
            if (contentChecker != null)
                contentChecker.Dispose();

            bindingSourceAccounts.DataSourceChanged -= ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourcePayments.DataSourceChanged -= ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourceMediaPlans.DataSourceChanged -= ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourceCovenantees.DataSourceChanged -= ChangeVisibleColumnsOnDataSourceChanged;

            callbackTable.SendMessage( (int)EVT_LOG_TYPE.EVT_INFO, "Component destroyed" );
            base.Dispose();
        }

        #endregion

        public IntPtr GetControlHandle()
        {
            return Handle;
        }

        public ObjectModel.User GetCurrentUser()
        {
            // Queries the accessor on every call, using the current UserId.
            return dataAccessor.GetUser( UserId );
        }

        public string GetVersion()
        {
            // The version comes from the executing assembly's metadata.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return version.ToString();
        }

        public void SetSize( int width, int height )
        {
            Size = new Size( width, height );
        }

        #region Update Trailers

        /// <summary>
        /// Update grid of trailers according to currently selected mediaplan in the grid of mediaplans.
        /// </summary>
        private void UpdateTrailersGrid()
        {
            try
            {
                // Selection lookups are blocked for the whole rebuild, and the finally block
                // unblocks them even on an early return or an exception.
                _canSelectPhonogram = false;
                MediaPlan mediaPlan = GetSelectedMediaPlan();

                if (mediaPlan == null)
                {
                    // With no media plan selected, an empty table is bound and the buttons are
                    // updated to match.
                    trailersBindingSource.DataSource = new DataTable();
                    UpdateTrailersGridSelection(); 
                    return;
                }
                int? covenanteeId = GetSelectedCovenanteeId();

                // Without the filter, phonograms are loaded from the database by covenantee; with
                // the filter, the selected plan's own phonograms are used.
                if (!phonogramsFilter)
                {
                    // The covenantee id is kept only when one is selected and
                    // unselectContractorBtn is checked; for example, id 7 with the button
                    // unchecked calls GetPhonograms(-1).
                    covenanteeId = covenanteeId.HasValue && unselectContractorBtn.Checked ? covenanteeId : -1;
                    _phonograms = new List<Phonogram>(component.DataAccessor.GetPhonograms(covenanteeId.Value));
                }
                else
                    _phonograms = mediaPlan != null ? new List<Phonogram>(mediaPlan.Phonograms) : new List<Phonogram>();

                // The order of the columns here must match the order of the arguments passed to
                // Rows.Add below.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("id", typeof (int)));
                dataTable.Columns.Add(new DataColumn("CovenanteeName", typeof (string)));
                dataTable.Columns.Add(new DataColumn("Text", typeof (string)));
                dataTable.Columns.Add(new DataColumn("Type", typeof (string)));
                dataTable.Columns.Add(new DataColumn("TypeTemplateName", typeof (string)));
                dataTable.Columns.Add(new DataColumn("Duration", typeof(int)));
                dataTable.Columns.Add(new DataColumn("MediaPlanName", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Category", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Cast", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Voice", typeof(string)));
                foreach (Phonogram phonogram in _phonograms)
                {
                    dataTable.Rows.Add(phonogram.Id, phonogram.CovenanteeName, phonogram.Text, phonogram.Type, phonogram.TypeTemplateName,
                        phonogram.Duration, phonogram.MediaPlanName, phonogram.Category, phonogram.Cast, phonogram.Voice);
                }

                // The selected row index is saved before rebinding and reapplied afterwards, so
                // the selection keeps its position, which may now hold a different phonogram.
                int selectedRowIndex = trailersGrid.GetFirstSelectedRowIndex();
                trailersBindingSource.DataSource = dataTable;
                trailersGrid.SelectRow(selectedRowIndex);
                UpdateTrailersGridSelection();
                trailersGrid.RestoreSortOrder();
                // Content checking restarts for the rebuilt list.
                CheckSpots();
                Debug.WriteLine("CChecker.UpdateGridState = true");
            }
            finally
            {
                _canSelectPhonogram = true;
            }
        }

        private void CheckSpots()
        {
            // The checker is created on first use, and a running check is stopped before the new
            // one starts.
            if (contentChecker == null)
                contentChecker = new ContentChecker(trailersGrid, uiEvents );
            if ( contentChecker.IsStarted )
                contentChecker.StopCheck();
            // A copy is passed, so later reassignments of _phonograms do not change the list the
            // checker works on.
            contentChecker.StartCheck( new List<Phonogram>( _phonograms ) );
        }

        /// <summary>
        /// Update ui state according to current selection in grid.
        /// </summary>
        private void UpdateTrailersGridSelection()
        {
            bool hasSelection = trailersGrid.SelectedRows.Count > 0;
            // Add needs a selected media plan, while edit, delete and play need a selected
            // trailer; UpdatePlayBtnState may then disable play again.
            addTrailerBtn.Enabled = mediaplansGrid.SelectedRows.Count > 0;
            editTrailerBtn.Enabled = hasSelection;
            deleteTrailerBtn.Enabled = hasSelection;
            playTrailerBtn.Enabled = hasSelection;

            UpdatePlayBtnState();
        }

        #endregion

        #region AddTrailer
        /// <summary>
        /// Requires a selected covenantee. Spot templates import the external phonograms into the
        /// selected plan under an editor lock, and other templates create a single phonogram
        /// through the input dialog.
        /// </summary>
        internal bool addTrailer(SpotShowType spotShowType)
        {
            Covenantee covenantee = Getcovenantee();
            if (covenantee == null)
            {
                MessageBox.Show(Resources.Str_SelectCovenantee);
                return false;
            }

            if ( spotShowType.Template == SpotType.Spot )
            {
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                // Refuses when the selected plan is open in an editor form.
                if ( mediaPlan != null && openedMediaPlanForms.Contains( mediaPlan ))
                {
                    MessageBox.Show( Resources.Str_TrailerNotAddMediaplanBlocked );
                    return false;
                }

                // The lock key is the plan name and id joined by an underscore; only a UserLocked
                // error aborts, and other lock failures let the import continue.
                LockEditor lockEditor = new LockEditor( this, String.Format( "{0}_{1}", mediaPlan.Name, mediaPlan.Id ));
                if ( !lockEditor.Lock() && lockEditor.Error == LockEditor.ErrorType.UserLocked )
                {
                    MessageBox.Show( String.Format( "{0}\n{1}", lockEditor.ErrorText, Resources.Str_MpOnlyForReading ),
                                Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return false;
                }

                // Each returned external phonogram becomes its own phonogram with a single inner
                // item.
                List<ExternalPhonogram> externalPhonograms = component.DataAccessor.GetExternalPhonograms( this );
                // Numbering continues after the plan's current maximum; for example, a maximum of
                // 4 and three items give 5, 6 and 7.
                Int16 newPlanNumber = (short) (component.DataAccessor.GetMaxPlanNumber( mediaPlan ) + 1);
                foreach ( IPhonogramItem item in externalPhonograms )
                {
                    Phonogram newPhonogram = new Phonogram( component );
                    ReferenceSet<IPhonogramItem>.ReferenceItem referenceItem = new ReferenceSet<IPhonogramItem>.ReferenceItem( item, null, null,
                        newPhonogram.InnerPhonograms.GetNewNumber() );
                    newPhonogram.InnerPhonograms.Add( referenceItem );

                    newPhonogram.PlanNumber = newPlanNumber++;
                    newPhonogram.MediaPlan = mediaPlan;
                    newPhonogram.CovenanteeID = covenantee.Id;
                    newPhonogram.Type = spotShowType; 
                    newPhonogram.PlacementMethod = component.Settings.DefaultSpotPosition; 
                    component.DataAccessor.UpdatePhonogram( newPhonogram );
                }
                if ( mediaPlan != null )
                    mediaPlan = component.DataAccessor.ReloadMediaPlan( mediaPlan.Id );
                UpdateTrailersGrid();
                // The lock is released only after the plan reload and the grid refresh.
                lockEditor.Unlock();
                return true;
            }
            else
            {
                int covenanteeId = covenantee.Id;
                Phonogram phonogram = PhonogramInput.Get( component, spotShowType.Template, spotShowType.ShowType );
                if ( phonogram != null )
                {
                    MediaPlan mediaPlan = null;
                    if ( mediaplansGrid.SelectedRows.Count > 0 )
                    {
                        // The plan is read from the id in the selected grid row and stays null
                        // when no row is selected.
                        int mediaplanId = (int)mediaplansGrid.SelectedRows[ 0 ].Cells[ mediaPlanIdColumn.Name ].Value;
                        mediaPlan = component.DataAccessor.GetMediaPlan( mediaplanId, true );
                    }
                    phonogram.MediaPlan = mediaPlan;
                    phonogram.CovenanteeID = covenanteeId;
                    // Uses GetMaxPlanNumber with no plan argument, unlike the spot path.
                    phonogram.PlanNumber = (short)( component.DataAccessor.GetMaxPlanNumber() + 1 );
                    component.DataAccessor.UpdatePhonogram( phonogram );
                    // Clearing the plan cache makes later plan reads include the new phonogram.
                    component.DataAccessor.ClearMediaPlanCache();
                    UpdateTrailersGrid();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Grid's event handlers

        private void trailersGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Add number of phonogram
            DataGridViewColumn column = trailersGrid.Columns[e.ColumnIndex];
            if (column == trailerNumberColumn)
            {
                // The number is derived from the row position when the cell is displayed: row
                // index 0 shows 1.
                e.Value = e.RowIndex + 1;
            }
        }

        private void UpdatePlayBtnState()
        {
            Phonogram phonogram = GetSelectedTrailer();
            if (phonogram == null)
                return;
            // Sponsoring spots cannot be played, even though UpdateTrailersGridSelection enabled
            // the button.
            playTrailerBtn.Enabled = phonogram.Type.Template != SpotType.SponsoringSpot;
        }

        private void trailersGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateTrailersGridSelection();
        }

        private void trailersGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Only keys pressed without Ctrl, Alt or Shift are handled; the values are the key
            // codes named beside each case.
            if (e.Control == false && e.Alt == false && e.Shift == false)
            {
                switch (e.KeyValue)
                {
                    case 36: // Home
                        SetCurrentGridRow(trailersGrid, 0);
                        break;
                    case 35: // End
                        // Passes the row count as the target row.
                        SetCurrentGridRow(trailersGrid, trailersGrid.Rows.Count);
                        break;
                    case 45: // Insert
                        addTrailerBtn.ShowDropDown();
                        break;
                    case 46: // Delete
                        // Delete and Enter reuse the button handlers with null arguments, and
                        // those handlers do not read their arguments.
                        deleteTrailerBtn_Click(null, null);
                        break;
                    case 13: // Enter
                        editTrailerBtn_Click(null, null);
                        break;
                }
            }
        }

        private void trailersGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            editTrailerBtn_Click(null, null);
        }
        #endregion

        #region Trailer's events handlers
        /// <summary>
        /// A first pass aborts before anything plays if any inner external item is marked removed.
        /// A second pass plays the items in order but stops at the first missing file, so earlier
        /// items may already have been sent to the host.
        /// </summary>
        private void playTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram currentPhonogram = GetSelectedTrailer();
            if (currentPhonogram != null)
            {
                foreach ( IPhonogramItem phonogram in currentPhonogram.InnerPhonograms.Items )
                {
                    if ( phonogram is ExternalPhonogram )
                    {
                        ExternalPhonogram extPhonogram = (ExternalPhonogram)phonogram;
                        if ( extPhonogram.RemovedFlag )
                        {
                            MessageBox.Show( Resources.Str_PhonogramDeleted, Resources.Str_Warning );
                            return;
                        }
                    }
                }
                
                foreach ( IPhonogramItem phonogram in currentPhonogram.InnerPhonograms.Items )
                {
                    ExternalPhonogram extPhonogram = phonogram as ExternalPhonogram;
                    if (extPhonogram == null )
                        continue;
                    // A null file name becomes an empty path, for which File.Exists returns false.
                    string path = extPhonogram.FileName != null ? extPhonogram.FileName.Trim() : String.Empty;
                    if ( !File.Exists( path ) )
                    {
                        MessageBox.Show( Resources.Str_SpotNotExist, Resources.Str_Warning, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning );
                        return;
                    }
                    // The host receives the window handle as a 32-bit integer along with the
                    // external phonogram's id.
                    component.CallbackTable.PlayTrailer( Handle.ToInt32(), extPhonogram.Id );
                }
            }
        }

        
        /// <summary>
        /// Refuses when the phonogram is in use. After confirmation it gathers its siblings (the
        /// same plan, or the covenantee's phonograms without a plan) and closes the numbering gap:
        /// deleting number 3 of 1 to 5 turns 4 into 3 and 5 into 4.
        /// </summary>
        private void deleteTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram currentPhonogram = GetSelectedTrailer();
            if ( currentPhonogram != null )
            {
                if ( component.DataAccessor.CheckPhonogramInUse( currentPhonogram ) )
                {
                    MessageBox.Show( Resources.Str_PhonogramIsInUse, "", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                if ( MessageBox.Show( Resources.Str_PhonogramRemoveConfirmation, Resources.Str_Confirmation, MessageBoxButtons.YesNo,
                       MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    List<Phonogram> phonograms = new List<Phonogram>();
                    if ( currentPhonogram.MediaPlan != null )
                    {
                        phonograms.AddRange( currentPhonogram.MediaPlan.Phonograms );
                    }
                    else if ( currentPhonogram.Covenantee != null )
                    {
                        List<Phonogram> covenanteePhonograms = component.DataAccessor.GetPhonograms( currentPhonogram.Covenantee.Id );
                        foreach (Phonogram phonogram in covenanteePhonograms)
                        {
                            if (phonogram.MediaPlan == null)
                            {
                                phonograms.Add( phonogram );
                            }
                        }
                    }
                    // All higher-numbered siblings are checked before any of them is renumbered,
                    // so an in-use sibling aborts with no numbers changed.
                    foreach (Phonogram phonogram in phonograms )
                    {
                        if ( phonogram.PlanNumber > currentPhonogram.PlanNumber && component.DataAccessor.CheckPhonogramInUse( phonogram ) )
                        {
                            MessageBox.Show( Resources.Str_PhonogramIsInUseDontChangeNumber, "", MessageBoxButtons.OK,
                                MessageBoxIcon.Error );
                            return;
                        }
                    }
                    foreach (Phonogram phonogram in phonograms)
                    {
                        if ( phonogram.PlanNumber > currentPhonogram.PlanNumber )
                        {
                            phonogram.PlanNumber--;
                            component.DataAccessor.UpdatePhonogram( phonogram );                            
                        }
                    }
                    component.DataAccessor.DeletePhonogram( currentPhonogram );

                    // The plan is captured so its phonogram list can be reloaded after the
                    // deletion.
                    MediaPlan mediaPlan = currentPhonogram.MediaPlan;
                    component.DataAccessor.DeletePhonogram(currentPhonogram);
                    if (mediaPlan != null)
                        mediaPlan.ReloadPhonograms();
                    UpdateTrailersGrid();                    
                }
            }
        }

        private void editTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram phonogram = GetSelectedTrailer();
            if (phonogram == null)
                return;
            // Durations are updated before the edited phonogram is saved and the grid is rebuilt.
            if ( PhonogramInput.Edit( component, phonogram, this ) )
            {
                component.DataAccessor.UpdatePhonogramsDuration();
                component.DataAccessor.UpdatePhonogram( phonogram );
                UpdateTrailersGrid();
            }
        }
        #endregion

        private void phonogramColumn_FilterChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Handle error original data.
        /// </summary>
        private void trailersGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Nothing to do
        }

        private void CheckUITimer( object sender, EventArgs e )
        {
            // Runs on each tick of _uiTimer; the alert form is shown only when new
            // alerts arrived since the last tick.
            uiEvents.Update();
            // Shows the alert form only when the queue held at least one message on this tick.
            if ( ProcessAlertsQueue() )
                ShowAlerts();
        }

        private void ShowAlerts()
        {
            // The form is created and filled on first use; after that it is shown again and given
            // the updated list.
            if ( _alertForm == null )
            {
                _alertForm = new AlertForm( this );
                _alertForm.SetAlerts( _alerts );
                _alertForm.Show();
            }
            else
            {
                _alertForm.Show();
                _alertForm.SetAlerts( _alerts );
            }
        }

        /// <summary>
        /// Writes a log entry and then forwards the message to the host; any exception is
        /// swallowed, so callers never see failures from logging.
        /// </summary>
        public void SendMessage( int importance, string message )
        {
            try
            {
                WriteLog( String.Format( "@ Debug message @ {0}", message ), Actions.DebugMessage );
                callbackTable.SendMessage( importance, message );
            }
            catch ( Exception )
            {
                // ignored
            }
        }

        public void SendAlert( string message )
        {
            try
            {
                // The message is queued first on a concurrent queue, so it can be added from any
                // thread; it is displayed on a later UI timer tick.
                _alertsQueue.Enqueue( message );
                WriteLog( String.Format( "@ Debug message @ {0}", message ), Actions.DebugMessage );
                callbackTable.SendMessage( EVT_LOG_TYPE.EVT_ALERT, message );
                
            }
            catch ( Exception )
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns false on an empty queue; otherwise it drains every message, including ones added
        /// during the loop, into _alerts.
        /// </summary>
        private bool ProcessAlertsQueue()
        {
            if ( !_alertsQueue.Any() )
                return false;

            string message;
            while ( _alertsQueue.TryDequeue( out message ) )
                _alerts.Add(new AlertInfo(message));
            return true;
        }

        private void SendException( string message, Exception exception )
        {
            // Builds the text as "message: exception message", followed by a newline and the stack
            // trace, and sends it as a warning.
            SendMessage((int)EVT_LOG_TYPE.EVT_WARNING, message + ": "+ exception.Message + "\n" + exception.StackTrace);
        }

        /// <summary>
        /// Get media grid
        /// </summary>
        public MediaGrid GetMediaGrid( Network network )
        {
            // Creates a new grid on each call.
            return new MediaGrid( this, network );
        }

        /// <summary>
        /// Always saves the layout first. If editors are open, a dialog asks the user to save;
        /// Cancel returns false, and otherwise Yes or No is passed to each form's Close. The method
        /// stops at the first form that refuses to close and returns false if closing throws.
        /// </summary>
        private bool TryResolveEditingData( IntPtr parentWindowHandle )
        {
            // The loop iterates this snapshot, so it is unaffected if OpenedForms changes while
            // forms close.
            List<IEditForm> allChanges = new List<IEditForm>( OpenedForms );
            bool tryCloseForm = true;
            SaveLayout();
            if ( allChanges.Count > 0 )
            {
                DialogResult mss;
                using ( SaveChangesDialog dlg = new SaveChangesDialog() )
                {
                    dlg.Text = "Media Planner";
                    dlg.Question = Resources.Str_SaveDataChangesQuestion;
                    dlg.DataSource = allChanges;
                    dlg.ItemDisplayMember = "Text";
                    NativeWindow nw = new NativeWindow();
                    // Wrapping the host handle makes the dialog modal to the host window.
                    nw.AssignHandle( parentWindowHandle );
                    mss = dlg.ShowDialog(nw);
                }

                if ( mss == DialogResult.Cancel )
                    tryCloseForm = false;
                else
                {
                    bool yesRequest = mss == DialogResult.Yes;
                    try
                    {
                        foreach ( IEditForm form in allChanges)
                        {
                            if (!form.Close(yesRequest, true))
                            {
                                tryCloseForm = false;
                                break;
                            }
                        }
                    }
                    catch ( Exception e )
                    {
                        SendException( "Error while closing child form", e );
                        return false;
                    }
                }
            }
            return tryCloseForm;
        }

        /// <summary>
        /// Process notification about a data accessor changes.
        /// </summary>
        private void OnDataAccessorChange( EventArgs e )
        {
            // On every accessor change the settings object is replaced with one loaded from the
            // new database, and only then are listeners notified.
            settings = MediaPlannerComponentSettings.Load( DataAccessor, SettingsNode );
            if ( DataAccessorChanged != null )
                DataAccessorChanged( this, e );
        }

        /// <summary>
        /// Process notification about a user changes.
        /// </summary>
        private void OnUserChange(EventArgs e)
        {
            if ( UserChanged != null)
                UserChanged( this, e );
        }

        #region Checking permissions

        /// <summary>
        /// Asks the host for the right and shows an error unless silent is set; the host's answer
        /// is returned unchanged.
        /// </summary>
        public bool CheckPermission( RIGHTS permission, bool silent )
        {
            bool hasPermission = callbackTable.GetPermission( (int)permission );
            if ( !hasPermission && !silent )
            {
                MessageBox.Show( Resources.Str_NoPermission, "", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            return hasPermission;
        }

        /// <summary>
        /// Same check, but the error text is followed by additionMsg after a period.
        /// </summary>
        internal bool CheckPermission( RIGHTS permission, bool silent, string additionMsg )
        {
            bool hasPermission = callbackTable.GetPermission( (int)permission );
            if ( !hasPermission && !silent )
            {
                MessageBox.Show( String.Format( "{0}. {1}", Resources.Str_NoPermission, additionMsg ), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            return hasPermission;
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool CheckPermissions
        {
            // Just to disable checking of permissions outside solrovan
            get { return true; }
        }

        #endregion
    }
}
