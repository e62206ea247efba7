/*
 * Lists the camera presets kept in DeviceValues in a grid and lets the user add, edit, remove and
 * recall them through an IDeviceDriver. Driver calls are the only way changes are written. The
 * grid is rebuilt from deviceValues.Presets by RefreshGridViewList whenever the IPresetsRefresh
 * source raises OnPresetsRefresh, so the handlers here never edit the grid rows themselves. Group
 * presets are not stored as their own objects: each refresh builds them from the group names
 * listed on the device presets, and editing or deleting a group means saving the device presets
 * whose Groups changed. The camera filter both limits the rows shown and, when a camera is picked,
 * makes that camera active on the driver.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.ManCamSystem.Objects.Driver.Panasonic;
using Solrovan.ManCamSystem.Objects.Driver.ViscaJvc;
using Solrovan.ManCamSystem.Properties;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    public partial class PresetsEditor : Form, ICameraSearch
    {
        /// <summary>
        /// Row object bound to the grid. Its property names match the DataPropertyName of the grid
        /// columns (PresetName, CameraName, GroupName, DevicePreset), which is how each column
        /// finds its value.
        /// </summary>
        class PresetItemView
        {
            ICameraSearch cameraSearch;
            IDevicePreset devicePreset;
            public PresetItemView(IDevicePreset devPreset, ICameraSearch camSearch)
            {
                devicePreset = devPreset;
                cameraSearch = camSearch;
            }

            public IDevicePreset DevicePreset
            { get { return devicePreset; } set { devicePreset = value; } }

            public string PresetName
            { get { return devicePreset.Name; } }

            public string CameraName
            {
                get
                {
                    // Looks up the camera on every read through the editor's FindCamera, so a
                    // preset whose camera is no longer in the device list shows an empty name.
                    ICamera cam = cameraSearch.FindCamera(devicePreset.CameraId);
                    if (cam == null) return "";
                    return cam.Name;
                }
            }
            public string GroupName
            {
                get
                {
                    if (devicePreset.Groups == null) return "";
                    // Group names are joined with ';', e.g. groups "Stage" and "Desk" show as
                    // "Stage;Desk".
                    return String.Join(";", devicePreset.Groups.Select(x => x.Name));
                }
            }
        }
        /// <summary>
        /// Null means no filter, so presets of every camera are shown.
        /// </summary>
        ICamera cameraFilter = null;
        DeviceValues deviceValues;
        IDeviceDriver deviceDriver;

        /// <summary>
        /// Returns the first device with the given id, or null when none matches.
        /// </summary>
        public ICamera FindCamera(string id) { return deviceValues.Devices.Find(x => x.Id == id); }

        public PresetsEditor(IDeviceDriver devDriver, IPresetsRefresh presetRefresh, DeviceValues devValues)
        {
            InitializeComponent();

            deviceDriver = devDriver;
            deviceValues = devValues;
            // The filter starts on the active device, and its menu entry below is checked to
            // match.
            cameraFilter = deviceValues.ActiveDevice;

            foreach (ICamera cam in devValues.Devices)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(cam.Name);
                item.Tag = cam;
                item.Checked = cameraFilter != null && cameraFilter.Id == cam.Id;
                item.Click += new EventHandler(OnToolStripMenuItemClick);
                CamerasFilterToolStripDropDownButton.DropDownItems.Add(item);
            }

            // The grid is filled by OnPresetsRefresh, not here. The handler is removed when the
            // form closes and attached again when it is shown.
            presetRefresh.OnPresetsRefresh += OnPresetsRefresh;
            // Unsubscribing on close stops a closed editor from refreshing its grid.
            this.FormClosed += (s, e) => presetRefresh.OnPresetsRefresh -= OnPresetsRefresh;
            this.VisibleChanged += (s, e) =>
            {
                if (!Visible) return;
                // Removing before adding keeps one subscription per show, because removing a
                // handler that is not attached does nothing.
                presetRefresh.OnPresetsRefresh -= OnPresetsRefresh;
                presetRefresh.OnPresetsRefresh += OnPresetsRefresh;
            };

            try
            {
                if (deviceDriver != null)
                {
                    // The preset list is requested from the driver at creation, and any exception
                    // from that request is swallowed so the form still opens.
                    deviceDriver.RefreshPresetList();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the lowest free InternalId for the active device, or -1 once adding one more
        /// preset would pass MaxPresetsCount. InternalId is parsed as an integer. The list is
        /// sorted by it, and only the active device's presets are walked; the first id not used yet
        /// is returned. Example: ids 1, 2, 4 give 3; ids 1, 2, 3 give 4. The caller must have
        /// checked that ActiveDevice is not null.
        /// </summary>
        public int GetAvailablePresetId()
        {
            List<IDevicePreset> presets = new List<IDevicePreset>(deviceValues.Presets.Collections());
            int available_presets_count = presets.Count(x => x.CameraId == deviceValues.ActiveDevice.Id) + 1;
            if (available_presets_count > deviceValues.MaxPresetsCount)
            {
                return -1;
            }

            presets.Sort((p1, p2) => Convert.ToInt32(p1.InternalId).CompareTo(Convert.ToInt32(p2.InternalId)));
            int id = 1;
            foreach (IDevicePreset preset in presets)
            {
                if (preset.CameraId != deviceValues.ActiveDevice.Id) continue;
                if (Convert.ToInt32(preset.InternalId) > id) return id;
                id++;
            }

            return id;
        }
        /// <summary>
        /// Used by the toolbar drop-down item and by the context menu. The new preset's type
        /// follows the active device's protocol. Vaddio and ViscaJvc presets get a free slot number
        /// here, while Visca and Panasonic presets get none. The preset is saved through the driver
        /// only when the item editor is not cancelled.
        /// </summary>
        private void AddPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (deviceValues.ActiveDevice == null)
            {
                MessageBox.Show(Resources.Str_SelectActiveDevice, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            IDevicePreset preset = null;
            if (deviceValues.ActiveDevice.CameraType == CameraProtocolType.Vaddio)
            {
                int avail_preset_id = GetAvailablePresetId();
                if (avail_preset_id < 0)
                {
                    MessageBox.Show(String.Format(Resources.Str_LimitedConnections, deviceValues.MaxPresetsCount), Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                preset = new PrecissionControllerPreset();
                preset.InternalId = avail_preset_id.ToString();
            }
            else if (deviceValues.ActiveDevice.CameraType == CameraProtocolType.Visca)
            {
                preset = new ViscaPreset();
            }
            else if (deviceValues.ActiveDevice.CameraType == CameraProtocolType.Panasonic)
            {
                preset = new PanasonicPreset();
            }
            else if (deviceValues.ActiveDevice.CameraType == CameraProtocolType.ViscaJvc)
            {
                int presetId = GetAvailableViscaJvcCameraPreset();
                if (presetId < 0)
                {
                    MessageBox.Show(String.Format(Resources.Str_LimitedConnections, deviceValues.MaxPresetsCount), Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                preset = new ViscaJvcPreset { CameraPresetId = presetId };
            }

            // The preset is tied to the active device before the editor opens, whichever protocol
            // branch made it.
            preset.CameraId = deviceValues.ActiveDevice.Id;
            PresetItemEditor editor = new PresetItemEditor(deviceValues.ActiveDevice, preset);
            if (DialogResult.Cancel == editor.ShowDialog(this)) return;

            deviceDriver.SavePreset(preset);
        }

        /// <summary>
        /// Finds the lowest CameraPresetId not yet used by a ViscaJvc preset of the active device,
        /// walking the ids in ascending order. Example: 1, 2, 5 give 3. If 1 to 100 are all taken,
        /// id passes 100 inside the loop and -1 is returned.
        /// </summary>
        int GetAvailableViscaJvcCameraPreset()
        {
            var presets = deviceValues.Presets.Collections().OfType<ViscaJvcPreset>().Where(x => x.CameraId == deviceValues.ActiveDevice.Id).OrderBy(x => x.CameraPresetId).ToList();

            int id = 1;
            foreach (ViscaJvcPreset preset in presets)
            {
                if (preset.CameraPresetId != id) return id;
                id++;
                if (id > 100) return -1;
            }

            return id;
        }

        /// <summary>
        /// Opens the group editor on an empty GroupPreset, and unlike adding a single preset it
        /// does not need an active device.
        /// </summary>
        private void AddGroupPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            EditGroupPreset(new GroupPreset());
        }


        private void EditPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (deviceValues.ActiveDevice == null)
            {
                MessageBox.Show(Resources.Str_SelectActiveDevice, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Edits only the first selected row. UpdateSelection enables the edit buttons only
            // when exactly one row is selected.
            PresetItemView item = (PresetItemView)PresetsDataGridView.SelectedRows[0].DataBoundItem;
            if (item == null) return;

            IDevicePreset preset = item.DevicePreset;
            if (preset == null) return;

            // Group rows are made up during refresh, so they go to the group editor, which saves
            // the member presets instead of the group.
            if (preset is GroupPreset)
            {
                EditGroupPreset((GroupPreset)preset);
                return;
            }

            PresetItemEditor editor = new PresetItemEditor(deviceValues.ActiveDevice, preset);
            if (DialogResult.Cancel == editor.ShowDialog(this)) return;

            deviceDriver.SavePreset(preset);
        }

        private void RemovePresetToolStripButton_Click(object sender, EventArgs e)
        {
            // The user is asked to confirm before the driver is checked, so a broken connection is
            // reported only after OK.
            if (DialogResult.Cancel == MessageBox.Show(Resources.Str_DeletePresetQuestion, Resources.Str_Confirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) return;

            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Presets are gathered first and then handled in a second loop, because the driver
            // calls below can change the presets list and refresh the grid.
            List<IDevicePreset> removing_presets = new List<IDevicePreset>();
            foreach (var row in PresetsDataGridView.SelectedRows)
            {
                PresetItemView item = ((DataGridViewRow)row).DataBoundItem as PresetItemView;
                if (item == null) continue;

                IDevicePreset preset = item.DevicePreset;
                if (preset == null) continue;

                removing_presets.Add(preset);
            }

            foreach (IDevicePreset preset in removing_presets)
            {
                // Deleting a group deletes no device preset. It removes the group's name from each
                // member's Groups and saves that member.
                if (preset is GroupPreset)
                {
                    GroupPreset group_preset = (GroupPreset)preset;

                    foreach (var device_preset in group_preset.DevicePresets)
                    {
                        int removed = device_preset.Groups.RemoveAll(x => x.Name == group_preset.Name);
                        // A member that did not list the group name has nothing to save.
                        if (removed == 0) continue;
                        
                        // If the member still lists another group that is also being deleted now,
                        // saving waits for that group's pass, so a preset in several deleted
                        // groups is saved once, after its last group is removed.
                        if (device_preset.Groups.Any(x=> removing_presets.Any(y=> y.Name == x.Name)))
                        {
                            continue;
                        }

                        deviceDriver.SavePreset(device_preset);
                    }
                }
                else deviceDriver.RemovePreset(preset);
            }
        }

        /// <summary>
        /// The editor is offered only the presets of the filtered camera, or all presets when no
        /// filter is set. After OK it saves every preset still in the group and every preset the
        /// editor reports as taken out of it, so both sides of the change reach the driver.
        /// </summary>
        void EditGroupPreset(GroupPreset preset)
        {
            GroupEditor editor = new GroupEditor(cameraFilter != null ? deviceValues.Presets.Where(x => cameraFilter.Id == x.CameraId) : deviceValues.Presets, preset);
            if (DialogResult.Cancel == editor.ShowDialog(this)) return;

            foreach (IDevicePreset edited_preset in editor.GroupPreset.DevicePresets)
            {
                deviceDriver.SavePreset(edited_preset);
            }
            foreach (IDevicePreset removing_preset in editor.DeletedPresetsFromGroup)
            {
                deviceDriver.SavePreset(removing_preset);
            }
        }

        /// <summary>
        /// Clears the filter so every camera's presets are shown. It does not change the driver's
        /// active camera.
        /// </summary>
        private void ResetFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetAllToolStripMenuItemCheckState();
            ResetFilterToolStripMenuItem.Checked = true;
            cameraFilter = null;

            RefreshGridViewList();
        }

        void OnPresetsRefresh()
        {
            RefreshGridViewList();
        }

        /// <summary>
        /// Rebuilds the grid from scratch. The index of the first selected row is kept and selected
        /// again afterwards. Example: if row 3 was selected and the list still has a row 3, that
        /// row is selected again even if it now holds another preset.
        /// </summary>
        void RefreshGridViewList()
        {
            int rowToSelect = -1;
            if (PresetsDataGridView.SelectedRows.Count > 0)
            {
                rowToSelect = PresetsDataGridView.SelectedRows[0].Index;
            }

            List<PresetItemView> presets = new List<PresetItemView>();
            Dictionary<string, GroupPreset> groups_preset = new Dictionary<string, GroupPreset>();
            foreach (IDevicePreset preset in deviceValues.Presets)
            {
                // Presets of other cameras are skipped, and so their groups are not built either.
                if (cameraFilter != null && cameraFilter.Id != preset.CameraId) continue;

                presets.Add(new PresetItemView(preset, this));
                if (preset.Groups != null)
                {
                    foreach (GroupPresetItem group in preset.Groups)
                    {
                        if (!groups_preset.ContainsKey(group.Name))
                        {
                            // A group row takes the CameraId of the first preset found with that
                            // group name.
                            groups_preset.Add(group.Name, new GroupPreset { Name = group.Name, CameraId = preset.CameraId });
                        }
                        groups_preset[group.Name].DevicePresets.Add(preset);
                    }
                }
            }

            // Group rows are added after all device preset rows.
            foreach (var keyValue in groups_preset)
            {
                presets.Add(new PresetItemView(keyValue.Value, this));
            }

            PresetsDataGridView.DataSource = presets;

            DataGridViewHelper.SelectRow(PresetsDataGridView, rowToSelect, true);
            // Button states follow the new selection, since replacing the data source changes
            // which rows are selected.
            UpdateSelection();
        }

        /// <summary>
        /// Unchecks every entry in the filter drop-down, the reset entry as well as the camera
        /// entries.
        /// </summary>
        void ResetAllToolStripMenuItemCheckState()
        {
            foreach (ToolStripMenuItem item in CamerasFilterToolStripDropDownButton.DropDownItems)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Handles a camera entry in the filter drop-down. The clicked camera becomes the filter
        /// and is also set as the driver's active camera, so adding and editing then act on it.
        /// </summary>
        void OnToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem clickedMenuItem = sender as ToolStripMenuItem;
            if (clickedMenuItem == null) return;

            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ResetAllToolStripMenuItemCheckState();
            clickedMenuItem.Checked = true;
            cameraFilter = clickedMenuItem.Tag as ICamera;
            deviceDriver.SetActiveCamera(cameraFilter);
            RefreshGridViewList();
        }

        /// <summary>
        /// Edit and Play need exactly one selected row, and Remove needs at least one. The toolbar
        /// select button also stays off for group rows. If the selected row has no preset, the
        /// method returns early and that button keeps its previous state.
        /// </summary>
        void UpdateSelection()
        {
            int sel = PresetsDataGridView.SelectedRows.Count;

            EditPresetToolStripButton.Enabled = sel == 1;
            RemovePresetToolStripButton.Enabled = sel >= 1;
            EditPresetToolStripMenuItem.Enabled = sel == 1;
            RemovePresetToolStripMenuItem.Enabled = sel >= 1;
            PlayPresetToolStripMenuItem.Enabled = sel == 1;

            bool enableSelectBtns = false;
            if (sel == 1)
            {
                PresetItemView item = (PresetItemView)PresetsDataGridView.SelectedRows[0].DataBoundItem;
                if (item == null) return;

                IDevicePreset preset = item.DevicePreset;
                if (preset == null) return;
                enableSelectBtns = !(preset is GroupPreset);
            }

            SelectPresetToolStripButton.Enabled = enableSelectBtns;
        }

        private void SelectPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (deviceDriver == null)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Recalls the first selected row's preset on the device through the driver.
            PresetItemView item = (PresetItemView)PresetsDataGridView.SelectedRows[0].DataBoundItem;
            if (item == null) return;

            IDevicePreset preset = item.DevicePreset;
            if (preset == null) return;

            deviceDriver.SelectPreset(preset);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            // Buttons are updated before a right-click changes the selection.
            UpdateSelection();

            if (e.Button == MouseButtons.Right)
            {
                // Right-click selects the row under the pointer, so the context menu acts on that
                // row rather than on the earlier selection. Clicks on headers or empty space give
                // a negative RowIndex and change nothing.
                DataGridView.HitTestInfo hti = PresetsDataGridView.HitTest(e.X, e.Y);
                if (hti.RowIndex >= 0 && PresetsDataGridView.Rows.Count > hti.RowIndex)
                {
                    DataGridViewHelper.SelectRow(PresetsDataGridView, hti.RowIndex, true);
                }
            }
        }
    }
}
