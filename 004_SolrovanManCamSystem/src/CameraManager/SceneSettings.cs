using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan.AirSchedule;
using Solrovan.ManCamSystem.CmnForms;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Properties;

namespace Solrovan.ManCamSystem.CameraManager
{
    /// <summary>
    /// Edits a scene in place on OK: its name (refused while another scene has it), description,
    /// the schedule whose video devices it maps, and per video device the source type, the
    /// physical device, the detector and the priority, the camera's presets with the default one
    /// and its caption text; plus the caption action.
    /// </summary>
    public class SceneSettings : Form
    {
        private readonly SceneManagerSettings settings;
        private readonly ISceneItem scene;
        private readonly TextBox nameBox = new TextBox { Name = "NameTextBox", Dock = DockStyle.Fill };
        private readonly TextBox descriptionBox = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox scheduleBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox titrationActionBox = new TextBox { Dock = DockStyle.Fill };
        private readonly DataGridView mapsGrid = new DataGridView { Name = "MapsGridView", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button presetsButton = new Button { Name = "PresetsButton", Text = "Camera presets...", AutoSize = true };
        private readonly Button captionButton = new Button { Name = "CaptionButton", Text = "Caption text...", AutoSize = true };
        private readonly List<IScheduleFolder> folders = new List<IScheduleFolder>();
        private readonly List<TitrationItem> titrationItems;
        private List<DeviceMap> maps;

        public event SceneNameExists OnSceneNameExists;

        public SceneSettings(SceneManagerSettings settings, ISceneItem scene)
        {
            this.settings = settings;
            this.scene = scene;

            Text = "Scene";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(640, 420);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < 4; i++)
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            AddRow(table, 0, "Name", nameBox);
            AddRow(table, 1, "Description", descriptionBox);
            AddRow(table, 2, "Schedule", scheduleBox);
            AddRow(table, 3, "Caption action", titrationActionBox);
            table.Controls.Add(mapsGrid, 0, 4);
            table.SetColumnSpan(mapsGrid, 2);
            var rowButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            rowButtons.Controls.AddRange(new Control[] { presetsButton, captionButton });
            table.Controls.Add(rowButtons, 0, 5);
            table.SetColumnSpan(rowButtons, 2);
            presetsButton.Click += OnPresets;
            captionButton.Click += OnCaption;

            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            mapsGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Video device", ReadOnly = true });
            mapsGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Source type", DataSource = Enum.GetValues(typeof(VideoSourceType)), ValueType = typeof(VideoSourceType) });
            mapsGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Physical device", DataSource = Choices(settings.PhysDeviceManager.PhysDevices), DisplayMember = "Name", ValueMember = "Id" });
            mapsGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Detector", DataSource = Choices(settings.DetectorManager.Detectors), DisplayMember = "Name", ValueMember = "Id" });
            mapsGrid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Priority", DataSource = Enum.GetValues(typeof(DetectorPriority)), ValueType = typeof(DetectorPriority) });

            nameBox.Text = scene.Name;
            descriptionBox.Text = scene.Description;
            titrationActionBox.Text = scene.ViewLogicParam.TitrationAction;
            titrationItems = scene.TitrationItems.Select(t => new TitrationItem { DeviceId = t.DeviceId, CaptionItems = new List<string>(t.CaptionItems) }).ToList();

            try
            {
                folders.AddRange(ScheduleManager.GetScheduleFolders(true));
            }
            catch (Exception)
            {
                // no schedules: the scene keeps its device maps
            }
            scheduleBox.Items.AddRange(folders.Select(f => (object)f.Name).ToArray());
            scheduleBox.SelectedIndex = folders.FindIndex(f => f.DbId == scene.ScheduleId);
            scheduleBox.SelectedIndexChanged += (s, e) => FillMaps(MapsOfSchedule());

            FillMaps(scene.DeviceMapItems.Select(Copy).ToList());
        }

        private static List<ICustomItem> Choices(IEnumerable<ICustomItem> items)
        {
            var list = new List<ICustomItem> { new PhysDevice(string.Empty, string.Empty) };
            list.AddRange(items.Where(i => i != null && !string.IsNullOrEmpty(i.Id)).Select(i => (ICustomItem)new PhysDevice(i.Id, i.Name)));
            return list;
        }

