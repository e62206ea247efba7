/*
 * Dialog that lists the provider's logger streams in a grid and lets the user add, edit and delete
 * them and switch their control state. Load styles the grid and binds it to a BindingSource built
 * over a BindingList of the streams. Add and edit go through the CrUStream dialog, while delete
 * and control toggling call the Provider directly. DisableBtn and EnableBtn keep the edit and
 * delete buttons in step with whether the grid has rows, and the rows-added and rows-removed
 * handlers use them to keep a row selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;
using LoudnessComponent.Models;
using LoudnessComponent.Properties;


namespace LoudnessComponent.Browser
{
    public partial class LoudnessStreamCRUD : Form
    {
        private BindingSource _source;

        internal Provider Provider { get; private set; }

        public LoudnessStreamCRUD(Provider provider)
        {
            Provider = provider;
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when a row whose stream Id differs from ignored already has exactly this
        /// name (case-sensitive ==), and true otherwise; with the default -1 every row is compared,
        /// while passing an existing stream's Id leaves that stream out of the comparison.
        /// </summary>
        public bool CheckNames(String name, int ignored = -1)
        {
            foreach (var row in streamsGridView.Rows)
            {
                var stream = ((DataGridViewRow)row).DataBoundItem as LogerStream;

                if (stream == null)
                    continue;
                if (stream.Id == ignored)
                    continue;
                if (stream.Name == name)
                    return false;
            }

            return true;
        }

        private void LoudnessStreamCRUD_Load(object sender, EventArgs e)
        {
            FillForm();
            FillDataGridView();
        }

        /// <summary>
        /// Runs after a row leaves the grid: when none remain the buttons are disabled, otherwise
        /// the first row is selected so edit and delete have a target.
        /// </summary>
        private void StreamsGridViewOnRowsRemoved(object sender,
                                                  DataGridViewRowsRemovedEventArgs dataGridViewRowsRemovedEventArgs)
        {
            if (DisableBtn())
                return;

            streamsGridView.Rows[0].Selected = true;
        }

        /// <summary>
        /// Re-enables the buttons and selects the newly added row.
        /// </summary>
        private void StreamsGridViewOnRowsAdded(object sender,
                                                DataGridViewRowsAddedEventArgs dataGridViewRowsAddedEventArgs)
        {
            if (!EnableBtn())
                return;

            streamsGridView.Rows[dataGridViewRowsAddedEventArgs.RowIndex].Selected = true;
        }

        /// <summary>
        /// Only clicks on a data cell in column 0 toggle control; RowIndex -1 is the header row.
        /// </summary>
        private void streamsGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DisableBtn())
                return;

            if (e.ColumnIndex != 0 || e.RowIndex == -1)
                return;

            var stream = streamsGridView.Rows[e.RowIndex].DataBoundItem as LogerStream;

            if (stream == null)
                return;

            // The prompt asks to switch off when control is currently on and to switch on
            // otherwise; answering No leaves the stream untouched.
            if (MessageBox.Show(this,
                                stream.ControlEnable
                                    ? Resources.streamCaptionStateMsgOff
                                    : Resources.streamCaptionStateMsgOn, Resources.ControlEnable,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            stream.ControlEnable = !stream.ControlEnable;

            try
            {
                // The provider takes the new state as 1 for enabled and 0 for disabled.
                Provider.SetStreamControlState(stream.Id, stream.ControlEnable ? 1 : 0);
                DebugLog.DoDbgLog("LoudnessComponents", "Enable/Disable stream control",
                                  string.Format("{0}-{1}: set control state to {2}", stream.Id, stream.Name,
                                                stream.ControlEnable ? "Enable" : "Disable"), EVT_LOG_TYPE.Control);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't set control state to stream", ex);
            }
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (DisableBtn())
                return;

            if (streamsGridView.SelectedRows.Count == 0)
                return;

            var row = streamsGridView.SelectedRows[0];
            var stream = row.DataBoundItem as LogerStream;

            if (stream == null)
                return;

            if (MessageBox.Show(this, string.Format(Resources.streamDeleteDialogMsg, stream.Name),
                                Resources.streamDeleteDialogCaption, MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation) != DialogResult.OK)
                return;

            try
            {
                // The grid row is removed only when the provider reports success, and that removal
                // then runs StreamsGridViewOnRowsRemoved.
                if (Provider.DeleteStream(stream.Id))
                {
                    streamsGridView.Rows.Remove(row);
                    DebugLog.DoDbgLog("LoudnessComponents", "Delete stream",
                                      string.Format("{0}-{1}: stream has been deleted", stream.Id, stream.Name),
                                      EVT_LOG_TYPE.Control);
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't delete stream", ex);
            }
        }

        /// <summary>
        /// Not guarded by DisableBtn, because adding has to work when the list is empty.
        /// </summary>
        private void addBtn_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new CrUStream(this))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;

                    // A null result is ignored; otherwise adding it to the BindingSource creates
                    // the grid row, which fires StreamsGridViewOnRowsAdded to enable the buttons
                    // and select it.
                    if (form.CrUpStream == null)
                        return;

                    ((BindingSource)streamsGridView.DataSource).Add(form.CrUpStream);
                    DebugLog.DoDbgLog("LoudnessComponents", "Add stream",
                                      string.Format("{0}-{1}: stream has been added", form.CrUpStream.Id,
                                                    form.CrUpStream.Name), EVT_LOG_TYPE.Control);
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't add stream", ex);
            }
        }

        private void editBtn_Click(object sender, EventArgs e)
        {
            if (DisableBtn())
                return;

            if (streamsGridView.SelectedRows.Count == 0)
                return;

            var stream = streamsGridView.SelectedRows[0].DataBoundItem as LogerStream;

            if (stream == null)
                return;

            try
            {
                using (var form = new CrUStream(this, stream))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;

                    if (form.CrUpStream == null)
                        return;

                    // The stream passed to the dialog is the object already bound to the row, so
                    // no row is added or replaced here; the grid is only repainted.
                    streamsGridView.Update();
                    streamsGridView.Refresh();
                    DebugLog.DoDbgLog("LoudnessComponents", "Update stream",
                                      string.Format("{0}-{1}: stream has been updated", form.CrUpStream.Id,
                                                    form.CrUpStream.Name), EVT_LOG_TYPE.Control);
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't update stream", ex);
            }
        }

        private void FillForm()
        {
            streamsGridView.AllowUserToResizeRows = false;
            streamsGridView.RowHeadersVisible = false;
            streamsGridView.BackgroundColor = Color.White;
            streamsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        private void FillDataGridView()
        {
            List<LogerStream> items;
            BindingList<LogerStream> list;

            try
            {
                // On failure the button panel and the grid are disabled, which also keeps the add
                // and edit handlers from running against a null DataSource.
                items = Provider.GetLogerStreams();
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't get loger streams", ex);

                tableLayoutPanel1.Enabled = false;
                streamsGridView.Enabled = false;

                return;
            }

            list = new BindingList<LogerStream>(items);
            _source = new BindingSource(list, null);

            // Handlers are detached while DataSource is set, so binding the initial rows does not
            // run the per-row selection logic; removing them first also prevents a double
            // subscription if this runs again.
            streamsGridView.RowsAdded -= StreamsGridViewOnRowsAdded;
            streamsGridView.RowsRemoved -= StreamsGridViewOnRowsRemoved;
            streamsGridView.DataSource = _source;
            streamsGridView.RowsAdded += StreamsGridViewOnRowsAdded;
            streamsGridView.RowsRemoved += StreamsGridViewOnRowsRemoved;

            // The PathToLog column exists only if the bound type produces one, so it is looked up
            // by name and sized to its contents instead of sharing the Fill width.
            var pathToLog = streamsGridView.Columns["PathToLog"];

            if (pathToLog != null)
            {
                pathToLog.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

            // Disables edit and delete when the loaded list is empty.
            DisableBtn();
        }

        /// <summary>
        /// When the grid has no rows, disables edit and delete and returns true, which callers
        /// treat as a signal to stop.
        /// </summary>
        private bool DisableBtn()
        {
            if (streamsGridView.RowCount > 0)
                return false;

            deleteBtn.Enabled = editBtn.Enabled = false;

            return true;
        }

        /// <summary>
        /// Returns false for an empty grid; otherwise enables both buttons and returns true.
        /// </summary>
        private bool EnableBtn()
        {
            if (streamsGridView.RowCount == 0)
                return false;

            if (!deleteBtn.Enabled)
                deleteBtn.Enabled = true;

            if (!editBtn.Enabled)
                editBtn.Enabled = true;

            return true;
        }
    }
}
