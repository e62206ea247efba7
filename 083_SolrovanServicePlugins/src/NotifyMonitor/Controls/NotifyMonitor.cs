/*
 * A WinForms control that buffers incoming events, moves them into the NotifyMonitorBl object once
 * per second from a System.Timers.Timer, and repaints the log grid from a separate Forms timer on
 * the UI thread. It also edits named presets holding a filter, colored search terms, a row limit
 * and value columns. Settings holds the stored preset list, and CurrentSettings holds a working
 * clone of the preset being edited. The BL object doubles as the lock shared by AddNotify, both
 * timers and filter rebuilds. IsEdit is raised while ChangeNotifySettings pushes a preset into the
 * controls, so the TextChanged handlers do not write half-loaded values back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using Solrovan.Events;
using Solrovan.ServicePlugins.NotifyMonitor;

namespace Solrovan.ServicePlugins.NotifyMonitor.Controls
{
    internal class NotifyMonitor : UserControl
    {
        /// <summary>
        /// Elapsed runs on a thread-pool thread, not the UI thread, so it only drains TempEvents
        /// into BL and raises NewRow for RefreshTimer to act on.
        /// </summary>
        private readonly System.Timers.Timer LocalTimer = new System.Timers.Timer(1000);

        /// <summary>
        /// Besides holding the rows, this instance is the lock object for TempEvents, NewRow
        /// handling and grid rebuilds.
        /// </summary>
        private NotifyMonitorBl BL;
        private List<NotifyElement> TempEvents = new List<NotifyElement>();

        private NotifyMonitorSettings Settings = new NotifyMonitorSettings();
        private NotifyMonitorPreset CurrentSettings = new NotifyMonitorPreset();

        private string PluginUID = "";
        /// <summary>
        /// Starts true so TextChanged events raised while InitializeComponent builds the controls
        /// are ignored; the constructor clears it afterwards.
        /// </summary>
        private bool IsEdit = true;
        private bool IsWork = false;
        /// <summary>
        /// Handoff flag: set by LocalTimerTick on the timer thread, read and cleared by
        /// RefreshTimer_Tick on the UI thread.
        /// </summary>
        private bool NewRow = false;
        /// <summary>
        /// Result of the last CheckName; AddPreset does nothing while it is false.
        /// </summary>
        private bool NameIsCorrect = false;

        private IContainer components;
        private Button StopBtn;
        private Button StartBtn;
        private System.Windows.Forms.Timer RefreshTimer;
        private SplitContainer splitContainer1;
        private Panel panel5;
        private GroupBox groupBox1;
        private Panel panel4;
        private Panel panel3;
        private Panel panel1;
        private TextBox BlueTb;
        private TextBox GreenTb;
        private TextBox RedTb;
        private GroupBox groupBox2;
        private TextBox TypeTb;
        private TextBox ToTb;
        private Label label3;
        private Label label2;
        private TextBox FromTb;
        private Label label1;
        private ComboBox NameCb;
        private Label label4;
        private Button DeleteBtn;
        private Button SaveBtn;
        private TextBox MaxCountTb;
        private LogGrid MainLogGrid;
        private Button CleanBtn;

        public NotifyMonitor()
        {
            InitializeComponent();
            IsEdit = false;

            SetWorkingIndication();
            BL = new NotifyMonitorBl();
            MainLogGrid.SetBL(BL);

            LocalTimer.Elapsed += new ElapsedEventHandler(LocalTimerTick);
            LocalTimer.Start();
            RefreshTimer.Enabled = true;

            // Pushes the default empty preset into the controls; SetSettings later replaces it
            // with the stored selection.
            ChangeNotifySettings();
        }

        public void AddNotify(IEvent notify)
        {
            if (IsWork)
            {
                lock (BL)
                {
                    // The timestamp is taken on arrival, not when the timer drains the buffer;
                    // events arriving while IsWork is false are dropped.
                    TempEvents.Add(new NotifyElement(DateTime.Now.ToString("HH:mm:ss.fff"), notify));
                }
            }
        }

        public void SetSettings(string pluginUID, NotifyMonitorSettings settings)
        {
            PluginUID = pluginUID;
            Settings = settings;
            Settings.Presets.FindAll(x => x.Id != NotifyMonitorSettings.TempId).ForEach(x => NameCb.Items.Add(x.Name));
            IsWork = Settings.IsWork;

            if (Settings.Presets.Exists(x => x.Id == Settings.SelectedId))
            {
                // A clone, so edits in the controls leave the stored preset untouched until a save
                // writes it back.
                CurrentSettings = (NotifyMonitorPreset)Settings.Presets.Find(x => x.Id == Settings.SelectedId).Clone();
            }
            else
            {
                CurrentSettings = new NotifyMonitorPreset();
            }

            // A preset saved under TempId by SaveSettings(true) has already been restored into
            // CurrentSettings above, so it is dropped from the list and never shows up as a named
            // preset.
            if (Settings.Presets.Exists(x => x.Id == NotifyMonitorSettings.TempId)) { Settings.Presets.Remove(Settings.Presets.Find(x => x.Id == NotifyMonitorSettings.TempId)); }

            ChangeNotifySettings();
            SetWorkingIndication();
            NameIsCorrect = CheckName();
        }

        /// <summary>
        /// A name is valid when it is non-empty and unused by any stored preset, or when it is
        /// exactly the selected item of a stored preset. For example, with stored "A" and "B",
        /// typing "C" gives true and marks the working preset as new under TempId, while typing "A"
        /// with nothing selected gives false and a pink box.
        /// </summary>
        private bool CheckName()
        {
            bool Result = !string.IsNullOrEmpty(NameCb.Text) && !Settings.Presets.Exists(x => x.Name == NameCb.Text);

            if (NameCb.SelectedIndex >= 0 && NameCb.SelectedItem != null && NameCb.SelectedItem.ToString() == NameCb.Text && Settings.Presets.Exists(x => x.Name == NameCb.Text))
            {
                Result = true;
                // Picking an existing name reloads that preset from the store, discarding unsaved
                // edits to the working copy.
                CurrentSettings = (NotifyMonitorPreset)Settings.Presets.Find(x => x.Name == NameCb.SelectedItem.ToString()).Clone();
            }
            else
            {
                // For any other text, the current field values are kept and become a new unsaved
                // preset under the typed name.
                CurrentSettings.Name = NameCb.Text;
                CurrentSettings.Id = NotifyMonitorSettings.TempId;
            }

            if (Result) { NameCb.BackColor = SystemColors.Window; } else { NameCb.BackColor = Color.LightPink; }
            return Result;
        }

        private void ChangeNotifySettings()
        {
            IsEdit = true;

            // Runs with IsEdit set, so changing SelectedIndex here does not reenter
            // NameCb_SelectedIndexChanged.
            if (string.IsNullOrEmpty(CurrentSettings.Name)) { NameCb.SelectedIndex = -1; }
            else if (NameCb.Items.Contains(CurrentSettings.Name)) { NameCb.SelectedIndex = NameCb.Items.IndexOf(CurrentSettings.Name); }
            else { NameCb.Text = CurrentSettings.Name; }

            MaxCountTb.Text = CurrentSettings.MaxCount.ToString();

            FromTb.Text = CurrentSettings.From;
            ToTb.Text = CurrentSettings.To;
            TypeTb.Text = CurrentSettings.Type;

            RedTb.Text = CurrentSettings.RedSearch;
            GreenTb.Text = CurrentSettings.GreenSearch;
            BlueTb.Text = CurrentSettings.BlueSearch;

            // BL must know the value columns before RefreshValueColumns and before the grid
            // rebuilds its columns from it.
            BL.ValueColumns = CurrentSettings.ValueColumns;
            BL.RefreshValueColumns();
            MainLogGrid.SetColumns();

            // Must follow the text box assignments above, because SetCondition reads the filter
            // from those boxes.
            SetCondition();

            MainLogGrid.SetDgvColors(CurrentSettings.RedSearch, CurrentSettings.GreenSearch, CurrentSettings.BlueSearch);

            IsEdit = false;
        }

        /// <summary>
        /// includeTemp decides whether an unsaved TempId preset is written to the store; an already
        /// stored id is always overwritten with the working copy.
        /// </summary>
        public void SaveSettings(bool includeTemp)
        {
            Settings.SelectedId = CurrentSettings.Id;
            Settings.IsWork = IsWork;

            if (Settings.Presets.Exists(x => x.Id == CurrentSettings.Id))
            {
                Settings.Presets[Settings.Presets.FindIndex(x => x.Id == CurrentSettings.Id)] = (NotifyMonitorPreset)CurrentSettings.Clone();
            }
            else if (includeTemp || CurrentSettings.Id != NotifyMonitorSettings.TempId)
            {
                Settings.Presets.Add((NotifyMonitorPreset)CurrentSettings.Clone());
            }
            MonitorCommon.SaveSettings(Settings.GetXml());
        }

        public void AddPreset()
        {
            if (!NameIsCorrect) { return; }

            // A fresh id turns a temporary preset into a permanent one before it is stored.
            if (CurrentSettings.Id == NotifyMonitorSettings.TempId) { CurrentSettings.Id = MonitorCommon.ShortId(); }

            if (Settings.Presets.Exists(x => x.Id == CurrentSettings.Id))
            {
                Settings.Presets[Settings.Presets.FindIndex(x => x.Id == CurrentSettings.Id)] = (NotifyMonitorPreset)CurrentSettings.Clone();
            }
            else
            {
                Settings.Presets.Add((NotifyMonitorPreset)CurrentSettings.Clone());
            }

            MonitorCommon.SaveSettings(Settings.GetXml());
            if (!NameCb.Items.Contains(CurrentSettings.Name)) { NameCb.Items.Add(CurrentSettings.Name); NameCb.SelectedIndex = NameCb.Items.IndexOf(CurrentSettings.Name); }
            MessageBox.Show("Save settings was successful.");
        }

        /// <summary>
        /// Only a preset whose id is in the store is removed; an unsaved TempId preset makes this a
        /// no-op.
        /// </summary>
        private void DeleteSettings()
        {
            if (Settings.Presets.Exists(x => x.Id == CurrentSettings.Id))
            {
                Settings.Presets.Remove(Settings.Presets.Find(x => x.Id == CurrentSettings.Id));
                NameCb.SelectedIndex = -1;
                // The list is rebuilt from the remaining presets, again leaving out the TempId
                // entry.
                NameCb.Items.Clear();
                Settings.Presets.FindAll(x => x.Id != NotifyMonitorSettings.TempId).ForEach(x => NameCb.Items.Add(x.Name));
                CurrentSettings = new NotifyMonitorPreset();
                NameIsCorrect = false;
                ChangeNotifySettings();
                SaveSettings(false);
            }
        }

        /// <summary>
        /// Holds the lock so the timer thread cannot add rows while BL rebuilds MainTable for the
        /// new filter; the grid row count is then resynced to the filtered table.
        /// </summary>
        private void SetCondition()
        {
            lock (BL)
            {
                MainLogGrid.BeginEdit();
                MainLogGrid.Clear();
                CurrentSettings.From = FromTb.Text;
                CurrentSettings.To = ToTb.Text;
                CurrentSettings.Type = TypeTb.Text;
                BL.SetCondition(FromTb.Text, ToTb.Text, TypeTb.Text);
                MainLogGrid.MainGrid.Rows.Clear();
                MainLogGrid.MainGrid.RowCount = BL.MainTable.Rows.Count;
                MainLogGrid.EndEdit();
                MainLogGrid.MainGrid.Refresh();
            }
        }

        private void SetWorkingIndication()
        {
            StopBtn.Enabled = IsWork;
            StartBtn.Enabled = !IsWork;
        }

        #region EVENTS
        /// <summary>
        /// Copying the buffer and clearing it inside the lock lets AddNotify keep filling
        /// TempEvents while BL processes its own list; failures are logged rather than thrown.
        /// </summary>
        private void LocalTimerTick(object source, ElapsedEventArgs e)
        {
            lock (BL)
            {
                try
                {
                    if (TempEvents.Count > 0)
                    {
                        List<NotifyElement> templist = new List<NotifyElement>();
                        templist.AddRange(TempEvents);
                        TempEvents.Clear();
                        BL.AddNotify(templist);
                        NewRow = true;
                    }
                }
                catch (Exception exp)
                {
                    MonitorCommon.Error(PluginUID, exp);
                }
            }
        }
        #endregion

        #region GUI EVENTS
        /// <summary>
        /// Shared by FromTb, ToTb and TypeTb; each keystroke refilters and rebuilds the grid.
        /// </summary>
        private void Filter_TextChanged(object sender, EventArgs e)
        {
            if (!IsEdit)
            {
                CurrentSettings.From = FromTb.Text;
                CurrentSettings.To = ToTb.Text;
                CurrentSettings.Type = TypeTb.Text;
                SetCondition();
            }
        }

        /// <summary>
        /// Shared by the three color boxes; only the grid highlighting is redone, not the filter.
        /// </summary>
        private void ColorSelection_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!IsEdit)
                {
                    CurrentSettings.RedSearch = RedTb.Text;
                    CurrentSettings.GreenSearch = GreenTb.Text;
                    CurrentSettings.BlueSearch = BlueTb.Text;
                    MainLogGrid.SetDgvColors(CurrentSettings.RedSearch, CurrentSettings.GreenSearch, CurrentSettings.BlueSearch);
                }
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
            }
        }

        private void SaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                AddPreset();
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
                MessageBox.Show("Save settings error.");
            }
        }

        private void CleanBtn_Click(object sender, EventArgs e)
        {
            MainLogGrid.Clear();
        }

        /// <summary>
        /// Start and Stop only gate AddNotify; both timers keep running, so already buffered events
        /// still reach the grid.
        /// </summary>
        private void StartBtn_Click(object sender, EventArgs e)
        {
            IsWork = true;
            SetWorkingIndication();
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            IsWork = false;
            SetWorkingIndication();
        }

        /// <summary>
        /// Ignored while ChangeNotifySettings is filling the controls; otherwise it loads a clone
        /// of the picked stored preset.
        /// </summary>
        private void NameCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsEdit) { return; }
                if (NameCb.SelectedIndex >= 0 && NameCb.SelectedItem != null && Settings.Presets.Exists(x => x.Name == NameCb.SelectedItem.ToString()))
                {
                    CurrentSettings = (NotifyMonitorPreset)Settings.Presets.Find(x => x.Name == NameCb.SelectedItem.ToString()).Clone();
                    ChangeNotifySettings();
                }
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
            }
        }

        private void NameCb_TextChanged(object sender, EventArgs e)
        {
            if (!IsEdit)
            {
                NameIsCorrect = CheckName();
            }
        }
        
        /// <summary>
        /// Runs on the UI thread, so grid updates are done here rather than in LocalTimerTick.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (NewRow)
                {
                    lock (BL)
                    {
                        MainLogGrid.MainGrid.RowCount = BL.MainTable.Rows.Count;
                        if (MainLogGrid.LogAutoScroll) { MainLogGrid.SelectLastRow(); }
                        MainLogGrid.MainGrid.Refresh();
                        NewRow = false;
                    }
                }
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
            }
        }

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteSettings();
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
            }
        }

        /// <summary>
        /// A valid number updates BL.MaxCount at once, while invalid or empty text keeps the old BL
        /// limit but still stores 0 in the preset, because TryParse leaves tempint at 0 on failure.
        /// For example, "12.5" turns the box pink and sets CurrentSettings.MaxCount to 0.
        /// </summary>
        private void MaxCountTb_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int tempint = 0;
                if (!string.IsNullOrEmpty(MaxCountTb.Text) && Int32.TryParse(MaxCountTb.Text, out tempint))
                {
                    BL.MaxCount = tempint;
                    MaxCountTb.BackColor = SystemColors.Window;
                }
                else
                {
                    MaxCountTb.BackColor = Color.LightPink;
                }
                CurrentSettings.MaxCount = tempint;
            }
            catch (Exception exp)
            {
                MonitorCommon.Error(PluginUID, exp);
            }
        }

        private void MaxCountTb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets digits, backspace (8), '.', '%' and '\'' through and swallows every other key;
            // the non-digit characters then fail to parse in MaxCountTb_TextChanged.
            e.Handled = !(e.KeyChar == '.' || e.KeyChar == '%' || e.KeyChar == '\'' || e.KeyChar == 8 || Char.IsDigit(e.KeyChar));
        }

        private void MainLogGrid_ColumnsChanged(object sender, EventArgs e)
        {
            // Copies column changes made in the grid into the working preset so the next save
            // keeps them.
            CurrentSettings.ValueColumns = BL.ValueColumns;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has settings on the left and the grid with Clean, Start and Stop on the
        /// right. The three filter boxes share Filter_TextChanged, the three color boxes share
        /// ColorSelection_TextChanged, and RefreshTimer ticks every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            StopBtn = new Button();
            StartBtn = new Button();
            RefreshTimer = new System.Windows.Forms.Timer(components);
            splitContainer1 = new SplitContainer();
            panel5 = new Panel();
            groupBox1 = new GroupBox();
            panel4 = new Panel();
            panel3 = new Panel();
            panel1 = new Panel();
            BlueTb = new TextBox();
            GreenTb = new TextBox();
            RedTb = new TextBox();
            groupBox2 = new GroupBox();
            TypeTb = new TextBox();
            ToTb = new TextBox();
            label3 = new Label();
            label2 = new Label();
            FromTb = new TextBox();
            label1 = new Label();
            NameCb = new ComboBox();
            label4 = new Label();
            DeleteBtn = new Button();
            SaveBtn = new Button();
            MaxCountTb = new TextBox();
            MainLogGrid = new LogGrid();
            CleanBtn = new Button();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel5.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // StopBtn
            StopBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            StopBtn.FlatStyle = FlatStyle.Popup;
            StopBtn.Location = new Point(280, 327);
            StopBtn.Name = "StopBtn";
            StopBtn.Size = new Size(110, 23);
            StopBtn.TabIndex = 1;
            StopBtn.Text = "Stop";
            StopBtn.UseVisualStyleBackColor = true;
            StopBtn.Click += new EventHandler(StopBtn_Click);
            // StartBtn
            StartBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            StartBtn.FlatStyle = FlatStyle.Popup;
            StartBtn.Location = new Point(164, 327);
            StartBtn.Name = "StartBtn";
            StartBtn.Size = new Size(110, 23);
            StartBtn.TabIndex = 1;
            StartBtn.Text = "Start";
            StartBtn.UseVisualStyleBackColor = true;
            StartBtn.Click += new EventHandler(StartBtn_Click);
            // RefreshTimer
            RefreshTimer.Interval = 1000;
            RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(panel5);
            splitContainer1.Panel1.Controls.Add(NameCb);
            splitContainer1.Panel1.Controls.Add(label4);
            splitContainer1.Panel1.Controls.Add(DeleteBtn);
            splitContainer1.Panel1.Controls.Add(SaveBtn);
            splitContainer1.Panel1.Controls.Add(MaxCountTb);
            splitContainer1.Panel2.AutoScroll = true;
            splitContainer1.Panel2.AutoScrollMinSize = new Size(378, 0);
            splitContainer1.Panel2.Controls.Add(MainLogGrid);
            splitContainer1.Panel2.Controls.Add(StopBtn);
            splitContainer1.Panel2.Controls.Add(StartBtn);
            splitContainer1.Panel2.Controls.Add(CleanBtn);
            splitContainer1.Panel2MinSize = 0;
            splitContainer1.Size = new Size(611, 353);
            splitContainer1.SplitterDistance = 214;
            splitContainer1.TabIndex = 7;
            // panel5
            panel5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel5.AutoScroll = true;
            panel5.AutoScrollMinSize = new Size(0, 250);
            panel5.Controls.Add(groupBox1);
            panel5.Controls.Add(groupBox2);
            panel5.Location = new Point(3, 69);
            panel5.Name = "panel5";
            panel5.Size = new Size(208, 252);
            panel5.TabIndex = 7;
            // groupBox1
            groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(panel4);
            groupBox1.Controls.Add(panel3);
            groupBox1.Controls.Add(panel1);
            groupBox1.Controls.Add(BlueTb);
            groupBox1.Controls.Add(GreenTb);
            groupBox1.Controls.Add(RedTb);
            groupBox1.Location = new Point(0, 152);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(191, 100);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Colored search";
            // panel4
            panel4.BackColor = Color.FromArgb(192, 192, 255);
            panel4.Location = new Point(6, 71);
            panel4.Name = "panel4";
            panel4.Size = new Size(20, 20);
            panel4.TabIndex = 4;
            // panel3
            panel3.BackColor = Color.FromArgb(192, 255, 192);
            panel3.Location = new Point(6, 45);
            panel3.Name = "panel3";
            panel3.Size = new Size(20, 20);
            panel3.TabIndex = 4;
            // panel1
            panel1.BackColor = Color.FromArgb(255, 192, 192);
            panel1.Location = new Point(6, 19);
            panel1.Name = "panel1";
            panel1.Size = new Size(20, 20);
            panel1.TabIndex = 4;
            // BlueTb
            BlueTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BlueTb.Location = new Point(32, 71);
            BlueTb.Name = "BlueTb";
            BlueTb.Size = new Size(153, 20);
            BlueTb.TabIndex = 3;
            BlueTb.TextChanged += new EventHandler(ColorSelection_TextChanged);
            // GreenTb
            GreenTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GreenTb.Location = new Point(32, 45);
            GreenTb.Name = "GreenTb";
            GreenTb.Size = new Size(153, 20);
            GreenTb.TabIndex = 3;
            GreenTb.TextChanged += new EventHandler(ColorSelection_TextChanged);
            // RedTb
            RedTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            RedTb.Location = new Point(32, 19);
            RedTb.Name = "RedTb";
            RedTb.Size = new Size(153, 20);
            RedTb.TabIndex = 3;
            RedTb.TextChanged += new EventHandler(ColorSelection_TextChanged);
            // groupBox2
            groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(TypeTb);
            groupBox2.Controls.Add(ToTb);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(FromTb);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new Point(0, 2);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(191, 144);
            groupBox2.TabIndex = 7;
            groupBox2.TabStop = false;
            groupBox2.Text = "Filter";
            // TypeTb
            TypeTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TypeTb.Location = new Point(6, 116);
            TypeTb.Name = "TypeTb";
            TypeTb.Size = new Size(179, 20);
            TypeTb.TabIndex = 7;
            TypeTb.TextChanged += new EventHandler(Filter_TextChanged);
            // ToTb
            ToTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ToTb.Location = new Point(6, 75);
            ToTb.Name = "ToTb";
            ToTb.Size = new Size(179, 20);
            ToTb.TabIndex = 7;
            ToTb.TextChanged += new EventHandler(Filter_TextChanged);
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(6, 98);
            label3.Name = "label3";
            label3.Size = new Size(31, 13);
            label3.TabIndex = 6;
            label3.Text = "Type";
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(6, 57);
            label2.Name = "label2";
            label2.Size = new Size(20, 13);
            label2.TabIndex = 6;
            label2.Text = "To";
            // FromTb
            FromTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            FromTb.Location = new Point(6, 34);
            FromTb.Name = "FromTb";
            FromTb.Size = new Size(179, 20);
            FromTb.TabIndex = 7;
            FromTb.TextChanged += new EventHandler(Filter_TextChanged);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(6, 16);
            label1.Name = "label1";
            label1.Size = new Size(30, 13);
            label1.TabIndex = 6;
            label1.Text = "From";
            // NameCb
            NameCb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            NameCb.FormattingEnabled = true;
            NameCb.Location = new Point(3, 3);
            NameCb.Name = "NameCb";
            NameCb.Size = new Size(150, 21);
            NameCb.TabIndex = 2;
            NameCb.SelectedIndexChanged += new EventHandler(NameCb_SelectedIndexChanged);
            NameCb.TextChanged += new EventHandler(NameCb_TextChanged);
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(9, 27);
            label4.Name = "label4";
            label4.Size = new Size(82, 13);
            label4.TabIndex = 6;
            label4.Text = "Max rows count";
            // DeleteBtn
            DeleteBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            DeleteBtn.FlatStyle = FlatStyle.Popup;
            DeleteBtn.Location = new Point(188, 3);
            DeleteBtn.Name = "DeleteBtn";
            DeleteBtn.Size = new Size(23, 21);
            DeleteBtn.TabIndex = 1;
            DeleteBtn.Text = "D";
            DeleteBtn.UseVisualStyleBackColor = true;
            DeleteBtn.Click += new EventHandler(DeleteBtn_Click);
            // SaveBtn
            SaveBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SaveBtn.FlatStyle = FlatStyle.Popup;
            SaveBtn.Location = new Point(159, 3);
            SaveBtn.Name = "SaveBtn";
            SaveBtn.Size = new Size(23, 21);
            SaveBtn.TabIndex = 1;
            SaveBtn.Text = "S";
            SaveBtn.UseVisualStyleBackColor = true;
            SaveBtn.Click += new EventHandler(SaveBtn_Click);
            // MaxCountTb
            MaxCountTb.Location = new Point(9, 43);
            MaxCountTb.Name = "MaxCountTb";
            MaxCountTb.Size = new Size(130, 20);
            MaxCountTb.TabIndex = 7;
            MaxCountTb.TextChanged += new EventHandler(MaxCountTb_TextChanged);
            MaxCountTb.KeyPress += new KeyPressEventHandler(MaxCountTb_KeyPress);
            // MainLogGrid
            MainLogGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            MainLogGrid.Location = new Point(3, 3);
            MainLogGrid.Name = "MainLogGrid";
            MainLogGrid.Size = new Size(387, 318);
            MainLogGrid.TabIndex = 6;
            MainLogGrid.ColumnsChanged += new EventHandler(MainLogGrid_ColumnsChanged);
            // CleanBtn
            CleanBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            CleanBtn.FlatStyle = FlatStyle.Popup;
            CleanBtn.Location = new Point(3, 327);
            CleanBtn.Name = "CleanBtn";
            CleanBtn.Size = new Size(110, 23);
            CleanBtn.TabIndex = 1;
            CleanBtn.Text = "Clean";
            CleanBtn.UseVisualStyleBackColor = true;
            CleanBtn.Click += new EventHandler(CleanBtn_Click);
            // NotifyMonitor
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "NotifyMonitor";
            Size = new Size(611, 353);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel5.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
