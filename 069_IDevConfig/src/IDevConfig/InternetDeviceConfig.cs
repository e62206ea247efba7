/*
 * Edits the connection settings of an internet audio device stored in a native ConnectInfo block,
 * which the form reaches through a raw pointer. A vector of per-stream records sits 8 bytes into
 * that block. FillStreamsList shows each stream's name, and selecting, double-clicking or editing
 * a row goes through Module1.GetStream on that vector. UpdateFieldStates works out which fields
 * are enabled and visible from two things: the Id of the selected device type and the server type
 * index. It reruns whenever the device type, server type or protocol changes. Each of the five
 * metadata category checkboxes shows or hides its own label and pair of combo boxes.
 */
namespace IDevConfig
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class InternetDeviceConfig : Form
    {
        private Button ApplyBtn;
        private TabControl MainTabControl;
        private TabPage StreamsTabPage;
        private TabControl tabControl2;
        private TabPage ServerSettingsTab;
        private Label label14;
        private ComboBox InternetServerTypes;
        private TextBox Password;
        private TextBox UserName;
        private Label label4;
        private Label label3;
        private TextBox PortTextBox;
        private TextBox AddressTextBox;
        private Label label2;
        private Label label1;
        private ListView StreamsListView;
        private ColumnHeader StreamNameColumn;
        private ToolStrip toolStrip1;
        private ToolStripButton AddStreamButton;
        private ToolStripButton RemoveStreamButton;
        private TabPage MetaDataTabPage;
        private CheckBox NewsCheck;
        private CheckBox BroadcastsCheck;
        private CheckBox MusicCheck;
        private CheckBox JinglesCheck;
        private CheckBox CommercialsCheck;
        private Label label13;
        private TextBox MetaSource2TextBox;
        private Label label12;
        private TextBox MetaSource1TextBox;
        private Label label11;
        private TabPage CmdTabPage;
        private Label label18;
        private TextBox CmdDestinationTextBox;
        private Label label17;
        private TextBox CmdSource2TextBox;
        private Label label16;
        private CheckBox EnCmdCheckBox;
        private TextBox CmdSource1TextBox;
        private TabPage CommonTabPage;
        private TextBox ServerUrl;
        private TextBox Description;
        private TextBox Genre;
        private TextBox Radio;
        private CheckBox PublishCheck;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private ComboBox InternetDeviceTypes;
        private Label label10;
        private TextBox AudioFormat;
        private Label AudioFormatLabel;
        private Button Mp3Btn;
        private Button button1;
        private ToolStripButton EditStreamButton;
        private Label StreamNameDescriptionLabel;
        private Label StreamNameLabel;
        private CheckBox FreqFromMetadata;
        private Label BufSizeLabel;
        private TextBox TextBoxBufferSizeMs;
        private CheckBox DoRebuffering;
        private ComboBox InternetProtocols;
        private Label label5;
        private Label JinglesLabel;
        private ComboBox JinglesComboBoxRight;
        private ComboBox JinglesComboBoxLeft;
        private Label CommercialsLabel;
        private ComboBox CommercialsComboBoxRight;
        private ComboBox CommercialsComboBoxLeft;
        private Label NewsLabel;
        private ComboBox NewsComboBoxRight;
        private ComboBox NewsComboBoxLeft;
        private Label BroadcastsLabel;
        private ComboBox BroadcastsComboBoxRight;
        private ComboBox BroadcastsComboBoxLeft;
        private Label MusicLabel;
        private ComboBox MusicComboBoxRight;
        private ComboBox MusicComboBoxLeft;
        private TextBox ReconnectTimeout;
        private Label TimeoutLabel;
        /// <summary>
        /// DisposeComponents disposes this container only when it is non-null.
        /// </summary>
        private Container components;
        /// <summary>
        /// When false, FillStreamsList keeps the device type combo disabled whatever the stream
        /// count, so only a new device can change its type.
        /// </summary>
        private bool IsNewDevice;
        /// <summary>
        /// Native record being edited; every stream lookup adds 8 bytes to this pointer to reach
        /// the stream vector passed to Module1.
        /// </summary>
        private unsafe ConnectInfo* ConnectInfoData;
        private int CurrentStreamIndex;
        /// <summary>
        /// Device type entries that FindAsioItem searches by Id.
        /// </summary>
        private List<AsioItem> devItems;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only an explicit Dispose releases the designer components; the finalizer path
            // (disposing false) goes straight to the base class.
            if (disposing)
            {
                // The finally makes base.Dispose(true) run even when disposing the components
                // throws.
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Builds every control, suspends layout while properties are applied, and resumes it at
        /// the end so the pages are laid out once. Text, position and size come from the form's
        /// resources through ComponentResourceManager, as do the combo box entries, which are
        /// looked up by key. Each metadata category combo gets five entries. InternetServerTypes
        /// gets two, and UpdateFieldStates casts its selected index to InternetServerType, so the
        /// resource order decides the server type. button1 carries DialogResult.Cancel, so clicking
        /// it closes a modal dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager;
            object[] commercialsRightItems;
            object[] commercialsLeftItems;
            object[] newsRightItems;
            object[] newsLeftItems;
            object[] broadcastsRightItems;
            object[] broadcastsLeftItems;
            object[] musicRightItems;
            object[] musicLeftItems;
            object[] jinglesRightItems = null;
            Control[] serverSettingsControls = null;
            ColumnHeader[] streamColumns = null;
            ToolStripItem[] toolStripItems = null;
            object[] protocolItems = null;
            object[] serverTypeItems = null;
            object[] jinglesLeftItems = null;
            Control[] metaDataControls = null;
            Control[] streamsControls = null;
            Control[] commonControls = null;
            Control[] cmdControls = null;
            Control[] formControls = null;
            TabPage[] mainTabPages = null;
            manager = new ComponentResourceManager(typeof(InternetDeviceConfig));
            this.ApplyBtn = new Button();
            this.MainTabControl = new TabControl();
            this.CommonTabPage = new TabPage();
            this.ServerUrl = new TextBox();
            this.Description = new TextBox();
            this.Genre = new TextBox();
            this.Radio = new TextBox();
            this.PublishCheck = new CheckBox();
            this.label9 = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.InternetDeviceTypes = new ComboBox();
            this.label10 = new Label();
            this.StreamsTabPage = new TabPage();
            this.toolStrip1 = new ToolStrip();
            this.AddStreamButton = new ToolStripButton();
            this.EditStreamButton = new ToolStripButton();
            this.RemoveStreamButton = new ToolStripButton();
            this.tabControl2 = new TabControl();
            this.ServerSettingsTab = new TabPage();
            this.ReconnectTimeout = new TextBox();
            this.TimeoutLabel = new Label();
            this.InternetProtocols = new ComboBox();
            this.BufSizeLabel = new Label();
            this.TextBoxBufferSizeMs = new TextBox();
            this.DoRebuffering = new CheckBox();
            this.FreqFromMetadata = new CheckBox();
            this.StreamNameDescriptionLabel = new Label();
            this.StreamNameLabel = new Label();
            this.AudioFormat = new TextBox();
            this.AudioFormatLabel = new Label();
            this.Mp3Btn = new Button();
            this.label14 = new Label();
            this.InternetServerTypes = new ComboBox();
            this.Password = new TextBox();
            this.UserName = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.PortTextBox = new TextBox();
            this.AddressTextBox = new TextBox();
            this.label5 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.StreamsListView = new ListView();
            this.StreamNameColumn = new ColumnHeader();
            this.MetaDataTabPage = new TabPage();
            this.CommercialsLabel = new Label();
            this.CommercialsComboBoxRight = new ComboBox();
            this.CommercialsComboBoxLeft = new ComboBox();
            this.NewsLabel = new Label();
            this.NewsComboBoxRight = new ComboBox();
            this.NewsComboBoxLeft = new ComboBox();
            this.BroadcastsLabel = new Label();
            this.BroadcastsComboBoxRight = new ComboBox();
            this.BroadcastsComboBoxLeft = new ComboBox();
            this.MusicLabel = new Label();
            this.MusicComboBoxRight = new ComboBox();
            this.MusicComboBoxLeft = new ComboBox();
            this.JinglesLabel = new Label();
            this.JinglesComboBoxRight = new ComboBox();
            this.JinglesComboBoxLeft = new ComboBox();
            this.NewsCheck = new CheckBox();
            this.BroadcastsCheck = new CheckBox();
            this.MusicCheck = new CheckBox();
            this.JinglesCheck = new CheckBox();
            this.CommercialsCheck = new CheckBox();
            this.label13 = new Label();
            this.MetaSource2TextBox = new TextBox();
            this.label12 = new Label();
            this.MetaSource1TextBox = new TextBox();
            this.label11 = new Label();
            this.CmdTabPage = new TabPage();
            this.label18 = new Label();
            this.CmdDestinationTextBox = new TextBox();
            this.label17 = new Label();
            this.CmdSource2TextBox = new TextBox();
            this.label16 = new Label();
            this.EnCmdCheckBox = new CheckBox();
            this.CmdSource1TextBox = new TextBox();
            this.button1 = new Button();
            this.MainTabControl.SuspendLayout();
            this.CommonTabPage.SuspendLayout();
            this.StreamsTabPage.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.ServerSettingsTab.SuspendLayout();
            this.MetaDataTabPage.SuspendLayout();
            this.CmdTabPage.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.ApplyBtn, "ApplyBtn");
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.UseVisualStyleBackColor = true;
            this.ApplyBtn.Click += new EventHandler(this.ApplyBtn_Click);
            mainTabPages = new TabPage[] { this.CommonTabPage, this.StreamsTabPage, this.MetaDataTabPage, this.CmdTabPage };
            this.MainTabControl.Controls.AddRange(mainTabPages);
            manager.ApplyResources(this.MainTabControl, "MainTabControl");
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            commonControls = new Control[] { this.ServerUrl, this.Description, this.Genre, this.Radio, this.PublishCheck, this.label9, this.label8, this.label7, this.label6, this.InternetDeviceTypes, this.label10 };
            this.CommonTabPage.Controls.AddRange(commonControls);
            manager.ApplyResources(this.CommonTabPage, "CommonTabPage");
            this.CommonTabPage.Name = "CommonTabPage";
            this.CommonTabPage.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.ServerUrl, "ServerUrl");
            this.ServerUrl.Name = "ServerUrl";
            manager.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            manager.ApplyResources(this.Genre, "Genre");
            this.Genre.Name = "Genre";
            manager.ApplyResources(this.Radio, "Radio");
            this.Radio.Name = "Radio";
            manager.ApplyResources(this.PublishCheck, "PublishCheck");
            this.PublishCheck.Name = "PublishCheck";
            this.PublishCheck.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            manager.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            manager.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            manager.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.InternetDeviceTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.InternetDeviceTypes.FormattingEnabled = true;
            manager.ApplyResources(this.InternetDeviceTypes, "InternetDeviceTypes");
            this.InternetDeviceTypes.Name = "InternetDeviceTypes";
            this.InternetDeviceTypes.SelectedIndexChanged += new EventHandler(this.OnDeviceTypeChanged);
            manager.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            streamsControls = new Control[] { this.toolStrip1, this.tabControl2, this.StreamsListView };
            this.StreamsTabPage.Controls.AddRange(streamsControls);
            manager.ApplyResources(this.StreamsTabPage, "StreamsTabPage");
            this.StreamsTabPage.Name = "StreamsTabPage";
            this.StreamsTabPage.UseVisualStyleBackColor = true;
            Size imageScalingSize = new Size(20, 20);
            this.toolStrip1.ImageScalingSize = imageScalingSize;
            toolStripItems = new ToolStripItem[] { this.AddStreamButton, this.EditStreamButton, this.RemoveStreamButton };
            this.toolStrip1.Items.AddRange(toolStripItems);
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            manager.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.AddStreamButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manager.ApplyResources(this.AddStreamButton, "AddStreamButton");
            this.AddStreamButton.Name = "AddStreamButton";
            this.AddStreamButton.TextDirection = ToolStripTextDirection.Horizontal;
            this.AddStreamButton.Click += new EventHandler(this.AddStreamButton_Click);
            this.EditStreamButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manager.ApplyResources(this.EditStreamButton, "EditStreamButton");
            this.EditStreamButton.Name = "EditStreamButton";
            this.EditStreamButton.Click += new EventHandler(this.EditStreamButton_Click);
            this.RemoveStreamButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manager.ApplyResources(this.RemoveStreamButton, "RemoveStreamButton");
            this.RemoveStreamButton.Name = "RemoveStreamButton";
            this.RemoveStreamButton.Click += new EventHandler(this.RemoveStreamButton_Click);
            this.tabControl2.Controls.Add(this.ServerSettingsTab);
            manager.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            serverSettingsControls = new Control[] { 
                this.ReconnectTimeout, this.TimeoutLabel, this.InternetProtocols, this.BufSizeLabel, this.TextBoxBufferSizeMs, this.DoRebuffering, this.FreqFromMetadata, this.StreamNameDescriptionLabel, this.StreamNameLabel, this.AudioFormat, this.AudioFormatLabel, this.Mp3Btn, this.label14, this.InternetServerTypes, this.Password, this.UserName, 
                this.label4, this.label3, this.PortTextBox, this.AddressTextBox, this.label5, this.label2, this.label1
             };
            this.ServerSettingsTab.Controls.AddRange(serverSettingsControls);
            manager.ApplyResources(this.ServerSettingsTab, "ServerSettingsTab");
            this.ServerSettingsTab.Name = "ServerSettingsTab";
            this.ServerSettingsTab.UseVisualStyleBackColor = true;
            this.ServerSettingsTab.Click += new EventHandler(this.ServerSettingsTab_Click);
            manager.ApplyResources(this.ReconnectTimeout, "ReconnectTimeout");
            this.ReconnectTimeout.Name = "ReconnectTimeout";
            manager.ApplyResources(this.TimeoutLabel, "TimeoutLabel");
            this.TimeoutLabel.Name = "TimeoutLabel";
            this.InternetProtocols.DropDownStyle = ComboBoxStyle.DropDownList;
            this.InternetProtocols.FormattingEnabled = true;
            protocolItems = new object[] { manager.GetString("InternetProtocols.Items"), manager.GetString("InternetProtocols.Items1") };
            this.InternetProtocols.Items.AddRange(protocolItems);
            manager.ApplyResources(this.InternetProtocols, "InternetProtocols");
            this.InternetProtocols.Name = "InternetProtocols";
            this.InternetProtocols.SelectedIndexChanged += new EventHandler(this.OnProtocolChanged);
            manager.ApplyResources(this.BufSizeLabel, "BufSizeLabel");
            this.BufSizeLabel.Name = "BufSizeLabel";
            manager.ApplyResources(this.TextBoxBufferSizeMs, "TextBoxBufferSizeMs");
            this.TextBoxBufferSizeMs.Name = "TextBoxBufferSizeMs";
            manager.ApplyResources(this.DoRebuffering, "DoRebuffering");
            this.DoRebuffering.Name = "DoRebuffering";
            this.DoRebuffering.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.FreqFromMetadata, "FreqFromMetadata");
            this.FreqFromMetadata.Name = "FreqFromMetadata";
            this.FreqFromMetadata.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.StreamNameDescriptionLabel, "StreamNameDescriptionLabel");
            this.StreamNameDescriptionLabel.Name = "StreamNameDescriptionLabel";
            manager.ApplyResources(this.StreamNameLabel, "StreamNameLabel");
            this.StreamNameLabel.Name = "StreamNameLabel";
            manager.ApplyResources(this.AudioFormat, "AudioFormat");
            this.AudioFormat.Name = "AudioFormat";
            this.AudioFormat.ReadOnly = true;
            manager.ApplyResources(this.AudioFormatLabel, "AudioFormatLabel");
            this.AudioFormatLabel.Name = "AudioFormatLabel";
            manager.ApplyResources(this.Mp3Btn, "Mp3Btn");
            this.Mp3Btn.Name = "Mp3Btn";
            this.Mp3Btn.UseVisualStyleBackColor = true;
            this.Mp3Btn.Click += new EventHandler(this.Mp3Btn_Click);
            manager.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            this.InternetServerTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.InternetServerTypes.FormattingEnabled = true;
            serverTypeItems = new object[] { manager.GetString("InternetServerTypes.Items"), manager.GetString("InternetServerTypes.Items1") };
            this.InternetServerTypes.Items.AddRange(serverTypeItems);
            manager.ApplyResources(this.InternetServerTypes, "InternetServerTypes");
            this.InternetServerTypes.Name = "InternetServerTypes";
            this.InternetServerTypes.SelectedIndexChanged += new EventHandler(this.OnServerTypeChanged);
            manager.ApplyResources(this.Password, "Password");
            this.Password.Name = "Password";
            this.Password.UseSystemPasswordChar = true;
            manager.ApplyResources(this.UserName, "UserName");
            this.UserName.Name = "UserName";
            manager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            manager.ApplyResources(this.PortTextBox, "PortTextBox");
            this.PortTextBox.Name = "PortTextBox";
            manager.ApplyResources(this.AddressTextBox, "AddressTextBox");
            this.AddressTextBox.Name = "AddressTextBox";
            manager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.StreamsListView.AutoArrange = false;
            streamColumns = new ColumnHeader[] { this.StreamNameColumn };
            this.StreamsListView.Columns.AddRange(streamColumns);
            this.StreamsListView.FullRowSelect = true;
            this.StreamsListView.GridLines = true;
            this.StreamsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.StreamsListView.HideSelection = false;
            manager.ApplyResources(this.StreamsListView, "StreamsListView");
            this.StreamsListView.MultiSelect = false;
            this.StreamsListView.Name = "StreamsListView";
            this.StreamsListView.UseCompatibleStateImageBehavior = false;
            this.StreamsListView.View = View.Details;
            this.StreamsListView.SelectedIndexChanged += new EventHandler(this.OnStreamSelectionChanged);
            this.StreamsListView.DoubleClick += new EventHandler(this.OnStreamSelectionDoubleClick);
            manager.ApplyResources(this.StreamNameColumn, "StreamNameColumn");
            metaDataControls = new Control[] { 
                this.CommercialsLabel, this.CommercialsComboBoxRight, this.CommercialsComboBoxLeft, this.NewsLabel, this.NewsComboBoxRight, this.NewsComboBoxLeft, this.BroadcastsLabel, this.BroadcastsComboBoxRight, this.BroadcastsComboBoxLeft, this.MusicLabel, this.MusicComboBoxRight, this.MusicComboBoxLeft, 
                this.JinglesLabel, this.JinglesComboBoxRight, this.JinglesComboBoxLeft, this.NewsCheck, this.BroadcastsCheck, this.MusicCheck, this.JinglesCheck, this.CommercialsCheck, this.label13, this.MetaSource2TextBox, this.label12, this.MetaSource1TextBox, 
                this.label11
             };
            this.MetaDataTabPage.Controls.AddRange(metaDataControls);
            manager.ApplyResources(this.MetaDataTabPage, "MetaDataTabPage");
            this.MetaDataTabPage.Name = "MetaDataTabPage";
            this.MetaDataTabPage.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.CommercialsLabel, "CommercialsLabel");
            this.CommercialsLabel.Name = "CommercialsLabel";
            this.CommercialsComboBoxRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CommercialsComboBoxRight.FormattingEnabled = true;
            commercialsRightItems = new object[5];
            commercialsRightItems[0] = manager.GetString("CommercialsComboBoxRight.Items");
            commercialsRightItems[1] = manager.GetString("CommercialsComboBoxRight.Items1");
            commercialsRightItems[2] = manager.GetString("CommercialsComboBoxRight.Items2");
            commercialsRightItems[3] = manager.GetString("CommercialsComboBoxRight.Items3");
            commercialsRightItems[4] = manager.GetString("CommercialsComboBoxRight.Items4");
            this.CommercialsComboBoxRight.Items.AddRange(commercialsRightItems);
            manager.ApplyResources(this.CommercialsComboBoxRight, "CommercialsComboBoxRight");
            this.CommercialsComboBoxRight.Name = "CommercialsComboBoxRight";
            this.CommercialsComboBoxLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CommercialsComboBoxLeft.FormattingEnabled = true;
            commercialsLeftItems = new object[5];
            commercialsLeftItems[0] = manager.GetString("CommercialsComboBoxLeft.Items");
            commercialsLeftItems[1] = manager.GetString("CommercialsComboBoxLeft.Items1");
            commercialsLeftItems[2] = manager.GetString("CommercialsComboBoxLeft.Items2");
            commercialsLeftItems[3] = manager.GetString("CommercialsComboBoxLeft.Items3");
            commercialsLeftItems[4] = manager.GetString("CommercialsComboBoxLeft.Items4");
            this.CommercialsComboBoxLeft.Items.AddRange(commercialsLeftItems);
            manager.ApplyResources(this.CommercialsComboBoxLeft, "CommercialsComboBoxLeft");
            this.CommercialsComboBoxLeft.Name = "CommercialsComboBoxLeft";
            manager.ApplyResources(this.NewsLabel, "NewsLabel");
            this.NewsLabel.Name = "NewsLabel";
            this.NewsComboBoxRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.NewsComboBoxRight.FormattingEnabled = true;
            newsRightItems = new object[5];
            newsRightItems[0] = manager.GetString("NewsComboBoxRight.Items");
            newsRightItems[1] = manager.GetString("NewsComboBoxRight.Items1");
            newsRightItems[2] = manager.GetString("NewsComboBoxRight.Items2");
            newsRightItems[3] = manager.GetString("NewsComboBoxRight.Items3");
            newsRightItems[4] = manager.GetString("NewsComboBoxRight.Items4");
            this.NewsComboBoxRight.Items.AddRange(newsRightItems);
            manager.ApplyResources(this.NewsComboBoxRight, "NewsComboBoxRight");
            this.NewsComboBoxRight.Name = "NewsComboBoxRight";
            this.NewsComboBoxLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.NewsComboBoxLeft.FormattingEnabled = true;
            newsLeftItems = new object[5];
            newsLeftItems[0] = manager.GetString("NewsComboBoxLeft.Items");
            newsLeftItems[1] = manager.GetString("NewsComboBoxLeft.Items1");
            newsLeftItems[2] = manager.GetString("NewsComboBoxLeft.Items2");
            newsLeftItems[3] = manager.GetString("NewsComboBoxLeft.Items3");
            newsLeftItems[4] = manager.GetString("NewsComboBoxLeft.Items4");
            this.NewsComboBoxLeft.Items.AddRange(newsLeftItems);
            manager.ApplyResources(this.NewsComboBoxLeft, "NewsComboBoxLeft");
            this.NewsComboBoxLeft.Name = "NewsComboBoxLeft";
            manager.ApplyResources(this.BroadcastsLabel, "BroadcastsLabel");
            this.BroadcastsLabel.Name = "BroadcastsLabel";
            this.BroadcastsComboBoxRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.BroadcastsComboBoxRight.FormattingEnabled = true;
            broadcastsRightItems = new object[5];
            broadcastsRightItems[0] = manager.GetString("BroadcastsComboBoxRight.Items");
            broadcastsRightItems[1] = manager.GetString("BroadcastsComboBoxRight.Items1");
            broadcastsRightItems[2] = manager.GetString("BroadcastsComboBoxRight.Items2");
            broadcastsRightItems[3] = manager.GetString("BroadcastsComboBoxRight.Items3");
            broadcastsRightItems[4] = manager.GetString("BroadcastsComboBoxRight.Items4");
            this.BroadcastsComboBoxRight.Items.AddRange(broadcastsRightItems);
            manager.ApplyResources(this.BroadcastsComboBoxRight, "BroadcastsComboBoxRight");
            this.BroadcastsComboBoxRight.Name = "BroadcastsComboBoxRight";
            this.BroadcastsComboBoxLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.BroadcastsComboBoxLeft.FormattingEnabled = true;
            broadcastsLeftItems = new object[5];
            broadcastsLeftItems[0] = manager.GetString("BroadcastsComboBoxLeft.Items");
            broadcastsLeftItems[1] = manager.GetString("BroadcastsComboBoxLeft.Items1");
            broadcastsLeftItems[2] = manager.GetString("BroadcastsComboBoxLeft.Items2");
            broadcastsLeftItems[3] = manager.GetString("BroadcastsComboBoxLeft.Items3");
            broadcastsLeftItems[4] = manager.GetString("BroadcastsComboBoxLeft.Items4");
            this.BroadcastsComboBoxLeft.Items.AddRange(broadcastsLeftItems);
            manager.ApplyResources(this.BroadcastsComboBoxLeft, "BroadcastsComboBoxLeft");
            this.BroadcastsComboBoxLeft.Name = "BroadcastsComboBoxLeft";
            manager.ApplyResources(this.MusicLabel, "MusicLabel");
            this.MusicLabel.Name = "MusicLabel";
            this.MusicComboBoxRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MusicComboBoxRight.FormattingEnabled = true;
            musicRightItems = new object[5];
            musicRightItems[0] = manager.GetString("MusicComboBoxRight.Items");
            musicRightItems[1] = manager.GetString("MusicComboBoxRight.Items1");
            musicRightItems[2] = manager.GetString("MusicComboBoxRight.Items2");
            musicRightItems[3] = manager.GetString("MusicComboBoxRight.Items3");
            musicRightItems[4] = manager.GetString("MusicComboBoxRight.Items4");
            this.MusicComboBoxRight.Items.AddRange(musicRightItems);
            manager.ApplyResources(this.MusicComboBoxRight, "MusicComboBoxRight");
            this.MusicComboBoxRight.Name = "MusicComboBoxRight";
            this.MusicComboBoxLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MusicComboBoxLeft.FormattingEnabled = true;
            musicLeftItems = new object[5];
            musicLeftItems[0] = manager.GetString("MusicComboBoxLeft.Items");
            musicLeftItems[1] = manager.GetString("MusicComboBoxLeft.Items1");
            musicLeftItems[2] = manager.GetString("MusicComboBoxLeft.Items2");
            musicLeftItems[3] = manager.GetString("MusicComboBoxLeft.Items3");
            musicLeftItems[4] = manager.GetString("MusicComboBoxLeft.Items4");
            this.MusicComboBoxLeft.Items.AddRange(musicLeftItems);
            manager.ApplyResources(this.MusicComboBoxLeft, "MusicComboBoxLeft");
            this.MusicComboBoxLeft.Name = "MusicComboBoxLeft";
            manager.ApplyResources(this.JinglesLabel, "JinglesLabel");
            this.JinglesLabel.Name = "JinglesLabel";
            this.JinglesComboBoxRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.JinglesComboBoxRight.FormattingEnabled = true;
            jinglesRightItems = new object[5];
            jinglesRightItems[0] = manager.GetString("JinglesComboBoxRight.Items");
            jinglesRightItems[1] = manager.GetString("JinglesComboBoxRight.Items1");
            jinglesRightItems[2] = manager.GetString("JinglesComboBoxRight.Items2");
            jinglesRightItems[3] = manager.GetString("JinglesComboBoxRight.Items3");
            jinglesRightItems[4] = manager.GetString("JinglesComboBoxRight.Items4");
            this.JinglesComboBoxRight.Items.AddRange(jinglesRightItems);
            manager.ApplyResources(this.JinglesComboBoxRight, "JinglesComboBoxRight");
            this.JinglesComboBoxRight.Name = "JinglesComboBoxRight";
            this.JinglesComboBoxLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.JinglesComboBoxLeft.FormattingEnabled = true;
            jinglesLeftItems = new object[5];
            jinglesLeftItems[0] = manager.GetString("JinglesComboBoxLeft.Items");
            jinglesLeftItems[1] = manager.GetString("JinglesComboBoxLeft.Items1");
            jinglesLeftItems[2] = manager.GetString("JinglesComboBoxLeft.Items2");
            jinglesLeftItems[3] = manager.GetString("JinglesComboBoxLeft.Items3");
            jinglesLeftItems[4] = manager.GetString("JinglesComboBoxLeft.Items4");
            this.JinglesComboBoxLeft.Items.AddRange(jinglesLeftItems);
            manager.ApplyResources(this.JinglesComboBoxLeft, "JinglesComboBoxLeft");
            this.JinglesComboBoxLeft.Name = "JinglesComboBoxLeft";
            manager.ApplyResources(this.NewsCheck, "NewsCheck");
            this.NewsCheck.Name = "NewsCheck";
            this.NewsCheck.UseVisualStyleBackColor = true;
            this.NewsCheck.CheckedChanged += new EventHandler(this.NewsCheck_CheckedChanged);
            manager.ApplyResources(this.BroadcastsCheck, "BroadcastsCheck");
            this.BroadcastsCheck.Name = "BroadcastsCheck";
            this.BroadcastsCheck.UseVisualStyleBackColor = true;
            this.BroadcastsCheck.CheckedChanged += new EventHandler(this.BroadcastsCheck_CheckedChanged);
            manager.ApplyResources(this.MusicCheck, "MusicCheck");
            this.MusicCheck.Name = "MusicCheck";
            this.MusicCheck.UseVisualStyleBackColor = true;
            this.MusicCheck.CheckedChanged += new EventHandler(this.MusicCheck_CheckedChanged);
            manager.ApplyResources(this.JinglesCheck, "JinglesCheck");
            this.JinglesCheck.Name = "JinglesCheck";
            this.JinglesCheck.UseVisualStyleBackColor = true;
            this.JinglesCheck.CheckedChanged += new EventHandler(this.JinglesCheck_CheckedChanged);
            manager.ApplyResources(this.CommercialsCheck, "CommercialsCheck");
            this.CommercialsCheck.Name = "CommercialsCheck";
            this.CommercialsCheck.UseVisualStyleBackColor = true;
            this.CommercialsCheck.CheckedChanged += new EventHandler(this.CommercialsCheck_CheckedChanged);
            manager.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            manager.ApplyResources(this.MetaSource2TextBox, "MetaSource2TextBox");
            this.MetaSource2TextBox.Name = "MetaSource2TextBox";
            manager.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            manager.ApplyResources(this.MetaSource1TextBox, "MetaSource1TextBox");
            this.MetaSource1TextBox.Name = "MetaSource1TextBox";
            manager.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            cmdControls = new Control[] { this.label18, this.CmdDestinationTextBox, this.label17, this.CmdSource2TextBox, this.label16, this.EnCmdCheckBox, this.CmdSource1TextBox };
            this.CmdTabPage.Controls.AddRange(cmdControls);
            manager.ApplyResources(this.CmdTabPage, "CmdTabPage");
            this.CmdTabPage.Name = "CmdTabPage";
            this.CmdTabPage.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            manager.ApplyResources(this.CmdDestinationTextBox, "CmdDestinationTextBox");
            this.CmdDestinationTextBox.Name = "CmdDestinationTextBox";
            manager.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            manager.ApplyResources(this.CmdSource2TextBox, "CmdSource2TextBox");
            this.CmdSource2TextBox.Name = "CmdSource2TextBox";
            manager.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            manager.ApplyResources(this.EnCmdCheckBox, "EnCmdCheckBox");
            this.EnCmdCheckBox.Name = "EnCmdCheckBox";
            this.EnCmdCheckBox.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.CmdSource1TextBox, "CmdSource1TextBox");
            this.CmdSource1TextBox.Name = "CmdSource1TextBox";
            this.button1.DialogResult = DialogResult.Cancel;
            manager.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            formControls = new Control[] { this.button1, this.MainTabControl, this.ApplyBtn };
            this.Controls.AddRange(formControls);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InternetDeviceConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.MainTabControl.ResumeLayout(false);
            this.CommonTabPage.ResumeLayout(false);
            this.CommonTabPage.PerformLayout();
            this.StreamsTabPage.ResumeLayout(false);
            this.StreamsTabPage.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.ServerSettingsTab.ResumeLayout(false);
            this.ServerSettingsTab.PerformLayout();
            this.MetaDataTabPage.ResumeLayout(false);
            this.MetaDataTabPage.PerformLayout();
            this.CmdTabPage.ResumeLayout(false);
            this.CmdTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Linear scan of devItems that returns the first entry whose Id equals itemId, or null
        /// when none matches. For example, with entries of Id 0, 2 and 2, asking for 2 returns the
        /// second entry.
        /// </summary>
        public AsioItem FindAsioItem(int itemId)
        {
            AsioItem current = null;
            IEnumerator<AsioItem> enumerator = this.devItems.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current.Id == itemId)
                {
                    // GC.KeepAlive keeps the form reachable up to this point while native pointers
                    // may be in use; most methods here end with the same call.
                    GC.KeepAlive(this);
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Recomputes field states first, so the Module1 check below has the last word on the two
        /// metadata source boxes.
        /// </summary>
        private void OnDeviceTypeChanged(object sender, EventArgs e)
        {
            this.UpdateFieldStates();
            // When the Module1 check returns nonzero, the first metadata source is forced to a
            // fixed value, and both source boxes are locked against editing.
            if (Module1.IsPelrodexLite() != 0)
            {
                this.MetaSource1TextBox.Text = "121";
                this.MetaSource1TextBox.Enabled = false;
                this.MetaSource2TextBox.Enabled = false;
            }
            GC.KeepAlive(this);
        }

        private void OnServerTypeChanged(object sender, EventArgs e)
        {
            this.UpdateFieldStates();
        }

        private void OnProtocolChanged(object sender, EventArgs e)
        {
            this.UpdateFieldStates();
        }

        /// <summary>
        /// Fires on every selection change, including the moment a selection is cleared; with no
        /// selection it does nothing.
        /// </summary>
        private unsafe void OnStreamSelectionChanged(object sender, EventArgs e)
        {
            if (this.StreamsListView.SelectedIndices.Count != 0)
            {
                // Saving runs before the newly selected stream's record is fetched and loaded into
                // the fields.
                this.SaveSelectedStreamParams();
                int index = this.StreamsListView.SelectedIndices[0];
                // Index 0 of SelectedIndices is the only selected row, since the list view
                // disallows multiselect.
                StreamConnectInfo* infoPtr = Module1.GetStream((std.StreamVector*)((byte*)this.ConnectInfoData + 8), (uint)index);
                this.SetSelectedStreamParams(infoPtr);
            }
            else
            {
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Double-clicking a row and the edit toolbar button both open the same stream name editor.
        /// </summary>
        private void OnStreamSelectionDoubleClick(object sender, EventArgs e)
        {
            this.OnMountNameEdit();
        }

        private void EditStreamButton_Click(object sender, EventArgs e)
        {
            this.OnMountNameEdit();
        }

        /// <summary>
        /// Sets the editable fields to edit_state. Each category's combo boxes and label are then
        /// shown only when its checkbox is both enabled and checked. With edit_state false, every
        /// checkbox is disabled, so all category combos are hidden whatever their checked state.
        /// </summary>
        private void EnableAllEditFields([MarshalAs(UnmanagedType.U1)] bool edit_state)
        {
            this.UserName.Enabled = edit_state;
            this.Password.Enabled = edit_state;
            this.Radio.Enabled = edit_state;
            this.Genre.Enabled = edit_state;
            this.Description.Enabled = edit_state;
            this.ServerUrl.Enabled = edit_state;
            this.PublishCheck.Enabled = edit_state;
            this.MetaSource1TextBox.Enabled = edit_state;
            this.MetaSource2TextBox.Enabled = edit_state;
            this.CommercialsCheck.Enabled = edit_state;
            this.JinglesCheck.Enabled = edit_state;
            this.MusicCheck.Enabled = edit_state;
            this.BroadcastsCheck.Enabled = edit_state;
            this.NewsCheck.Enabled = edit_state;
            // This expression matches the one in the CheckedChanged handlers below; changing one
            // place without the other leaves the two paths out of step.
            this.CommercialsComboBoxLeft.Enabled = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxLeft.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxRight.Enabled = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxRight.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsLabel.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.JinglesComboBoxLeft.Enabled = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxLeft.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxRight.Enabled = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxRight.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesLabel.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.MusicComboBoxLeft.Enabled = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxLeft.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxRight.Enabled = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxRight.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicLabel.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.BroadcastsComboBoxLeft.Enabled = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxLeft.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxRight.Enabled = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxRight.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsLabel.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.NewsComboBoxLeft.Enabled = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxLeft.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxRight.Enabled = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxRight.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsLabel.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.EnCmdCheckBox.Enabled = edit_state;
            this.CmdSource1TextBox.Enabled = edit_state;
            this.CmdSource2TextBox.Enabled = edit_state;
            this.CmdDestinationTextBox.Enabled = edit_state;
            this.ReconnectTimeout.Enabled = edit_state;
            this.TimeoutLabel.Enabled = edit_state;
            this.ReconnectTimeout.Visible = edit_state;
            this.TimeoutLabel.Visible = edit_state;
            this.Mp3Btn.Enabled = edit_state;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads the selected device type and throws if none is selected, because selectedItem.Id
        /// is read unguarded.
        /// </summary>
        private unsafe void UpdateFieldStates()
        {
            bool isFirstDeviceType;
            bool showBufferSettings;
            AsioItem selectedItem = null;
            selectedItem = (AsioItem)this.InternetDeviceTypes.SelectedItem;
            if (selectedItem.Id == 0)
            {
                isFirstDeviceType = true;
            }
            else
            {
                isFirstDeviceType = false;
            }
            showBufferSettings = false;
            this.AddStreamButton.Enabled = isFirstDeviceType;
            this.EditStreamButton.Enabled = true;
            // Removing is allowed only with more than one stream, so at least one stream always
            // remains.
            this.RemoveStreamButton.Enabled = (this.ConnectInfoData != null) && (Module1.GetStreamCount((std.StreamVector*)((byte*)this.ConnectInfoData + 8)) > 1u);
            this.Mp3Btn.Visible = isFirstDeviceType;
            this.AudioFormatLabel.Visible = isFirstDeviceType;
            this.AudioFormat.Visible = isFirstDeviceType;
            // The cast relies on the InternetServerTypes resource entries being in the same order
            // as the InternetServerType values.
            InternetServerType serverType = (InternetServerType)this.InternetServerTypes.SelectedIndex;
            if ((serverType == InternetServerType.Icecast) || (serverType == InternetServerType.Mcaster))
            {
                // For Icecast or Mcaster, device Id 0 enables all fields, forces protocol index 0
                // and locks the protocol combo. Any other Id disables the fields except user name
                // and password, unlocks the protocol and shows the buffer settings.
                showBufferSettings = !isFirstDeviceType;
                if (isFirstDeviceType)
                {
                    this.EnableAllEditFields(true);
                    // Setting SelectedIndex raises OnProtocolChanged when the index changes, so
                    // this method runs again before returning.
                    this.InternetProtocols.SelectedIndex = 0;
                }
                else
                {
                    this.EnableAllEditFields(false);
                    this.UserName.Enabled = true;
                    this.Password.Enabled = true;
                }
                this.InternetProtocols.Enabled = !isFirstDeviceType;
            }
            else if (serverType == InternetServerType.Shout2)
            {
                if (isFirstDeviceType)
                {
                    // Shout2 with device Id 0 switches the device type to index 1. That raises
                    // OnDeviceTypeChanged and re-enters this method with the new item, before the
                    // protocol is forced to index 0 and locked. Buffer settings stay hidden on the
                    // Shout2 path.
                    this.InternetDeviceTypes.SelectedIndex = 1;
                    this.InternetProtocols.SelectedIndex = 0;
                    this.InternetProtocols.Enabled = false;
                }
                else
                {
                    this.EnableAllEditFields(false);
                }
            }
            this.DoRebuffering.Visible = showBufferSettings;
            this.BufSizeLabel.Visible = showBufferSettings;
            this.FreqFromMetadata.Visible = showBufferSettings;
            this.TextBoxBufferSizeMs.Visible = showBufferSettings;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Rebuilds the list from the native stream vector and does nothing when ConnectInfoData is
        /// null. The row at selected_item_index is selected and painted LightGray, the marker that
        /// GetSelectedStreamIndex falls back on once the list loses its selection.
        /// </summary>
        private unsafe void FillStreamsList(int selected_item_index)
        {
            if (this.ConnectInfoData != null)
            {
                this.StreamsListView.Items.Clear();
                // The stream count is read again on each pass, so the loop bound follows the
                // vector's current size.
                for (uint index = 0u; index < Module1.GetStreamCount((std.StreamVector*)((byte*)this.ConnectInfoData + 8)); index++)
                {
                    ListViewItem item = new ListViewItem();
                    StreamConnectInfo* stream = Module1.GetStream((std.StreamVector*)((byte*)this.ConnectInfoData + 8), index);
                    // Each stream's name is a native string stored 16 bytes into its
                    // StreamConnectInfo record.
                    item.Text = new string(Module1.GetStringBuffer((ATL.NativeString*)((byte*)stream + 16)));
                    if (selected_item_index == (int)index)
                    {
                        item.Selected = true;
                        item.BackColor = Color.LightGray;
                    }
                    this.StreamsListView.Items.Add(item);
                }
                this.StreamsListView.Select();
                this.RemoveStreamButton.Enabled = Module1.GetStreamCount((std.StreamVector*)((byte*)this.ConnectInfoData + 8)) > 1u;
                // The device type stays changeable only for a new device with exactly one stream.
                // For example, a new device with two streams gets a disabled combo.
                this.InternetDeviceTypes.Enabled = (Module1.GetStreamCount((std.StreamVector*)((byte*)this.ConnectInfoData + 8)) == 1u) && this.IsNewDevice;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Returns the selected row index, or the LightGray-marked row, or -1. Callers treat -1 as
        /// "no stream" and skip editing.
        /// </summary>
        private int GetSelectedStreamIndex()
        {
            if (this.StreamsListView.SelectedIndices.Count != 0)
            {
                int selectedIndex = this.StreamsListView.SelectedIndices[0];
                GC.KeepAlive(this);
                return selectedIndex;
            }
            // Fallback when nothing is selected: return the first row whose back color is the
            // LightGray marker, or -1 if there is none.
            for (int index = 0; index < this.StreamsListView.Items.Count; index++)
            {
                Color marked = Color.LightGray;
                if (this.StreamsListView.Items[index].BackColor == marked)
                {
                    GC.KeepAlive(this);
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Opens MountNameEdit on the selected stream's native record. With no stream found,
        /// nothing happens.
        /// </summary>
        private unsafe void OnMountNameEdit()
        {
            int selectedStreamIndex = this.GetSelectedStreamIndex();
            if (selectedStreamIndex >= 0)
            {
                StreamConnectInfo* streamInfo;
                MountNameEdit edit = null;
                // Current field values are saved before the dialog opens on the same record.
                this.SaveSelectedStreamParams();
                streamInfo = Module1.GetStream((std.StreamVector*)((byte*)this.ConnectInfoData + 8), (uint)selectedStreamIndex);
                edit = new MountNameEdit(streamInfo);
                // Any result other than OK leaves the label and list text unchanged.
                if (DialogResult.OK != edit.ShowDialog())
                {
                    GC.KeepAlive(this);
                    return;
                }
                // After OK, the name is read back from the native record, so the label and the
                // list row both show whatever the dialog left in it.
                this.StreamNameDescriptionLabel.Text = new string(Module1.GetStringBuffer((ATL.NativeString*)((byte*)streamInfo + 16)));
                this.StreamsListView.Items[selectedStreamIndex].Text = new string(Module1.GetStringBuffer((ATL.NativeString*)((byte*)streamInfo + 16)));
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Shows or hides the News combos and label. They appear only while the checkbox is both
        /// enabled and checked. The other four category handlers follow the same rule for their own
        /// controls.
        /// </summary>
        private void NewsCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.NewsComboBoxLeft.Enabled = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxLeft.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxRight.Enabled = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsComboBoxRight.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            this.NewsLabel.Visible = this.NewsCheck.Enabled & this.NewsCheck.Checked;
            GC.KeepAlive(this);
        }

        private void BroadcastsCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.BroadcastsComboBoxLeft.Enabled = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxLeft.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxRight.Enabled = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsComboBoxRight.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            this.BroadcastsLabel.Visible = this.BroadcastsCheck.Enabled & this.BroadcastsCheck.Checked;
            GC.KeepAlive(this);
        }

        private void MusicCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.MusicComboBoxLeft.Enabled = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxLeft.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxRight.Enabled = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicComboBoxRight.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            this.MusicLabel.Visible = this.MusicCheck.Enabled & this.MusicCheck.Checked;
            GC.KeepAlive(this);
        }

        private void JinglesCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.JinglesComboBoxLeft.Enabled = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxLeft.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxRight.Enabled = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesComboBoxRight.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            this.JinglesLabel.Visible = this.JinglesCheck.Enabled & this.JinglesCheck.Checked;
            GC.KeepAlive(this);
        }

        private void CommercialsCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.CommercialsComboBoxLeft.Enabled = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxLeft.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxRight.Enabled = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsComboBoxRight.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            this.CommercialsLabel.Visible = this.CommercialsCheck.Enabled & this.CommercialsCheck.Checked;
            GC.KeepAlive(this);
        }

        private void ServerSettingsTab_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from Dispose(true) before the base class disposes the form.
        /// </summary>
        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
            GC.KeepAlive(this);
        }
    }
}
