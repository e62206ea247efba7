/*
 * Shows loudness journal records from a database provider in a list, filtered by schedule, stream,
 * date range and checked control-state types. From there the user can export the list to a
 * spreadsheet, reset calculated values, edit streams, or open a track view around one block. The
 * constructor checks the connection and table version before it builds any controls. Load restores
 * the saved settings and layout, fills the selectors, and only then attaches the change handlers,
 * so restoring values does not start reloads; Shown does the first list fill. Every filter change
 * ends in FillListView. `_settings` is loaded on Load and written back on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using D3API;
using D3API.Common.Helpers;
using D3API.Common.ValueContainer;
using D3API.Common.Window;
using Solrovan;
using static Solrovan.SolrovanEnvironment;
using LoudnessComponent.Controls.Detail;
using Solrovan.Plugins;
using Solrovan.Serialization;
using Solrovan.Sys;
using LoudnessComponent.Models;
using LoudnessComponent.Properties;
using LoudnessComponent.TaskScheduler;

namespace LoudnessComponent.Browser
{
    /// <summary>
    /// The form keeps the selection across reloads by matching row ids. While the combo boxes are
    /// refilled, their SelectedIndexChanged handlers are detached so that intermediate selections
    /// do not query the provider.
    /// </summary>
    public class JournalBrowserForm : Form
    {
        /// <summary>
        /// These Type objects are stored as the Tag of each list subitem. The export reads them
        /// back so each spreadsheet cell gets a typed field.
        /// </summary>
        private readonly Type _tStr = typeof(String);
        private readonly Type _tDt = typeof(DateTime);
        private readonly Type _tTs = typeof (TimeSpan);

        #region Fields

        /// <summary>
        /// Key format for saving each column width in the journal container, indexed by column
        /// position.
        /// </summary>
        private const string PATH_COLUMNS = "listViewLoudness[{0}]";
        /// <summary>
        /// Number of leading list columns left out of the export. Column 0 is the icon-only Level
        /// column, and both column and subitem indexes are shifted by this value.
        /// </summary>
        private const int SKIP = 1;
        /// <summary>
        /// Extra seconds added before the zone start and after the zone end to form the project
        /// range passed to the track service.
        /// </summary>
        private const int ADDITION_OFFSET = 30;

        /// <summary>
        /// Index of the icon column, which SetColumnsWidth pins to a fixed width.
        /// </summary>
        private const int LEVEL_KEY = 0;
        /// <summary>
        /// Set only when the constructor passes both the connection check and the table-version
        /// check and has called InitializeComponent; otherwise the form has no controls.
        /// </summary>
        internal readonly bool IsInit;
        private readonly IPluginSite _pluginSite;
        private readonly Provider _provider;

        /// <summary>
        /// Sentinel "All" stream with Id -1. It is always the first item in the stream combo, and a
        /// stream filter equal to it is passed to the provider as -1.
        /// </summary>
        private readonly logger_Streams _stream = new logger_Streams { Id = -1, Name = Resources.All };
        /// <summary>
        /// Sentinel schedules: "All" uses id -1 and "Unspecified" uses id -2. FillSelectors puts
        /// them at the top of the schedule combo ahead of the real schedules.
        /// </summary>
        private readonly SCHEDULES _schedulesAll = new SCHEDULES { id = -1, name = Resources.All };
        private readonly SCHEDULES _schedulesUnspec = new SCHEDULES { id = -2, name = Resources.Unspecified };
        private const string WARNING_ICON = "Warning_icon";
        private const string ERROR_ICON = "Error_icon";
        private const string OK_ICON = "Ok_icon";
        /// <summary>
        /// Loaded in JournalBrowser_Load and saved in JournalBrowser_FormClosed. Between those two
        /// events it supplies the saved selector ids, dates, type checks and selected row ids.
        /// </summary>
        private JournalSettings _settings;
        private readonly VCSerializer _serializer = new VCSerializer();

        #endregion Fields


        /// <summary>
        /// Returns early, leaving the controls uncreated and IsInit false, if the EF connection
        /// string is empty or the provider reports a table-version mismatch. In each case the user
        /// sees a message box.
        /// </summary>
        public JournalBrowserForm(IPluginSite plugin_site)
        {
            _pluginSite = plugin_site;

            // The provider is built only after the connection string is confirmed non-empty, so
            // `_provider` stays null on that early return.
            string connection = ConnectionString.GetEFConnectionString("Models.Loudness_EF");
            if (string.IsNullOrEmpty(connection))
            {
                DebugLog.DoDbgLog("LoudnessComponents", "Create MainWindowViewModel", String.Format("{0}: Connection string is empty! Can not create database provider", "LoudnessJournalBrowser"), EVT_LOG_TYPE.ERROR);
                MessageBox.Show(Resources.ConnectionNotExists, Resources.captionDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _provider = new Provider(connection);

            string msg;
            if (!_provider.CheckTablesByVersion(out msg))
            {
                MessageBox.Show(msg, Resources.captionDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Controls are created only after both checks pass, so a failed form never wires its
            // Load, Shown or FormClosed handlers.
            InitializeComponent();

            IsInit = true;
        }

        #region Events

        /// <summary>
        /// Order matters here: settings are read before FillForm and FillSelectors use them. Saved
        /// column widths are applied after the columns exist. The picker and type handlers are
        /// attached last, so setting their restored values does not trigger reloads.
        /// </summary>
        private void JournalBrowser_Load(object sender, EventArgs e)
        {
            try
            {
                _settings = JournalSettings.Load(_serializer, _pluginSite);

                var container = JournalSettings.GetJournalContainer(_pluginSite);
                // Restores the saved window size and position under the form's Name before any
                // content is filled.
                WindowStateData.LoadWndState(this, container, Name);

                FillForm();
                FillSelectors(false);

                if (container != null)
                {
                    for (int i = 0; i < listViewLoudness.Columns.Count; i++)
                    {
                        // A missing saved width defaults to -2, which WinForms treats as sizing
                        // the column to its header.
                        var item = VCLoader.Load(container, string.Format(PATH_COLUMNS, i), -2);
                        listViewLoudness.Columns[i].Width = item;
                    }

                    var isMax = VCLoader.Load(container, "IsMaximize", false);
                    if (isMax)
                        WindowState = FormWindowState.Maximized;
                }

                // Runs after the saved widths so that the icon column stays at its fixed width
                // whatever was stored.
                SetColumnsWidth();
                ScrollListView();
                // Silent check: without read permission, the settings and reset buttons are
                // disabled without showing a message at startup.
                CheckRights(false);

                // The date pickers share SelectedIndexChanged with the combo boxes; that handler
                // tells them apart by sender.
                dtEndPicker.ValueChanged += SelectedIndexChanged;
                dtBeginPicker.ValueChanged += SelectedIndexChanged;
                typeCheckedListBox.ItemCheck += TypeCheckedListBoxOnItemCheck;
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Failed to load", ex);
            }
        }

        /// <summary>
        /// First data load. `reload` is false, so the rows to select come from the ids saved in
        /// `_settings` rather than from the current list selection.
        /// </summary>
        private void JournalBrowserForm_Shown(object sender, EventArgs e)
        {
            try
            {
                var items_ch = typeCheckedListBox.CheckedItems.OfType<KeyValuePair<Journal.ControlState, string>>();
                FillBySelect(items_ch, false);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Failed to load data for ListView", ex);
            }
        }

        private void JournalBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                UIToSettings();
                JournalSettings.Save(_settings, _serializer, _pluginSite);

                var container = JournalSettings.GetJournalContainer(_pluginSite);
                if (container == null)
                    return;

                if (WindowState == FormWindowState.Maximized)
                    container.SetValue("IsMaximize", true);
                else if (WindowState == FormWindowState.Normal)
                    WindowStateData.SaveWndState(this, container, Name);

                for (int i = 0; i < listViewLoudness.Columns.Count; i++)
                {
                    var width = listViewLoudness.Columns[i].Width;
                    container.SetValue(string.Format(PATH_COLUMNS, i), width);
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("FormClosed", ex);
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so CheckedItems still holds the old set.
        /// The handler removes the toggled type and adds it back only if its new state is Checked.
        /// Example: with types A and B checked, unchecking B queries with {A}.
        /// </summary>
        private void TypeCheckedListBoxOnItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                var current = (KeyValuePair<Journal.ControlState, string>)typeCheckedListBox.Items[e.Index];

                var items_ch = typeCheckedListBox.CheckedItems.OfType<KeyValuePair<Journal.ControlState, string>>()
                    .Where(item => current.Key != item.Key).ToList();

                if (e.NewValue == CheckState.Checked)
                    items_ch.Add(current);

                FillBySelect(items_ch, true);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("TypeCheckedListBoxOnItemCheck", ex);
            }
        }

        /// <summary>
        /// Dates are kept so that dtEndPicker (the range start used by FillListView) is never later
        /// than dtBeginPicker (the range end). A correction assigns the other picker's Value, which
        /// raises this handler again for that picker. That second call finds the dates equal and
        /// does the reload, so the first call returns instead of loading twice.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is DateTimePicker)
                {
                    // Example: start moved to the 10th while the end is the 5th sets the end to
                    // the 10th, and the nested call then reloads once.
                    if (sender == dtEndPicker)
                    {
                        if (dtEndPicker.Value > dtBeginPicker.Value)
                        {
                            dtBeginPicker.Value = dtEndPicker.Value;
                            return;
                        }
                    }
                    else if (sender == dtBeginPicker)
                    {
                        if (dtEndPicker.Value > dtBeginPicker.Value)
                        {
                            dtEndPicker.Value = dtBeginPicker.Value;
                            return;
                        }
                    }
                }
                else if (sender is ComboBox)
                {
                    // A schedule change must rebuild the stream list first, because the streams
                    // offered depend on the schedule. A stream change goes straight to the reload.
                    if (sender == schComboBox)
                        ReFillStreamSelector();
                }

                var items_ch = typeCheckedListBox.CheckedItems.OfType<KeyValuePair<Journal.ControlState, string>>();
                FillBySelect(items_ch, true);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Changed selectors", ex);
            }
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
            SafeRefresh();
        }

        /// <summary>
        /// Opens the external track view for the first selected row only. The method returns
        /// quietly if the list is empty, the track service is absent, the shared LoudnessControl
        /// settings node is missing, or the row has no Journal tag.
        /// </summary>
        private void trackBtn_Click(object sender, EventArgs e)
        {
            if (listViewLoudness.Items.Count == 0)
                return;

            if (listViewLoudness.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Resources.SelectWarn, Resources.NotSelected, MessageBoxButtons.OK);
                return;
            }

            object track_service = PluginManagerImpl.ServiceProviderInstance.GetService(typeof(ITrack2Service));
            if (track_service == null)
                return;

            // Zone sizes in seconds come from the shared settings node, not from `_settings`.
            var loudness_node = ConfigurationImpl.GetSharedSettings().GetSharedSettings().FindNode("LoudnessControl");
            if (loudness_node == null)
            {
                DebugLog.DoDbgLog("LoudnessComponents", "Open Track", "There is no settings.", EVT_LOG_TYPE.ERROR);
                return;
            }

            var settings = new LoudnessSettings(loudness_node);

            var journal = listViewLoudness.SelectedItems[0].Tag as Journal;
            if (journal == null)
                return;

            var track_service_ = (ITrack2Service)track_service;

            var block_begin = journal.LoudnessJournal.BlockBegin;
            var block_end = journal.LoudnessJournal.BlockEnd;
            // The stream's signal delay in milliseconds shifts both block edges. Example: a
            // 12:00:00–12:00:20 block with a 500 ms delay becomes 12:00:00.5–12:00:20.5.
            if (journal.Streams.SignalDelay != null)
            {
                block_begin = block_begin.AddMilliseconds(journal.Streams.SignalDelay.Value);
                block_end = block_end.AddMilliseconds(journal.Streams.SignalDelay.Value);
            }

            // Continuing the example with ZoneSizeBefore 10 and ZoneSizeAfter 5: the zone runs
            // from 11:59:50.5 to 12:00:25.5. The project range below then spans 11:59:20.5 to
            // 12:00:55.5 because of ADDITION_OFFSET.
            DateTime zone_start = block_begin.AddSeconds(-settings.ZoneSizeBefore);
            DateTime zone_end = block_end.AddSeconds(settings.ZoneSizeAfter);

            // All six bounds are passed as Windows file times, in order from project begin through
            // zone and block to project end.
            var track_params = new Track2ServiceParams
            {
                ScheduleName = journal.Schedule,
                StreamName = journal.Stream,
                Path = journal.Streams.LogPath,
                ProjectBegin = zone_start.AddSeconds(-ADDITION_OFFSET).ToFileTimeUtc(),
                ZoneStart = zone_start.ToFileTimeUtc(),
                BlockBegin = block_begin.ToFileTimeUtc(),
                BlockEnd = block_end.ToFileTimeUtc(),
                ZoneEnd = zone_end.ToFileTimeUtc(),
                ProjectEnd = zone_end.AddSeconds(ADDITION_OFFSET).ToFileTimeUtc()
            };

            track_service_.OpenTrack2(track_params);
        }

        /// <summary>
        /// Requires read permission, showing a message if it is missing. The stream editor then
        /// opens as a modal dialog owned by the form's Parent.
        /// </summary>
        private void settingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CheckRights()) return;

                LoudnessStreamCRUD _foeLoudnessStreamCRUD = new LoudnessStreamCRUD(_provider);
                _foeLoudnessStreamCRUD.ShowDialog(Parent);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Settings failed", ex);
            }
        }

        /// <summary>
        /// Resets the stored loudness values for every selected row after the user confirms.
        /// Selected rows without a Journal tag are skipped.
        /// </summary>
        private void resetBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CheckRights()) return;

                int selected_count = listViewLoudness.SelectedItems.Count;

                if (selected_count == 0) return;

                if (MessageBox.Show(this, Resources.journalResetSelectedText, Resources.journalResetSelectedCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return;

                DebugLog.DoDbgLog("LoudnessComponents", "Reset calculated loudness", String.Format("The command to clear the values for the volume log is called. Reserring items count is {0}", selected_count));

                var ids = new List<int>(selected_count);
                foreach (ListViewItem item in listViewLoudness.SelectedItems)
                {
                    var journal = item.Tag as Journal;
                    if (journal != null)
                        ids.Add(journal.Id);
                }

                // A provider failure is only logged; the refresh below still runs, so the list
                // shows whatever the database now holds.
                try
                {
                    _provider.ResetLoudnessValue(ids);
                }
                catch (Exception ex)
                {
                    DigiException.AssertAndLog("Failed to reset", ex);
                }

                // Reloads both selectors and the list, which keeps the current filters and the
                // selection.
                SafeRefresh();
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Failed to reset handle button", ex);
            }
        }

        /// <summary>
        /// Builds the sheet from what the list shows now, so the export matches the active filters
        /// and row order. After writing, the file is opened with its associated application if it
        /// exists.
        /// </summary>
        private void exportBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (listViewLoudness.Items.Count == 0)
                    return;

                if (exportFileDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                string path = exportFileDialog.FileName;
                if (string.IsNullOrEmpty(path))
                    return;

                var sheet = JournalToRows();
                try
                {
                    OpenXmlHelper.CreateWorkbook(path, Resources.journalSheetTitle, sheet);
                    var fileInfo = new FileInfo(path);
                    if (fileInfo.Exists)
                        System.Diagnostics.Process.Start(fileInfo.FullName);
                }
                catch (IOException ex)
                {
                    // IO failures, such as a target file held open elsewhere, are logged with
                    // their message only.
                    DigiException.AssertAndLog(ex.Message);
                }
                catch (Exception ex)
                {
                    DigiException.AssertAndLog("Failed to write excel file", ex);
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Failed to export journal", ex);
            }
        }

        /// <summary>
        /// Ctrl+A selects every row in the list.
        /// </summary>
        private void listViewLoudness_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.A || !e.Control) return;

            foreach (ListViewItem item in listViewLoudness.Items)
                item.Selected = true;
        }

        #endregion Events

        #region Private members

        /// <summary>
        /// The `== true` comparison treats any result other than true as denied. Denial disables
        /// the settings and reset buttons and returns false; `show_msg` controls only the message
        /// box.
        /// </summary>
        private bool CheckRights(bool show_msg = true)
        {
            if (Administration.CheckPermission(RIGHTS.READ, null, null) == true)
                return true;

            if (show_msg)
                MessageBox.Show(this, Resources.PermMsg, Resources.PermCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);

            settingsBtn.Enabled = false;
            resetBtn.Enabled = false;

            return false;
        }

        /// <summary>
        /// Refresh entry point shared by the refresh button and the reset action. FillSelectors
        /// with reload true also refills the list.
        /// </summary>
        private void SafeRefresh()
        {
            try
            {
                FillSelectors(reload: true);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Refresh", ex);
            }
        }

        /// <summary>
        /// Scrolls to the last selected row, because the loop keeps overwriting `index`. If nothing
        /// is selected it scrolls to the first row.
        /// </summary>
        private void ScrollListView()
        {
            if (listViewLoudness.Items.Count == 0)
                return;

            int index = 0;
            for (int i = 0; i < listViewLoudness.Items.Count; i++)
                if (listViewLoudness.Items[i].Selected)
                    index = i;

            listViewLoudness.EnsureVisible(index);
        }

        /// <summary>
        /// Заполнение формы
        /// </summary>
        private void FillForm()
        {
            // Runs from Load before any list fill, so the list is still empty while its columns
            // are set up.
            exportFileDialog.Title = Resources.journalExportTitle;

            SetListView();
            SetSettingsToUI();
        }

        private void SetColumnsWidth()
        {
            try
            {
                // The icon-only Level column is pinned to 24 pixels, enough for the 16x16 status
                // icons.
                listViewLoudness.Columns[LEVEL_KEY].Width = 24;

                // A zero-width result column is reset to -2, header-sized, so it cannot stay
                // hidden.
                if (listViewLoudness.Columns[1].Width == 0)
                    listViewLoudness.Columns[1].Width = -2;
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't resize columns", ex);
            }
        }

        /// <summary>
        /// Настройка формы LoudnessList
        /// </summary>
        private void SetListView()
        {
            // The image list maps the three status keys to icons. FillListView chooses a key per
            // row from its control result.
            var images = new ImageList();

            images.Images.Add(WARNING_ICON, Resources.error_icon_25242_16x16);
            images.Images.Add(ERROR_ICON, Resources.error_icon_25253_16x16);
            images.Images.Add(OK_ICON, Resources.ok_icon_3099_16x16);

            listViewLoudness.SmallImageList = images;
            listViewLoudness.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            listViewLoudness.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            SetColumnsWidth();
        }

        private void SetSettingsToUI()
        {
            // The pickers are set before their ValueChanged handlers are attached in Load, so this
            // does not reload.
            dtEndPicker.Value = _settings.EndPicker;
            dtBeginPicker.Value = _settings.BeginPicker;

            // The types come from Journal.GetTypes as key/value pairs: the list shows Value, and
            // Key is the control state that is sent to the provider.
            typeCheckedListBox.DataSource = new BindingSource(Journal.GetTypes(), null);
            typeCheckedListBox.DisplayMember = "Value";
            typeCheckedListBox.ValueMember = "Key";
            for (int i = 0; i < typeCheckedListBox.Items.Count; i++)
            {
                var item = ((KeyValuePair<Journal.ControlState, string>)typeCheckedListBox.Items[i]).Key;
                bool value;
                // A type with no saved entry, for example on first use, starts checked.
                if (!_settings.Types.TryGetValue(item, out value))
                    value = true;

                if (value == true)
                    typeCheckedListBox.SetItemCheckState(i, CheckState.Checked);
            }
        }

        /// <summary>
        /// Called on close to copy the UI state into `_settings`. The combo casts assume both
        /// combos hold a selected item.
        /// </summary>
        private void UIToSettings()
        {
            _settings.ScheduleId = ((SCHEDULES)schComboBox.SelectedItem).id;
            _settings.StreamId = ((logger_Streams)streamComboBox.SelectedItem).Id;
            _settings.EndPicker = dtEndPicker.Value;
            _settings.BeginPicker = dtBeginPicker.Value;

            // Types is rebuilt with one entry per list item, so unchecked types are saved as false
            // and are not treated as new the next time.
            _settings.Types.Clear();
            for (int i = 0; i < typeCheckedListBox.Items.Count; i++)
            {
                var check = typeCheckedListBox.GetItemCheckState(i) == CheckState.Checked;
                var current = (KeyValuePair<Journal.ControlState, string>)typeCheckedListBox.Items[i];
                _settings.Types.Add(current.Key, check);
            }

            // Selected row ids are saved as strings built from journal.Id.
            _settings.SelectedIds.Clear();
            foreach (ListViewItem item in listViewLoudness.SelectedItems)
            {
                var journal = item.Tag as Journal;
                if (journal != null)
                    _settings.SelectedIds.Add(journal.Id.ToString());
            }
        }

        /// <summary>
        /// Reads the current schedule and stream selections and passes their ids, with the given
        /// types, to FillListView.
        /// </summary>
        private void FillBySelect(IEnumerable<KeyValuePair<Journal.ControlState, string>> checked_items, bool reload)
        {
            var sch = (SCHEDULES)schComboBox.SelectedItem;
            var stream = (logger_Streams)streamComboBox.SelectedItem;

            FillListView(sch.id, stream.Id, checked_items, reload);
        }

        /// <summary>
        /// Queries the provider, rebuilds every row, then swaps the rows into the list in one
        /// update. When `reload` is false it restores the selection from `_settings`; otherwise it
        /// keeps the rows that are selected now, matched by UID.
        /// </summary>
        private void FillListView(int sch_id, int stream_id, IEnumerable<KeyValuePair<Journal.ControlState, string>> checked_items, bool reload = false)
        {
            // dtEndPicker gives the start of the range and dtBeginPicker the end, matching the
            // From/To labels used in the export.
            var dt_from = dtEndPicker.Value.Date;
            var dt_to = dtBeginPicker.Value.Date;

            Journal[] loudness_journals;
            try
            {
                // The upper bound is the last millisecond of the end day. Example: an end date of
                // day D gives D 00:00 + 1 day − 1 ms, which is 23:59:59.999 on D. Type keys are
                // sent as their int values.
                loudness_journals = _provider.GetLoudnessJournals(sch_id, stream_id,
                    checked_items.Select(pair => (int)pair.Key), dt_from.Date, dt_to.Date.AddDays(1).AddMilliseconds(-1));
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't get loudness journals", ex);
                // On a query failure the filter panel and list are disabled and the current rows
                // stay as they were.
                panel1.Enabled = false;
                listViewLoudness.Enabled = false;
                return;
            }

            // The saved ids are used on the first load. On reload the current selection is
            // captured before the Clear below removes it.
            var selected_ids = _settings.SelectedIds;
            if (reload)
            {
                selected_ids = new List<string>(listViewLoudness.SelectedItems.Count);
                foreach (ListViewItem item in listViewLoudness.SelectedItems)
                {
                    var journal = item.Tag as Journal;
                    if (journal != null)
                        selected_ids.Add(journal.UID);
                }
            }

            int index = 0;
            var items = new ListViewItem[loudness_journals.Length];
            for (int i = 0; i < loudness_journals.Length; i++)
            {
                var list_item = new ListViewItem();

                var journal = loudness_journals[i];

                // A matching row is marked selected before it is added. `index` ends at the last
                // match and is scrolled into view afterwards.
                if (selected_ids.Count > 0 && selected_ids.Contains(journal.UID))
                {
                    list_item.Selected = true;
                    index = i;
                }

                // The Journal in Tag is what the track, reset, save and export code read back from
                // each row.
                list_item.Tag = journal;

                // The subitem order must follow the column order set in InitializeComponent,
                // because the export pairs column i with subitem i. The item's own text is the
                // Level column.
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.ControlResult) { Tag = _tStr});
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.Schedule) { Tag = _tStr });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.Stream) { Tag = _tStr });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.LufsBefore) { Tag = _tStr });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.LufsElem) { Tag = _tStr });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.LufsAfter) { Tag = _tStr });
                // Date and time columns are tagged DateTime or TimeSpan even though the subitem
                // text is a string; only the export uses these tags.
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.BlockDate) { Tag = _tDt });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.BlockBegin) { Tag = _tTs });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.BlockEnd) { Tag = _tTs });
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.ControlMode) { Tag = _tStr});
                list_item.SubItems.Add(new ListViewItem.ListViewSubItem(list_item, journal.ErrorMessage) { Tag = _tStr });

                // Control result -1 and 0 get no icon, 1 gets the OK icon, 2 gets the warning
                // icon, and any other value gets the error icon.
                switch (journal.LoudnessJournal.ControlResult)
                {
                    case -1: // NoData
                    case 0: // NULL
                        break;
                    case 1: // OK
                        list_item.ImageKey = OK_ICON;
                        break;
                    case 2: // NotOK
                        list_item.ImageKey = WARNING_ICON;
                        break;
                    default:
                        list_item.ImageKey = ERROR_ICON;
                        break;
                }

                items[i] = list_item;
            }

            // The sorter is removed while rows are cleared and added so each insert is not sorted
            // separately. Putting it back afterwards lets WinForms sort the list once. BeginUpdate
            // and EndUpdate suppress repainting in between.
            var item_sorter = listViewLoudness.ListViewItemSorter;
            listViewLoudness.BeginUpdate();
            listViewLoudness.ListViewItemSorter = null;
            listViewLoudness.Items.Clear();
            listViewLoudness.Items.AddRange(items);

            if (loudness_journals.Length > 0)
            {
                // If no saved or current selection matched, the first row is selected so the track
                // button always has a target.
                if (listViewLoudness.SelectedItems.Count == 0)
                    listViewLoudness.Items[0].Selected = true;

                listViewLoudness.Select();
                listViewLoudness.EnsureVisible(index);
                // Tracking needs rows, so the button follows whether the query returned any.
                trackBtn.Enabled = true;
            }
            else
            {
                trackBtn.Enabled = false;
            }

            listViewLoudness.ListViewItemSorter = item_sorter;
            listViewLoudness.EndUpdate();
        }

        /// <summary>
        /// Fills the schedule and stream combos and keeps the previous choices when they still
        /// exist. Without `reload`, the previous ids come from `_settings`. With `reload`, they
        /// come from the current combos, and the list is refilled before the handlers are attached
        /// again.
        /// </summary>
        private void FillSelectors(bool reload)
        {
            int prev_sch = _settings.ScheduleId;
            int prev_stream = _settings.StreamId;

            if (reload)
            {
                // The handlers are detached before Clear so that clearing and reselecting do not
                // each start a reload. They are attached again at the end.
                schComboBox.SelectedIndexChanged -= SelectedIndexChanged;
                streamComboBox.SelectedIndexChanged -= SelectedIndexChanged;
                prev_sch = ((SCHEDULES)schComboBox.SelectedItem).id;
                prev_stream = ((logger_Streams)streamComboBox.SelectedItem).Id;

                schComboBox.Items.Clear();
                streamComboBox.Items.Clear();
            }

            SCHEDULES[] schedules;
            logger_Streams[] streams;
            try
            {
                schedules = _provider.GetScheduless();
                streams = _provider.GetLoudnessStreams();
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't fill selectors", ex);
                panel1.Enabled = false;
                listViewLoudness.Enabled = false;
                return;
            }

            // Id 0 means no stored schedule and skips the lookup. An id that is no longer returned
            // by the provider falls back to "All".
            SCHEDULES selected_sch = null;
            if (prev_sch == _schedulesAll.id)
                selected_sch = _schedulesAll;
            else if (prev_sch == _schedulesUnspec.id)
                selected_sch = _schedulesUnspec;
            else if (prev_sch != 0)
                selected_sch = schedules.FirstOrDefault(sch => sch.id == prev_sch);

            if (selected_sch == null)
                selected_sch = _schedulesAll;

            // The combo always starts with the All and Unspecified sentinels, followed by the
            // provider's schedules.
            schComboBox.Items.Add(_schedulesAll);
            schComboBox.Items.Add(_schedulesUnspec);
            schComboBox.Items.AddRange(schedules);
            schComboBox.SelectedItem = selected_sch;

            logger_Streams selected_stream = null;
            logger_Streams[] filter_streams;
            // "All" (-1) offers every stream; any other schedule offers only the streams whose
            // SchId equals its id.
            if (selected_sch.id == -1)
                filter_streams = streams;
            else
                filter_streams = streams.Where(candidate => candidate.SchId == selected_sch.id).ToArray();

            // A previous stream that is not in the filtered set, including the "All" stream
            // itself, ends up as the `_stream` sentinel.
            if (prev_stream != 0)
                selected_stream = filter_streams.FirstOrDefault(stream => stream.Id == prev_stream);

            if (selected_stream == null)
                selected_stream = _stream;

            streamComboBox.Items.Add(_stream);
            streamComboBox.Items.AddRange(filter_streams);
            streamComboBox.SelectedItem = selected_stream;

            // Only reloads query the list here. The first fill leaves that to the Shown handler.
            if (reload && selected_sch != null)
            {
                var items_ch = typeCheckedListBox.CheckedItems.OfType<KeyValuePair<Journal.ControlState, string>>();
                FillListView(selected_sch.id, selected_stream.Id, items_ch, reload);
            }

            // On the first call these are the first subscriptions; on reloads they balance the
            // detach above.
            schComboBox.SelectedIndexChanged += SelectedIndexChanged;
            streamComboBox.SelectedIndexChanged += SelectedIndexChanged;
        }

        /// <summary>
        /// Rebuilds the stream combo for the newly selected schedule and keeps the previous stream
        /// if it still belongs to it. The handler is detached so that these changes do not reload
        /// the list; the caller reloads afterwards.
        /// </summary>
        private void ReFillStreamSelector()
        {
            streamComboBox.SelectedIndexChanged -= SelectedIndexChanged;
            var sch = schComboBox.SelectedItem as SCHEDULES;
            if (sch != null)
            {
                // The stream id is read before Clear drops the selected item.
                int prev_stream = ((logger_Streams)streamComboBox.SelectedItem).Id;
                streamComboBox.Items.Clear();

                logger_Streams[] streams;
                try
                {
                    streams = _provider.GetLoudnessStreams();
                }
                catch (Exception ex)
                {
                    DigiException.AssertAndLog("Couldn't fill selectors", ex);
                    panel1.Enabled = false;
                    listViewLoudness.Enabled = false;
                    return;
                }

                logger_Streams[] filter_streams;
                // Same filtering rule as FillSelectors: "All" offers every stream, and any other
                // schedule offers streams with a matching SchId.
                if (sch.id == -1)
                    filter_streams = streams;
                else
                    filter_streams = streams.Where(candidate => candidate.SchId == sch.id).ToArray();

                logger_Streams selected_stream = null;
                if (prev_stream != 0)
                    selected_stream = filter_streams.FirstOrDefault(stream => stream.Id == prev_stream);

                // Falls back to the "All" stream when there was no previous stream or it is not in
                // the new set.
                selected_stream = selected_stream ?? _stream;

                streamComboBox.Items.Add(_stream);
                streamComboBox.Items.AddRange(filter_streams);
                streamComboBox.SelectedItem = selected_stream;
            }
            streamComboBox.SelectedIndexChanged += SelectedIndexChanged;
        }

        /// <summary>
        /// Заполнение таблицы exel
        /// </summary>
        private Sheet JournalToRows()
        {
            // Builds the export sheet. Its body has one column for each list column after SKIP and
            // one row for each list row. A three-row header block lists the exported streams, the
            // date range, and the checked event types.
            int width = listViewLoudness.Columns.Count - SKIP;
            int height = listViewLoudness.Items.Count;

            var stream = (logger_Streams)streamComboBox.SelectedItem;

            var streams = new List<logger_Streams>();

            // With "All" streams selected, the header lists every real stream in the combo,
            // ordered by SchId; otherwise it lists only the selected stream.
            if (stream == _stream)
                streams.AddRange(streamComboBox.Items.OfType<logger_Streams>()
                                .Where(candidate => candidate.Id != _stream.Id)
                                .OrderBy(candidate => candidate.SchId));
            else
                streams.Add(stream);

            int stream_count = streams.Count;

            // Header row 1 uses columns 1 and 2 for the two dates, so there must be at least two
            // value columns.
            if (stream_count == 1)
                stream_count = 2;

            // Header row 2 lists each checked type, so there must be at least as many columns as
            // checked types. Example: 1 stream and 3 types gives 1, then 2, then 3 columns, and
            // Headers becomes 3 by 4 with column 0 holding the row labels.
            int types_count = typeCheckedListBox.CheckedItems.Count;
            if (stream_count < types_count)
                stream_count = types_count;

            var journal_sheet = new Sheet(width, height)
            {
                Headers = new string[3, stream_count + 1]
            };

            journal_sheet.Headers[0, 0] = Resources.journalSchAndStream;
            int column = 1;
            // Schedule names are looked up by id from the combo items, which include the two
            // sentinels.
            var sch_dict = schComboBox.Items.OfType<SCHEDULES>().ToDictionary(schedules => schedules.id, schedules => schedules.name);
            foreach (var listed_stream in streams)
            {
                string sch_name;
                // A null SchId looks up -1, which finds the "All" sentinel and uses its name. The
                // Unspecified name is used only when the id is not in the combo at all.
                if (!sch_dict.TryGetValue(listed_stream.SchId ?? -1, out sch_name))
                    sch_name = Resources.Unspecified;
                journal_sheet.Headers[0, column] = string.Format("{0}:{1}", sch_name, listed_stream.Name);
                column++;
            }

            journal_sheet.Headers[1, 0] = Resources.journalDateRange;
            // The From and To dates are taken from dtEndPicker and dtBeginPicker respectively and
            // formatted as year.month.day.
            journal_sheet.Headers[1, 1] = String.Format("{0}: {1:yyyy.MM.dd}", Resources.journalFrom, dtEndPicker.Value);
            journal_sheet.Headers[1, 2] = String.Format("{0}: {1:yyyy.MM.dd}", Resources.journalTo, dtBeginPicker.Value);

            journal_sheet.Headers[2, 0] = Resources.journalEvents;
            for (int i = 0; i < types_count; i++)
            {
                var item_ch = (KeyValuePair<Journal.ControlState, string>)typeCheckedListBox.CheckedItems[i];
                journal_sheet.Headers[2, i + 1] = item_ch.Value;
            }

            // The header block is complete; FillInSheetWithContent adds the column titles and the
            // rows.
            FillInSheetWithContent(journal_sheet);

            return journal_sheet;
        }

        /// <summary>
        /// Copies column titles and row cells from the list into the sheet. It relies on
        /// HeadersTitle and RowsFields lengths matching the list's column count minus SKIP and its
        /// row count, because both are used to index the list.
        /// </summary>
        private void FillInSheetWithContent(Sheet sheet)
        {
            int width = sheet.HeadersTitle.Length;
            int height = sheet.RowsFields.Length;
            for (int i = 0; i < width; i++)
            {
                // SKIP shifts past the Level icon column, so sheet column 0 takes its title from
                // list column 1.
                var column = listViewLoudness.Columns[i + SKIP];
                sheet.HeadersTitle[i] = column.Text;
            }

            for (int j = 0; j < height; j++)
            {
                var item = listViewLoudness.Items[j];

                // A row whose Tag is not a Journal leaves its sheet row unset.
                var journal = item.Tag as Journal;
                if (journal != null)
                {
                    var row = new Row(width);
                    for (int i = 0; i < width; i++)
                    {
                        // The subitem Tag set in FillListView gives each cell its Type; subitem 0
                        // is the Level text and is skipped.
                        var subItem = item.SubItems[i + SKIP];
                        var type = (Type)subItem.Tag;
                        row.Fields[i] = new FieldInfo(subItem.Text, type);
                    }

                    sheet.RowsFields[j] = row;
                }
            }
        }

        #endregion Private members

        #region Windows Form Designer generated code

        private IContainer components;
        private ListView listViewLoudness;
        private ComboBox schComboBox;
        private DateTimePicker dtBeginPicker;
        private GroupBox typeGroupBox;
        private CheckedListBox typeCheckedListBox;
        private Label beginDate;
        private Label endDate;
        private Label schSelect;
        private Label streamSelect;
        private ComboBox streamComboBox;
        private DateTimePicker dtEndPicker;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel2;
        private Button refreshBtn;
        private TableLayoutPanel tableLayoutPanel4;
        private Button trackBtn;
        private Button settingsBtn;
        private Button resetBtn;
        /// <summary>
        /// The column headers are public, while the other controls are private.
        /// </summary>
        public ColumnHeader Level;
        public ColumnHeader SchId;
        public ColumnHeader SchStreamId;
        public ColumnHeader LufsBefore;
        public ColumnHeader LufsAfter;
        public ColumnHeader LufsElem;
        public ColumnHeader BlockBegin;
        public ColumnHeader BlockBeginTime;
        public ColumnHeader BlockEnd;
        public ColumnHeader IsManualTime;
        public ColumnHeader ControlResult;
        public ColumnHeader ErrMsg;
        private Button exportBtn;
        private SaveFileDialog exportFileDialog;

        /// <summary>
        /// Standard designer disposal: the container owns the components added to it, so disposing
        /// it disposes them along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns in AddRange fixes the indexes used by LEVEL_KEY, SKIP, the
        /// saved width keys and the subitem order in FillListView, so changing it affects all four.
        /// This method also wires the Load, Shown and FormClosed events that run the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JournalBrowserForm));
            this.listViewLoudness = new ListView();
            this.Level = new ColumnHeader();
            this.ControlResult = new ColumnHeader();
            this.SchId = new ColumnHeader();
            this.SchStreamId = new ColumnHeader();
            this.LufsBefore = new ColumnHeader();
            this.LufsElem = new ColumnHeader();
            this.LufsAfter = new ColumnHeader();
            this.BlockBegin = new ColumnHeader();
            this.BlockBeginTime = new ColumnHeader();
            this.BlockEnd = new ColumnHeader();
            this.IsManualTime = new ColumnHeader();
            this.ErrMsg = new ColumnHeader();
            this.schComboBox = new ComboBox();
            this.dtEndPicker = new DateTimePicker();
            this.dtBeginPicker = new DateTimePicker();
            this.typeGroupBox = new GroupBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.typeCheckedListBox = new CheckedListBox();
            this.beginDate = new Label();
            this.endDate = new Label();
            this.schSelect = new Label();
            this.streamSelect = new Label();
            this.streamComboBox = new ComboBox();
            this.panel1 = new Panel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.exportBtn = new Button();
            this.refreshBtn = new Button();
            this.resetBtn = new Button();
            this.trackBtn = new Button();
            this.settingsBtn = new Button();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.exportFileDialog = new SaveFileDialog();
            this.typeGroupBox.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewLoudness
            // 
            resources.ApplyResources(this.listViewLoudness, "listViewLoudness");
            this.listViewLoudness.Columns.AddRange(new ColumnHeader[] {
                this.Level,
                this.ControlResult,
                this.SchId,
                this.SchStreamId,
                this.LufsBefore,
                this.LufsElem,
                this.LufsAfter,
                this.BlockBegin,
                this.BlockBeginTime,
                this.BlockEnd,
                this.IsManualTime,
                this.ErrMsg});
            this.listViewLoudness.FullRowSelect = true;
            this.listViewLoudness.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewLoudness.HideSelection = false;
            this.listViewLoudness.Name = "listViewLoudness";
            this.listViewLoudness.UseCompatibleStateImageBehavior = false;
            this.listViewLoudness.View = View.Details;
            this.listViewLoudness.KeyDown += new KeyEventHandler(this.listViewLoudness_KeyDown);
            // 
            // column headers
            // 
            resources.ApplyResources(this.Level, "Level");
            resources.ApplyResources(this.ControlResult, "ControlResult");
            resources.ApplyResources(this.SchId, "SchId");
            resources.ApplyResources(this.SchStreamId, "SchStreamId");
            resources.ApplyResources(this.LufsBefore, "LufsBefore");
            resources.ApplyResources(this.LufsElem, "LufsElem");
            resources.ApplyResources(this.LufsAfter, "LufsAfter");
            resources.ApplyResources(this.BlockBegin, "BlockBegin");
            resources.ApplyResources(this.BlockBeginTime, "BlockBeginTime");
            resources.ApplyResources(this.BlockEnd, "BlockEnd");
            resources.ApplyResources(this.IsManualTime, "IsManualTime");
            resources.ApplyResources(this.ErrMsg, "ErrMsg");
            // 
            // schComboBox
            // 
            resources.ApplyResources(this.schComboBox, "schComboBox");
            this.schComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.schComboBox.FormattingEnabled = true;
            this.schComboBox.Name = "schComboBox";
            // 
            // dtEndPicker
            // 
            resources.ApplyResources(this.dtEndPicker, "dtEndPicker");
            this.dtEndPicker.Name = "dtEndPicker";
            // 
            // dtBeginPicker
            // 
            resources.ApplyResources(this.dtBeginPicker, "dtBeginPicker");
            this.dtBeginPicker.Name = "dtBeginPicker";
            // 
            // typeGroupBox
            // 
            resources.ApplyResources(this.typeGroupBox, "typeGroupBox");
            this.typeGroupBox.Controls.Add(this.tableLayoutPanel3);
            this.typeGroupBox.Name = "typeGroupBox";
            this.typeGroupBox.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.typeCheckedListBox, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // typeCheckedListBox
            // 
            resources.ApplyResources(this.typeCheckedListBox, "typeCheckedListBox");
            this.typeCheckedListBox.FormattingEnabled = true;
            this.typeCheckedListBox.Name = "typeCheckedListBox";
            // 
            // beginDate
            // 
            resources.ApplyResources(this.beginDate, "beginDate");
            this.beginDate.Name = "beginDate";
            // 
            // endDate
            // 
            resources.ApplyResources(this.endDate, "endDate");
            this.endDate.Name = "endDate";
            // 
            // schSelect
            // 
            resources.ApplyResources(this.schSelect, "schSelect");
            this.schSelect.Name = "schSelect";
            // 
            // streamSelect
            // 
            resources.ApplyResources(this.streamSelect, "streamSelect");
            this.streamSelect.Name = "streamSelect";
            // 
            // streamComboBox
            // 
            resources.ApplyResources(this.streamComboBox, "streamComboBox");
            this.streamComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.streamComboBox.FormattingEnabled = true;
            this.streamComboBox.Name = "streamComboBox";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel4);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.typeGroupBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.exportBtn, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.refreshBtn, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.resetBtn, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.trackBtn, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.settingsBtn, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // exportBtn
            // 
            resources.ApplyResources(this.exportBtn, "exportBtn");
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.UseVisualStyleBackColor = true;
            this.exportBtn.Click += new EventHandler(this.exportBtn_Click);
            // 
            // refreshBtn
            // 
            resources.ApplyResources(this.refreshBtn, "refreshBtn");
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.UseVisualStyleBackColor = true;
            this.refreshBtn.Click += new EventHandler(this.refreshBtn_Click);
            // 
            // resetBtn
            // 
            resources.ApplyResources(this.resetBtn, "resetBtn");
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.UseVisualStyleBackColor = true;
            this.resetBtn.Click += new EventHandler(this.resetBtn_Click);
            // 
            // trackBtn
            // 
            resources.ApplyResources(this.trackBtn, "trackBtn");
            this.trackBtn.Name = "trackBtn";
            this.trackBtn.UseVisualStyleBackColor = true;
            this.trackBtn.Click += new EventHandler(this.trackBtn_Click);
            // 
            // settingsBtn
            // 
            resources.ApplyResources(this.settingsBtn, "settingsBtn");
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.UseVisualStyleBackColor = true;
            this.settingsBtn.Click += new EventHandler(this.settingsBtn_Click);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.schSelect, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.streamSelect, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.streamComboBox, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.schComboBox, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.beginDate, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.endDate, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dtEndPicker, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.dtBeginPicker, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.CheckFileExists = false;
            resources.ApplyResources(this.exportFileDialog, "exportFileDialog");
            this.exportFileDialog.ValidateNames = false;
            // 
            // JournalBrowserForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listViewLoudness);
            this.Name = "JournalBrowserForm";
            this.FormClosed += new FormClosedEventHandler(this.JournalBrowser_FormClosed);
            this.Load += new EventHandler(this.JournalBrowser_Load);
            this.Shown += new EventHandler(this.JournalBrowserForm_Shown);
            this.typeGroupBox.ResumeLayout(false);
            this.typeGroupBox.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
