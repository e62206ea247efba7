/*
 * Shows a grid of setting items, each with its own level indicator, plus one large indicator that
 * mirrors the selected row. SetSite creates the DoIndicatorInfoSource worker and subscribes
 * setIndicatorValues to its level event. Items can come from ProcessConfig or from the stored
 * "SettingItems" node in ConfigFinished, which then starts the worker, binds the grid and starts
 * the background loop. That loop flags items whose values have stopped arriving and repaints the
 * indicator cells. DestroyWindow saves the items before disposing, and CanDestroyWindow stops the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Helpers;
using Solrovan.Plugins.Properties;
using NetHelpers.Localized;
using Solrovan.Unisex;

namespace Solrovan.Plugins
{
    [LocalizedDisplayName("txt_IndicatorInfoSource", typeof(Resources))]
    [LocalizedDescription("txt_IndicatorInfoSource_descr", typeof(Resources))]
    [LocalizedCategory("txt_Category_Value_Server", typeof(D3API.Common.Properties.Resources))]
    public partial class IndicatorInfoSource : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart
    {
        private const string log_sub_id = "IndicatorInfoSource";
        private IPluginSite PluginSite;
        private IValueContainer settingsContainer;
        private IValueContainer settingItemsContainer;
        private DoIndicatorInfoSource _do;
        /// <summary>
        /// Set on the UI thread by CanDestroyWindow and read by the background loop, so it is
        /// volatile and the loop sees the change.
        /// </summary>
        private volatile bool destroy;
        private string LogEventID = "INDICATOR_INFO_SOURCE";
        /// <summary>
        /// Grid row last entered, or -1 for none; setIndicatorValues compares it with the item's
        /// position in _do.Items.
        /// </summary>
        int selectedRow = -1;

        public IndicatorInfoSource()
        {
            InitializeComponent();

            // The designer limits these columns to 0 to 100 with no decimals; here they are
            // widened, e.g. ReleaseMlt allows up to 99999.99 in steps of 0.1.
            colReleaseMlt.Maximum = Convert.ToDecimal(99999.99);
            colReleaseMlt.DecimalPlaces = 2;
            colReleaseMlt.Increment = Convert.ToDecimal(0.1);

            colPeakHoldTime.DecimalPlaces = 0;
            colPeakHoldTime.Maximum = Convert.ToDecimal(9999);

            colPeakFallDbSec.Maximum = Convert.ToDecimal(99999.99);
            colPeakFallDbSec.DecimalPlaces = 2;
            colPeakFallDbSec.Increment = Convert.ToDecimal(0.1);

            colRateHz.Maximum = Convert.ToDecimal(99999.99);
            colRateHz.DecimalPlaces = 2;
            colRateHz.Increment = 1;

            colLowestDbfs.Maximum = Convert.ToDecimal(99999.99);
            colLowestDbfs.DecimalPlaces = 2;
            colLowestDbfs.Increment = 1;
        }


        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            // Only a persistence-capable site supplies a settings node; otherwise
            // settingsContainer stays null and the saving and loading steps are skipped.
            if (site is IPluginSitePersist)
            {
                IPluginSitePersist psp = (IPluginSitePersist)PluginSite;
                settingsContainer = psp.GetSettingsNode(SettingsScope.PluginType);
            }
            // The worker raises SetIndicatorEvent, so the handler must be attached before
            // ConfigFinished starts it.
            _do = new DoIndicatorInfoSource(site.UniqueId, LogEventID, 25);
            _do.SetIndicatorEvent += setIndicatorValues;

        }

        public void Shutdown()
        {
            // After this _do is null, so setIndicatorValues returns at its first check.
            _do.Shutdown();
            _do = null;

            PluginSite = null;
        }

        public bool CanDestroyWindow()
        {
            // The loop tests both the flag and the cancellation at the top of each pass, so it can
            // take up to about 1.1 s to exit.
            destroy = true;
            bkgIfError.CancelAsync();

            return true;
        }

        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                this.CreateControl();
                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception)
            {
                // A failure to create or reparent the window is reported as false instead of being
                // thrown.
                return false;
            }

            return true;
        }

        public void DestroyWindow()
        {
            // Items are saved before Dispose so the current list is written to the settings node.
            SaveSettings();
            Dispose();
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            Location = new Point(x, y);
            Size = new Size(cx, cy);
            Invalidate(true);
        }

        private void SaveSettings()
        {
            if (settingsContainer == null)
            {
                return;
            }
            // The node is created if ConfigFinished found none, so the first save still has
            // somewhere to write.
            if (settingItemsContainer == null)
            {
                settingItemsContainer = settingsContainer.CreateNode("SettingItems");
            }
            _do.Items.SaveToContainer(settingItemsContainer);
        }

        public void ConfigFinished()
        {
            if (settingsContainer != null)
            {
                // Stored items are appended after any items ProcessConfig already added.
                settingItemsContainer = settingsContainer.FindNode("SettingItems");
                _do.Items.AppendFromContainer(settingItemsContainer);
            }
            _do.Start();
            UpdateList();
            // RunWorkerAsync throws if the worker is still busy, so this must run only once per
            // window.
            bkgIfError.RunWorkerAsync();

        }

        public bool ProcessConfig(string[] strings)
        {
            // strings[0] is the key and strings[1] the value; null means nothing to process and
            // counts as success.
            if (strings == null)
            {
                return true;
            }
            try
            {
                // Both prefixes are tested on their own; a bad number or a missing value element
                // lands in the catch and returns false.
                if (strings[0].StartsWith("RequestFreq"))
                {
                    _do.FPS = int.Parse(strings[1]);
                }
                if (strings[0].StartsWith("SettingItem"))
                {
                    SettingItem item = new SettingItem();
                    item.Parse(strings[1]);
                    item.FromVid = true;
                    _do.Items.Add(item);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void setIndicatorValues(SettingItem item, float peakL, float peakR, float smkL, float smkR)
        {
            if (item == null || _do == null)
                return;

            // Values for an item no longer in the list, such as one removed or replaced, are
            // dropped.
            int index = _do.Items.IndexOf(item);
            if (index == -1)
                return;


            item.IndControl.Error = false;
            // LastValue is the time the background loop uses to decide whether the source has gone
            // quiet.
            item.LastValue = DateTime.Now;

            // The large indicator follows only the selected row, and the item's own grid indicator
            // is always updated.
            if (selectedRow == index)
            {
                lrWaveIndicator.SetL(smkL, peakL);
                lrWaveIndicator.SetR(smkR, peakR);
                lrWaveIndicator.Active = true;
            }

            item.IndControl.SetL(smkL, peakL);
            item.IndControl.SetR(smkR, peakR);
            item.IndControl.Active = true;

            item.IndControl.UpdateTime = DateTime.Now;
        }

        private void gridSettings_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            selectedRow = e.RowIndex;
            // Clears the large indicator so the previous row's levels do not linger until the next
            // value arrives.
            lrWaveIndicator.SetEmpty();
        }

        private void bkgIfError_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!destroy)
            {
                if (bkgIfError.CancellationPending)
                {
                    break;
                }

                try
                {
                    // DoWork runs on a pool thread, so control properties are changed through
                    // BeginInvoke on the UI thread.
                    if (lrWaveIndicator.Enabled != lrWaveIndicator.Active)
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            lrWaveIndicator.Enabled = lrWaveIndicator.Active;
                        }));
                    }

                    SettingItem[] fixedItems = _do.Items.Fixed;
                    for (int row = 0; row < fixedItems.Length; row++)
                    {
                        SettingItem item = fixedItems[row];
                        // Once an item is in error it is skipped here until setIndicatorValues
                        // clears the flag.
                        if (!item.IndControl.Error)
                        {
                            if (item.IndControl.Enabled != item.IndControl.Active)
                            {
                                this.BeginInvoke(new MethodInvoker(() =>
                                {
                                    item.IndControl.Enabled = item.IndControl.Active;
                                }));
                            }
                            // Seconds are truncated: a value 6.4 s old gives 6 and sets Error,
                            // while 5.9 s gives 5 and does not.
                            int secDiff = (int)(DateTime.Now - item.LastValue).TotalSeconds;
                            item.IndControl.Error = item.IndControl.Active && secDiff > 5;

                            if (item.IndControl.Error)
                            {
                                gridSettings.InvalidateCell(0, row);
                            }
                        }
                    }
                }
                catch
                { }

                // i runs from 10 down to 0, so this repaints column 0 and the large indicator 11
                // times, about every 100 ms.
                int i = 10;
                while (i-- >= 0)
                {
                    System.Threading.Thread.Sleep(100);
                    for (int row = 0; row < gridSettings.RowCount; row++)
                    {
                        try { gridSettings.InvalidateCell(0, row); } catch { }
                    }
                    lrWaveIndicator.Invalidate();
                }
            }
        }

        private void UpdateList()
        {
            // Setting null first forces the binding source to rebind even though _do.Items is the
            // same object, so added and removed rows appear.
            itemsSettingsCollectionBindingSource.DataSource = null;
            itemsSettingsCollectionBindingSource.DataSource = _do.Items;
        }

        private void toolStripMenuAdd_Click(object sender, EventArgs e)
        {
            EditSettingItem form;
            form = new EditSettingItem(_do.Items.Fixed, null);
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            SettingItem item = form.Data;
            // The new item's UpdateMtr is wired to the worker before it joins the list.
            item.UpdateMtr += _do.SendIndicatorValues;
            _do.Items.Add(item);
            UpdateList();
        }

        private void toolStripMenuEdit_Click(object sender, EventArgs e)
        {
            if (gridSettings.SelectedRows.Count == 0)
            {
                return;
            }
            // Only the first selected row is edited, and the form's result replaces it in place.
            SettingItem item = (SettingItem)(gridSettings.SelectedRows[0].DataBoundItem);
            EditSettingItem form;
            form = new EditSettingItem(_do.Items.Fixed, item);
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            SettingItem newItem = form.Data;
            _do.Items.Replace(item, newItem);
            UpdateList();
        }

        private void toolStripMenuCopy_Click(object sender, EventArgs e)
        {
            if (gridSettings.SelectedRows.Count == 0)
            {
                return;
            }
            // A clone is edited so that cancelling or changing the copy leaves the original row
            // untouched.
            SettingItem item = ((SettingItem)(gridSettings.SelectedRows[0].DataBoundItem)).Clone() as SettingItem;
            EditSettingItem form;
            form = new EditSettingItem(_do.Items.Fixed, item);
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            SettingItem newItem = form.Data;
            newItem.UpdateMtr += _do.SendIndicatorValues;
            _do.Items.Add(newItem);
            UpdateList();
        }

        private void toolStripMenuDel_Click(object sender, EventArgs e)
        {
            if (gridSettings.SelectedRows.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(Resources.msg_DeleteSelectedItems, Resources.Question,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            // Every selected row is removed, not only the first.
            foreach (DataGridViewRow row in gridSettings.SelectedRows)
            {
                _do.Items.Remove((SettingItem)row.DataBoundItem);
            }
            UpdateList();
        }

        private void gridSettings_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // A row index of -1 disables Copy, Edit and Delete, leaving only Add.
            var hasRow = e.RowIndex != -1;
            toolStripMenuCopy.Enabled = hasRow;
            toolStripMenuEdit.Enabled = hasRow;
            toolStripMenuDel.Enabled = hasRow;
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // With no rows at all, only Add stays enabled; otherwise the state set by the row
            // handler is kept.
            if (gridSettings.Rows.Count > 0)
                return;

            toolStripMenuCopy.Enabled = false;
            toolStripMenuEdit.Enabled = false;
            toolStripMenuDel.Enabled = false;
        }



    }
}
