using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    /// <summary>
    /// Edits a preset group: its name and which presets belong to it. Membership is kept on the
    /// presets (their Groups), so on OK the checked presets carry the group (GroupPreset) and the
    /// presets taken out of it are listed in DeletedPresetsFromGroup, each to be saved again.
    /// </summary>
    public class GroupEditor : Form
    {
        private readonly List<IDevicePreset> presets;
        private readonly string oldName;
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckedListBox presetsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public GroupEditor(IEnumerable<IDevicePreset> presets, GroupPreset group)
        {
            this.presets = presets.Where(p => !(p is GroupPreset)).ToList();
            GroupPreset = group;
            oldName = group.Name;
            DeletedPresetsFromGroup = new List<IDevicePreset>();

            Text = "Preset group";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 320);

            var top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 30 };
            top.Controls.Add(new Label { Text = "Name", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            top.Controls.Add(nameBox, 1, 0);
            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(presetsList);
            Controls.Add(top);
            Controls.Add(buttons);
            CancelButton = cancelButton;

            nameBox.Text = group.Name;
            foreach (var preset in this.presets)
                presetsList.Items.Add(preset, InGroup(preset, oldName));
        }

        public GroupPreset GroupPreset { get; private set; }

        public List<IDevicePreset> DeletedPresetsFromGroup { get; private set; }

        private static bool InGroup(IDevicePreset preset, string name)
        {
            return !string.IsNullOrEmpty(name) && preset.Groups != null && preset.Groups.Any(g => g.Name == name);
        }

        private void OnOk(object sender, EventArgs e)
        {
            string name = nameBox.Text.Trim();
            if (name.Length == 0)
            {
                nameBox.Focus();
                return;
            }

            GroupPreset.Name = name;
            GroupPreset.DevicePresets.Clear();
            for (int i = 0; i < presets.Count; i++)
            {
                var preset = presets[i];
                bool wasIn = InGroup(preset, oldName);
                if (preset.Groups != null)
                    preset.Groups.RemoveAll(g => g.Name == oldName);

                if (presetsList.GetItemChecked(i))
                {
                    if (preset.Groups == null)
                        preset.Groups = new List<GroupPresetItem>();
                    preset.Groups.Add(new GroupPresetItem { Name = name, Order = GroupPreset.DevicePresets.Count });
                    GroupPreset.DevicePresets.Add(preset);
                }
                else if (wasIn)
                {
                    DeletedPresetsFromGroup.Add(preset);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