        private static void AddRow(TableLayoutPanel table, int row, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        private static DeviceMap Copy(DeviceMap map)
        {
            var copy = new DeviceMap
            {
                VirtualDevice = map.VirtualDevice,
                PhysDevice = map.PhysDevice,
                SourceType = map.SourceType,
                Priority = map.Priority,
                DefaultCameraPreset = map.DefaultCameraPreset
            };
            copy.DeviceDetectors.AddRange(map.DeviceDetectors);
            copy.CameraPresets.AddRange(map.CameraPresets);
            return copy;
        }

        /// <summary>
        /// The scene's maps synced with the video devices of the chosen schedule.
        /// </summary>
        private List<DeviceMap> MapsOfSchedule()
        {
            var temp = new SceneItem();
            temp.DeviceMapItems.AddRange(maps);
            if (scheduleBox.SelectedIndex >= 0)
                temp.SyncWithVirtualDevices(new Schedule(folders[scheduleBox.SelectedIndex]).VideoDevices);
            return temp.DeviceMapItems;
        }

        private void FillMaps(List<DeviceMap> new_maps)
        {
            maps = new_maps;
            mapsGrid.Rows.Clear();
            foreach (var map in maps)
            {
                var detector = map.DeviceDetectors.FirstOrDefault();
                mapsGrid.Rows.Add(map.VirtualDevice == null ? string.Empty : map.VirtualDevice.Name, map.SourceType,
                    Known(2, map.PhysDevice == null ? string.Empty : map.PhysDevice.Id),
                    Known(3, detector == null ? string.Empty : detector.Id), map.Priority);
            }
        }

        private string Known(int column, string id)
        {
            var choices = (List<ICustomItem>)((DataGridViewComboBoxColumn)mapsGrid.Columns[column]).DataSource;
            return choices.Any(c => c.Id == id) ? id : string.Empty;
        }

        /// <summary>
        /// The item a cell holds: by its id, or by its name, which is what a cell picked from its
        /// list holds under Mono.
        /// </summary>
        private static ICustomItem Chosen(List<ICustomItem> items, object value)
        {
            string text = Convert.ToString(value);
            return items.Find(i => i.Id == text) ?? items.Find(i => !string.IsNullOrEmpty(text) && i.Name == text);
        }

        private DeviceMap CurrentMap()
        {
            return mapsGrid.CurrentRow == null ? null : maps[mapsGrid.CurrentRow.Index];
        }

        /// <summary>
        /// The presets of the current row's camera and its default one, among the presets of the
        /// camera-control module; without it there are none, which is said as the preset editor
        /// says it.
        /// </summary>
        private void OnPresets(object sender, EventArgs e)
        {
            var map = CurrentMap();
            if (map == null)
                return;
            if (settings.DevicePresets.Count == 0)
            {
                MessageBox.Show(Resources.Str_ConnectionBroken, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var available = settings.DevicePresets.Select(p => (ICustomItem)new DevicePresetProxyDynamic(p)).ToList();
            using (var dlg = new ItemSelectedWithDefaultDlg(available, map.CameraPresets, true, map.DefaultCameraPreset))
            {
                if (map.VirtualDevice != null)
                    dlg.Title = map.VirtualDevice.Name;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                map.CameraPresets = dlg.SelectedItems;
                map.DefaultCameraPreset = dlg.DefaultItem;
            }
        }

        /// <summary>
        /// The caption text of the current row's camera, its items split by ';' as a caption
        /// sends them; an empty text removes it.
        /// </summary>
        private void OnCaption(object sender, EventArgs e)
        {
            var map = CurrentMap();
            if (map == null || map.VirtualDevice == null)
                return;

            var item = titrationItems.Find(t => t.DeviceId == map.VirtualDevice.Id);
            using (var form = new EditStringItemForm(item == null ? string.Empty : item.ToString()) { LabelText = map.VirtualDevice.Name })
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                titrationItems.Remove(item);
                if (form.StringValue.Length > 0)
                    titrationItems.Add(new TitrationItem { DeviceId = map.VirtualDevice.Id, CaptionItems = form.StringValue.Split(';').ToList() });
            }
        }

        private void OnOk(object sender, EventArgs e)
        {
            // A cell still being edited (a device picked in its list) keeps its value.
            mapsGrid.EndEdit();
            string oldName = scene.Name;
            scene.Name = nameBox.Text.Trim();
            if (string.IsNullOrEmpty(scene.Name) || (OnSceneNameExists != null && OnSceneNameExists(scene)))
            {
                scene.Name = oldName;
                nameBox.Focus();
                return;
            }

            scene.Description = descriptionBox.Text.Trim();
            scene.ViewLogicParam.TitrationAction = titrationActionBox.Text.Trim();
            if (scheduleBox.SelectedIndex >= 0)
                scene.ScheduleId = folders[scheduleBox.SelectedIndex].DbId;

            for (int i = 0; i < maps.Count; i++)
            {
                var row = mapsGrid.Rows[i];
                var map = maps[i];
                map.SourceType = (VideoSourceType)row.Cells[1].Value;
                map.Priority = (DetectorPriority)row.Cells[4].Value;

                map.PhysDevice = Chosen(settings.PhysDeviceManager.PhysDevices, row.Cells[2].Value);

                // The row shows the first detector; the others stay.
                var detector = Chosen(settings.DetectorManager.Detectors, row.Cells[3].Value);
                var shown = map.DeviceDetectors.FirstOrDefault();
                if (Known(3, shown == null ? string.Empty : shown.Id) != (detector == null ? string.Empty : detector.Id))
                {
                    if (shown != null)
                        map.DeviceDetectors.RemoveAt(0);
                    if (detector != null)
                        map.DeviceDetectors.Insert(0, detector);
                }
            }
            scene.DeviceMapItems = maps;
            scene.TitrationItems = titrationItems.FindAll(t => maps.Exists(m => m.VirtualDevice != null && m.VirtualDevice.Id == t.DeviceId));
            DialogResult = DialogResult.OK;
        }
    }
}
