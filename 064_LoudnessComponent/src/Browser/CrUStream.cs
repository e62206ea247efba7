using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using LoudnessComponent.Models;
using LoudnessComponent.Properties;

namespace LoudnessComponent.Browser
{
    /// <summary>
    /// Dialog that creates a loudness stream or updates one (name, schedule, log folder, level
    /// correction, signal delay, control on/off) through the stream list's provider. A name that
    /// another stream of the list has is refused. CrUpStream is the created or updated stream.
    /// </summary>
    public class CrUStream : Form
    {
        private readonly LoudnessStreamCRUD _owner;
        private readonly LogerStream _stream;
        private readonly TextBox _name = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox _schedule = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name" };
        private readonly TextBox _logPath = new TextBox { Dock = DockStyle.Fill };
        private readonly NumericUpDown _levelCorrection = new NumericUpDown { Dock = DockStyle.Fill, Minimum = -100, Maximum = 100, DecimalPlaces = 1, Increment = 0.5m };
        private readonly NumericUpDown _signalDelay = new NumericUpDown { Dock = DockStyle.Fill, Minimum = -100000, Maximum = 100000 };
        private readonly CheckBox _controlEnable = new CheckBox { Text = Resources.ControlEnable, AutoSize = true };

        public LogerStream CrUpStream { get; private set; }

        public CrUStream(LoudnessStreamCRUD owner) : this(owner, null)
        {
        }

        public CrUStream(LoudnessStreamCRUD owner, LogerStream stream)
        {
            _owner = owner;
            _stream = stream;
            Text = stream == null ? Resources.cruCreateTitle : Resources.cruUpdateTitle;
            StartPosition = FormStartPosition.CenterParent;
            Width = 460;
            Height = 280;

            var browse = new Button { Text = "...", AutoSize = true };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { Description = Resources.FolderBrowserDialogDesc, SelectedPath = _logPath.Text })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _logPath.Text = dialog.SelectedPath;
            };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            AddRow(table, Resources.StreamName, _name);
            AddRow(table, Resources.Schedule, _schedule);
            AddRow(table, Resources.LogPath, _logPath);
            table.Controls.Add(browse, 2, 2);
            AddRow(table, Resources.LevelCorrection, _levelCorrection);
            AddRow(table, Resources.SignalDelay, _signalDelay);
            table.Controls.Add(_controlEnable, 1, 5);

            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) => Accept();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            _schedule.Items.AddRange(_owner.Provider.GetScheduless());
            if (stream != null)
            {
                _name.Text = stream.Name;
                _schedule.SelectedItem = _schedule.Items.Cast<SCHEDULES>().FirstOrDefault(sch => sch.id == stream.SchId);
                _logPath.Text = stream.PathToLog;
                _levelCorrection.Value = (decimal)stream.LevelCorrection;
                _signalDelay.Value = stream.SignalDelay;
                _controlEnable.Checked = stream.ControlEnable;
            }
        }

        private void AddRow(TableLayoutPanel table, string label, Control control)
        {
            int row = table.RowCount++;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        private void Accept()
        {
            var name = _name.Text.Trim();
            var schedule = _schedule.SelectedItem as SCHEDULES;
            if (name.Length == 0 || schedule == null)
            {
                MessageBox.Show(this, Resources.SelectWarn, Resources.captionDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!_owner.CheckNames(name, _stream == null ? -1 : _stream.Id))
            {
                MessageBox.Show(this, Resources.cruRepeatedTitleErr, Resources.captionDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (_stream == null)
                {
                    CrUpStream = _owner.Provider.CreateStream(new logger_Streams
                    {
                        Name = name,
                        SchId = schedule.id,
                        LogPath = _logPath.Text,
                        LevelCorrection = (double)_levelCorrection.Value,
                        SignalDelay = (int)_signalDelay.Value,
                        ControlEnable = _controlEnable.Checked ? 1 : 0
                    });
                }
                else
                {
                    _stream.Name = name;
                    _stream.SchId = schedule.id;
                    _stream.PathToLog = _logPath.Text;
                    _stream.LevelCorrection = (double)_levelCorrection.Value;
                    _stream.SignalDelay = (int)_signalDelay.Value;
                    _stream.ControlEnable = _controlEnable.Checked;
                    _owner.Provider.UpdateStream(_stream);
                    CrUpStream = _stream;
                }
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Couldn't save stream", ex);
                MessageBox.Show(this, ex.Message, Resources.captionDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
