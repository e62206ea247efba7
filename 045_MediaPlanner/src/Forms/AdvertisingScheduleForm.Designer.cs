namespace MediaPlanner.Forms
{
    partial class AdvertisingScheduleForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MediaPlansBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SpotsGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.updateUITimer = new System.Windows.Forms.Timer(this.components);
            this.HorizontalGridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.HorizontalGridSmallContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VerticalGridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MainFormMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ControlPanelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BlockFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConflictsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainContainer = new System.Windows.Forms.SplitContainer();
            this.LeftSplitContainer = new System.Windows.Forms.SplitContainer();
            this.AdvertisingMediaplansGrid = new storm.controls.DataGridViewEx();
            this.mediaPlanIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaplanNameColumn2 = new storm.controls.DataGridViewTextBoxColumnEx();
            this.mediaPlanStatusColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.PaymentWay = new storm.controls.DataGridViewColoredColumn();
            this.spotExists = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Covenantee = new storm.controls.DataGridViewTextBoxColumnEx();
            this.Balance = new storm.controls.DataGridViewTextBoxColumnEx();
            this.User = new storm.controls.DataGridViewTextBoxColumnEx();
            this.description = new storm.controls.DataGridViewTextBoxColumnEx();
            this.MediaplanType = new storm.controls.DataGridViewImagedColumn();
            this.Schedules = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Editor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaplanTypeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaplanStatusId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentWayId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MediaplanToolStrip = new System.Windows.Forms.ToolStrip();
            this.mediaplanToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mediaplanFilterLabel = new System.Windows.Forms.ToolStripLabel();
            this.armourMpBtnFilter = new System.Windows.Forms.ToolStripButton();
            this.approveMpBtnFilter = new System.Windows.Forms.ToolStripButton();
            this.airMpBtnFilter = new System.Windows.Forms.ToolStripButton();
            this.blockedMpBtnFilter = new System.Windows.Forms.ToolStripButton();
            this.clearFiltersBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.changeMediaplanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mediaPlanReportToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.mediaPlanAirCertificateReportBtn = new System.Windows.Forms.ToolStripButton();
            this.mediaPlanExtractScheduleBtn = new System.Windows.Forms.ToolStripButton();
            this.changeFederalSpot = new System.Windows.Forms.ToolStripButton();
            this.SpotsGrid = new storm.controls.DataGridViewEx();
            this.trailerNumberColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailersDbId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlanIdentifier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerTextColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailerLengthColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailerTypeColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.PlaceWay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpotLinkType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.userAttrActivity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userAttrVoice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotsCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanColum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalPhsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpotsToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.addTrailerBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.removeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.createSpotCopyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.playTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.filterSpotsButton = new System.Windows.Forms.ToolStripButton();
            this.RightSplitContainer = new System.Windows.Forms.SplitContainer();
            this.VerticalGrid = new SourceGrid.Grid();
            this.HorizontalGrid = new SourceGrid.Grid();
            this.GridsToolStrip = new System.Windows.Forms.ToolStrip();
            this.advertisingBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.newsBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.showBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.musicBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.untypedBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.onlyFilledRowsBtn = new System.Windows.Forms.ToolStripButton();
            this.showConflictButton = new System.Windows.Forms.ToolStripButton();
            this.BlockOccupationBtn = new System.Windows.Forms.ToolStripButton();
            this.BlockFreeSecondsOccupationBtn = new System.Windows.Forms.ToolStripButton();
            this.BlockFillSecondsOccupationBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.addSpotToVerticalGrid = new System.Windows.Forms.ToolStripButton();
            this.removeSpotFromVerticalGrid = new System.Windows.Forms.ToolStripButton();
            this.playSpotInVerticalGrid = new System.Windows.Forms.ToolStripButton();
            this.openSpotPropertiesOnVerticalGrid = new System.Windows.Forms.ToolStripButton();
            this.openMediaplanForSpotOnVerticalGrid = new System.Windows.Forms.ToolStripButton();
            this.ConflictsList = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.NetworkNameTextbox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ScheduleNameTextbox = new System.Windows.Forms.TextBox();
            this.ChangeScheduleBtn = new System.Windows.Forms.Button();
            this.prevDateBtn = new System.Windows.Forms.Button();
            this.CurrentDateLabel = new System.Windows.Forms.Label();
            this.nextDateBtn = new System.Windows.Forms.Button();
            this.colorComboBoxConflicts = new storm.controls.ColorComboBoxEx();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.SaveAndExitBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ApplyBtn = new System.Windows.Forms.Button();
            this.MainContainer.Panel1.SuspendLayout();
            this.MainContainer.Panel2.SuspendLayout();
            this.MainContainer.SuspendLayout();
            this.LeftSplitContainer.Panel1.SuspendLayout();
            this.LeftSplitContainer.Panel2.SuspendLayout();
            this.LeftSplitContainer.SuspendLayout();
            this.RightSplitContainer.Panel1.SuspendLayout();
            this.RightSplitContainer.Panel2.SuspendLayout();
            this.RightSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MediaPlansBindingSource
            // 
            // 
            // SpotsGridBindingSource
            // 
            // 
            // updateUITimer
            // 
            this.updateUITimer.Enabled = true;
            this.updateUITimer.Interval = 50;
            this.updateUITimer.Tick += new System.EventHandler(this.updateUITimer_Tick);
            // 
            // HorizontalGridContextMenu
            // 
            // 
            // HorizontalGridSmallContextMenu
            // 
            // 
            // VerticalGridContextMenu
            // 
            // 
            // MainFormMenu
            // 
            this.MainFormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsToolStripMenuItem,
            this.CloseDayToolStripMenuItem,
            this.ControlPanelsToolStripMenuItem});
            // 
            // SettingsToolStripMenuItem
            // 
            this.SettingsToolStripMenuItem.Text = "Settings...";
            this.SettingsToolStripMenuItem.Name = "SettingsToolStripMenuItem";
            this.SettingsToolStripMenuItem.Click += new System.EventHandler(this.SettingsToolStripMenuItem_Click);
            // 
            // CloseDayToolStripMenuItem
            // 
            this.CloseDayToolStripMenuItem.Text = "Close day...";
            this.CloseDayToolStripMenuItem.Name = "CloseDayToolStripMenuItem";
            this.CloseDayToolStripMenuItem.Click += new System.EventHandler(this.CloseDayBtn_Click);
            // 
            // ControlPanelsToolStripMenuItem
            // 
            this.ControlPanelsToolStripMenuItem.Text = "Panels";
            this.ControlPanelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusFiltersToolStripMenuItem,
            this.BlockFiltersToolStripMenuItem,
            this.ConflictsToolStripMenuItem});
            this.ControlPanelsToolStripMenuItem.Name = "ControlPanelsToolStripMenuItem";
            // 
            // StatusFiltersToolStripMenuItem
            // 
            this.StatusFiltersToolStripMenuItem.Text = "Status filters";
            this.StatusFiltersToolStripMenuItem.Checked = true;
            this.StatusFiltersToolStripMenuItem.CheckOnClick = true;
            this.StatusFiltersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.StatusFiltersToolStripMenuItem.Name = "StatusFiltersToolStripMenuItem";
            this.StatusFiltersToolStripMenuItem.CheckedChanged += new System.EventHandler(this.StatusFiltersToolStripMenuItem_CheckedChanged);
            // 
            // BlockFiltersToolStripMenuItem
            // 
            this.BlockFiltersToolStripMenuItem.Text = "Block filters";
            this.BlockFiltersToolStripMenuItem.Checked = true;
            this.BlockFiltersToolStripMenuItem.CheckOnClick = true;
            this.BlockFiltersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BlockFiltersToolStripMenuItem.Name = "BlockFiltersToolStripMenuItem";
            this.BlockFiltersToolStripMenuItem.CheckedChanged += new System.EventHandler(this.BlockFiltersToolStripMenuItem_CheckedChanged);
            // 
            // ConflictsToolStripMenuItem
            // 
            this.ConflictsToolStripMenuItem.Text = "Conflict list";
            this.ConflictsToolStripMenuItem.Checked = true;
            this.ConflictsToolStripMenuItem.CheckOnClick = true;
            this.ConflictsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ConflictsToolStripMenuItem.Name = "ConflictsToolStripMenuItem";
            this.ConflictsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.ConflictsToolStripMenuItem_CheckedChanged);
            // 
            // MainContainer
            // 
            this.MainContainer.Panel1.Controls.Add(this.LeftSplitContainer);
            this.MainContainer.Panel2.Controls.Add(this.RightSplitContainer);
            this.MainContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MainContainer.Location = new System.Drawing.Point(0, 38);
            this.MainContainer.Size = new System.Drawing.Size(1280, 722);
            this.MainContainer.SplitterDistance = 420;
            this.MainContainer.Name = "MainContainer";
            // 
            // LeftSplitContainer
            // 
            this.LeftSplitContainer.Panel1.Controls.Add(this.AdvertisingMediaplansGrid);
            this.LeftSplitContainer.Panel1.Controls.Add(this.MediaplanToolStrip);
            this.LeftSplitContainer.Panel2.Controls.Add(this.SpotsGrid);
            this.LeftSplitContainer.Panel2.Controls.Add(this.SpotsToolStrip);
            this.LeftSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftSplitContainer.Size = new System.Drawing.Size(420, 722);
            this.LeftSplitContainer.SplitterDistance = 360;
            this.LeftSplitContainer.Name = "LeftSplitContainer";
            // 
            // AdvertisingMediaplansGrid
            // 
            this.AdvertisingMediaplansGrid.AllowUserToAddRows = false;
            this.AdvertisingMediaplansGrid.AllowUserToDeleteRows = false;
            this.AdvertisingMediaplansGrid.AutoGenerateColumns = false;
            this.AdvertisingMediaplansGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AdvertisingMediaplansGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mediaPlanIdColumn,
            this.mediaplanNameColumn2,
            this.mediaPlanStatusColumn,
            this.PaymentWay,
            this.spotExists,
            this.Covenantee,
            this.Balance,
            this.User,
            this.description,
            this.MediaplanType,
            this.Schedules,
            this.Editor,
            this.mediaplanTypeId,
            this.mediaplanStatusId,
            this.paymentWayId,
            this.PaymentColor});
            this.AdvertisingMediaplansGrid.DataSource = this.MediaPlansBindingSource;
            this.AdvertisingMediaplansGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdvertisingMediaplansGrid.MultiSelect = false;
            this.AdvertisingMediaplansGrid.RowHeadersVisible = false;
            this.AdvertisingMediaplansGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AdvertisingMediaplansGrid.ReadOnly = true;
            this.AdvertisingMediaplansGrid.Name = "AdvertisingMediaplansGrid";
            this.AdvertisingMediaplansGrid.SelectionChanged += new System.EventHandler(this.OnMediaplanGridSelectionChanged);
            this.AdvertisingMediaplansGrid.DoubleClick += new System.EventHandler(this.OnMediaplanGridDoubleClick);
            this.AdvertisingMediaplansGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.MediaPlanGridCellFormatting);
            // 
            // mediaPlanIdColumn
            // 
            this.mediaPlanIdColumn.DataPropertyName = "id";
            this.mediaPlanIdColumn.HeaderText = "Id";
            this.mediaPlanIdColumn.Width = 40;
            this.mediaPlanIdColumn.Name = "mediaPlanIdColumn";
            // 
            // mediaplanNameColumn2
            // 
            this.mediaplanNameColumn2.DataPropertyName = "name";
            this.mediaplanNameColumn2.HeaderText = "Media plan";
            this.mediaplanNameColumn2.Width = 160;
            this.mediaplanNameColumn2.Name = "mediaplanNameColumn2";
            // 
            // mediaPlanStatusColumn
            // 
            this.mediaPlanStatusColumn.DataPropertyName = "status";
            this.mediaPlanStatusColumn.HeaderText = "Status";
            this.mediaPlanStatusColumn.Width = 90;
            this.mediaPlanStatusColumn.Name = "mediaPlanStatusColumn";
            // 
            // PaymentWay
            // 
            this.PaymentWay.DataPropertyName = "PaymentName";
            this.PaymentWay.HeaderText = "Payment";
            this.PaymentWay.Width = 90;
            this.PaymentWay.Name = "PaymentWay";
            // 
            // spotExists
            // 
            this.spotExists.DataPropertyName = "spots_count";
            this.spotExists.HeaderText = "Spots";
            this.spotExists.Width = 50;
            this.spotExists.Name = "spotExists";
            // 
            // Covenantee
            // 
            this.Covenantee.DataPropertyName = "covenantee";
            this.Covenantee.HeaderText = "Contractor";
            this.Covenantee.Width = 140;
            this.Covenantee.Name = "Covenantee";
            // 
            // Balance
            // 
            this.Balance.DataPropertyName = "balance";
            this.Balance.HeaderText = "Balance";
            this.Balance.Width = 80;
            this.Balance.Name = "Balance";
            // 
            // User
            // 
            this.User.DataPropertyName = "userName";
            this.User.HeaderText = "Manager";
            this.User.Width = 120;
            this.User.Name = "User";
            // 
            // description
            // 
            this.description.DataPropertyName = "description";
            this.description.HeaderText = "Comment";
            this.description.Width = 140;
            this.description.Name = "description";
            // 
            // MediaplanType
            // 
            this.MediaplanType.HeaderText = "Type";
            this.MediaplanType.Width = 40;
            this.MediaplanType.Name = "MediaplanType";
            // 
            // Schedules
            // 
            this.Schedules.DataPropertyName = "schedules_text_list";
            this.Schedules.HeaderText = "Schedules";
            this.Schedules.Width = 140;
            this.Schedules.Name = "Schedules";
            // 
            // Editor
            // 
            this.Editor.DataPropertyName = "editor_name";
            this.Editor.HeaderText = "Editor";
            this.Editor.Width = 100;
            this.Editor.Name = "Editor";
            // 
            // mediaplanTypeId
            // 
            this.mediaplanTypeId.DataPropertyName = "mediaplan_type_id";
            this.mediaplanTypeId.HeaderText = "mediaplanTypeId";
            this.mediaplanTypeId.Width = 40;
            this.mediaplanTypeId.Visible = false;
            this.mediaplanTypeId.Name = "mediaplanTypeId";
            // 
            // mediaplanStatusId
            // 
            this.mediaplanStatusId.DataPropertyName = "statusId";
            this.mediaplanStatusId.HeaderText = "mediaplanStatusId";
            this.mediaplanStatusId.Width = 40;
            this.mediaplanStatusId.Visible = false;
            this.mediaplanStatusId.Name = "mediaplanStatusId";
            // 
            // paymentWayId
            // 
            this.paymentWayId.DataPropertyName = "paymentWayId";
            this.paymentWayId.HeaderText = "paymentWayId";
            this.paymentWayId.Width = 40;
            this.paymentWayId.Visible = false;
            this.paymentWayId.Name = "paymentWayId";
            // 
            // PaymentColor
            // 
            this.PaymentColor.HeaderText = "PaymentColor";
            this.PaymentColor.Visible = false;
            this.PaymentColor.Name = "PaymentColor";
            // 
            // MediaplanToolStrip
            // 
            this.MediaplanToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MediaplanToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaplanToolStripLabel,
            this.toolStripSeparator5,
            this.mediaplanFilterLabel,
            this.armourMpBtnFilter,
            this.approveMpBtnFilter,
            this.airMpBtnFilter,
            this.blockedMpBtnFilter,
            this.clearFiltersBtn,
            this.toolStripSeparator4,
            this.changeMediaplanToolStripButton,
            this.mediaPlanReportToolStripBtn,
            this.mediaPlanAirCertificateReportBtn});
            this.MediaplanToolStrip.Name = "MediaplanToolStrip";
            // 
            // mediaplanToolStripLabel
            // 
            this.mediaplanToolStripLabel.Text = "Media plans";
            this.mediaplanToolStripLabel.Name = "mediaplanToolStripLabel";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // mediaplanFilterLabel
            // 
            this.mediaplanFilterLabel.Text = "Statuses:";
            this.mediaplanFilterLabel.Name = "mediaplanFilterLabel";
            // 
            // armourMpBtnFilter
            // 
            this.armourMpBtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.armourMpBtnFilter.Text = "Reserved";
            this.armourMpBtnFilter.CheckOnClick = true;
            this.armourMpBtnFilter.Name = "armourMpBtnFilter";
            this.armourMpBtnFilter.Click += new System.EventHandler(this.OnMediaplansFilterChanged);
            // 
            // approveMpBtnFilter
            // 
            this.approveMpBtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.approveMpBtnFilter.Text = "Approved";
            this.approveMpBtnFilter.CheckOnClick = true;
            this.approveMpBtnFilter.Name = "approveMpBtnFilter";
            this.approveMpBtnFilter.Click += new System.EventHandler(this.OnMediaplansFilterChanged);
            // 
            // airMpBtnFilter
            // 
            this.airMpBtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.airMpBtnFilter.Text = "On air";
            this.airMpBtnFilter.CheckOnClick = true;
            this.airMpBtnFilter.Name = "airMpBtnFilter";
            this.airMpBtnFilter.Click += new System.EventHandler(this.OnMediaplansFilterChanged);
            // 
            // blockedMpBtnFilter
            // 
            this.blockedMpBtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.blockedMpBtnFilter.Text = "Blocked";
            this.blockedMpBtnFilter.CheckOnClick = true;
            this.blockedMpBtnFilter.Name = "blockedMpBtnFilter";
            this.blockedMpBtnFilter.Click += new System.EventHandler(this.OnMediaplansFilterChanged);
            // 
            // clearFiltersBtn
            // 
            this.clearFiltersBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.clearFiltersBtn.Text = "Clear filters";
            this.clearFiltersBtn.Visible = false;
            this.clearFiltersBtn.Name = "clearFiltersBtn";
            this.clearFiltersBtn.Click += new System.EventHandler(this.clearFiltersBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // changeMediaplanToolStripButton
            // 
            this.changeMediaplanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.changeMediaplanToolStripButton.Text = "Open...";
            this.changeMediaplanToolStripButton.Name = "changeMediaplanToolStripButton";
            this.changeMediaplanToolStripButton.Click += new System.EventHandler(this.changeMediaplanToolStripButton_Click);
            // 
            // mediaPlanReportToolStripBtn
            // 
            this.mediaPlanReportToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mediaPlanReportToolStripBtn.Text = "Report";
            this.mediaPlanReportToolStripBtn.Name = "mediaPlanReportToolStripBtn";
            this.mediaPlanReportToolStripBtn.Click += new System.EventHandler(this.mediaPlanReportToolStripBtn_Click);
            // 
            // mediaPlanAirCertificateReportBtn
            // 
            this.mediaPlanAirCertificateReportBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mediaPlanAirCertificateReportBtn.Text = "Air certificate";
            this.mediaPlanAirCertificateReportBtn.Name = "mediaPlanAirCertificateReportBtn";
            this.mediaPlanAirCertificateReportBtn.Click += new System.EventHandler(this.mediaPlanAirCertificateReportBtn_Click);
            // 
            // mediaPlanExtractScheduleBtn
            // 
            this.mediaPlanExtractScheduleBtn.Name = "mediaPlanExtractScheduleBtn";
            // 
            // changeFederalSpot
            // 
            this.changeFederalSpot.Name = "changeFederalSpot";
            // 
            // SpotsGrid
            // 
            this.SpotsGrid.AllowUserToAddRows = false;
            this.SpotsGrid.AllowUserToDeleteRows = false;
            this.SpotsGrid.AutoGenerateColumns = false;
            this.SpotsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SpotsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.trailerNumberColumn,
            this.trailersDbId,
            this.PlanIdentifier,
            this.trailerTextColumn,
            this.trailerLengthColumn,
            this.trailerTypeColumn,
            this.PlaceWay,
            this.SpotLinkType,
            this.userAttrActivity,
            this.userAttrVoice,
            this.spotsCount,
            this.mediaPlanColum,
            this.externalPhsColumn,
            this.mediaPlanNameColumn});
            this.SpotsGrid.DataSource = this.SpotsGridBindingSource;
            this.SpotsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpotsGrid.MultiSelect = false;
            this.SpotsGrid.RowHeadersVisible = false;
            this.SpotsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SpotsGrid.Name = "SpotsGrid";
            this.SpotsGrid.SelectionChanged += new System.EventHandler(this.OnSpotGridSelectionChanged);
            this.SpotsGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnSpotsGridMouseMove);
            this.SpotsGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSpotGridValueChanged);
            // 
            // trailerNumberColumn
            // 
            this.trailerNumberColumn.DataPropertyName = "PlanIdentifier";
            this.trailerNumberColumn.HeaderText = "No.";
            this.trailerNumberColumn.Width = 50;
            this.trailerNumberColumn.ReadOnly = true;
            this.trailerNumberColumn.Name = "trailerNumberColumn";
            // 
            // trailersDbId
            // 
            this.trailersDbId.DataPropertyName = "Id";
            this.trailersDbId.HeaderText = "Id";
            this.trailersDbId.Width = 40;
            this.trailersDbId.ReadOnly = true;
            this.trailersDbId.Visible = false;
            this.trailersDbId.Name = "trailersDbId";
            // 
            // PlanIdentifier
            // 
            this.PlanIdentifier.DataPropertyName = "PlanNumber";
            this.PlanIdentifier.HeaderText = "PlanNumber";
            this.PlanIdentifier.Width = 40;
            this.PlanIdentifier.ReadOnly = true;
            this.PlanIdentifier.Visible = false;
            this.PlanIdentifier.Name = "PlanIdentifier";
            // 
            // trailerTextColumn
            // 
            this.trailerTextColumn.DataPropertyName = "Text";
            this.trailerTextColumn.HeaderText = "Spot";
            this.trailerTextColumn.Width = 180;
            this.trailerTextColumn.ReadOnly = true;
            this.trailerTextColumn.Name = "trailerTextColumn";
            // 
            // trailerLengthColumn
            // 
            this.trailerLengthColumn.DataPropertyName = "Duration";
            this.trailerLengthColumn.HeaderText = "Duration";
            this.trailerLengthColumn.Width = 60;
            this.trailerLengthColumn.ReadOnly = true;
            this.trailerLengthColumn.Name = "trailerLengthColumn";
            // 
            // trailerTypeColumn
            // 
            this.trailerTypeColumn.DataPropertyName = "TypeTemplateName";
            this.trailerTypeColumn.HeaderText = "Type";
            this.trailerTypeColumn.Width = 90;
            this.trailerTypeColumn.ReadOnly = true;
            this.trailerTypeColumn.Name = "trailerTypeColumn";
            // 
            // PlaceWay
            // 
            this.PlaceWay.DataPropertyName = "PlacementMethodName";
            this.PlaceWay.HeaderText = "Position";
            this.PlaceWay.Width = 90;
            this.PlaceWay.ReadOnly = true;
            this.PlaceWay.Visible = false;
            this.PlaceWay.Name = "PlaceWay";
            // 
            // SpotLinkType
            // 
            this.SpotLinkType.DataPropertyName = "PlacementMethod";
            this.SpotLinkType.HeaderText = "Position";
            this.SpotLinkType.Width = 110;
            this.SpotLinkType.DataSource = System.Enum.GetValues(typeof(MediaPlanner.ObjectModel.TrailerPlacementMethod));
            this.SpotLinkType.ValueType = typeof(MediaPlanner.ObjectModel.TrailerPlacementMethod);
            this.SpotLinkType.Name = "SpotLinkType";
            // 
            // userAttrActivity
            // 
            this.userAttrActivity.DataPropertyName = "Activity";
            this.userAttrActivity.HeaderText = "Activity";
            this.userAttrActivity.Width = 90;
            this.userAttrActivity.ReadOnly = true;
            this.userAttrActivity.Name = "userAttrActivity";
            // 
            // userAttrVoice
            // 
            this.userAttrVoice.DataPropertyName = "Voice";
            this.userAttrVoice.HeaderText = "Voice";
            this.userAttrVoice.Width = 90;
            this.userAttrVoice.ReadOnly = true;
            this.userAttrVoice.Name = "userAttrVoice";
            // 
            // spotsCount
            // 
            this.spotsCount.DataPropertyName = "SpotsCountExt";
            this.spotsCount.HeaderText = "Spots";
            this.spotsCount.Width = 50;
            this.spotsCount.ReadOnly = true;
            this.spotsCount.Name = "spotsCount";
            // 
            // mediaPlanColum
            // 
            this.mediaPlanColum.DataPropertyName = "MediaPlanStatus";
            this.mediaPlanColum.HeaderText = "Status";
            this.mediaPlanColum.Width = 80;
            this.mediaPlanColum.ReadOnly = true;
            this.mediaPlanColum.Name = "mediaPlanColum";
            // 
            // externalPhsColumn
            // 
            this.externalPhsColumn.DataPropertyName = "MultilocalPlaceName";
            this.externalPhsColumn.HeaderText = "Region";
            this.externalPhsColumn.Width = 100;
            this.externalPhsColumn.ReadOnly = true;
            this.externalPhsColumn.Name = "externalPhsColumn";
            // 
            // mediaPlanNameColumn
            // 
            this.mediaPlanNameColumn.DataPropertyName = "MediaPlanName";
            this.mediaPlanNameColumn.HeaderText = "Media plan";
            this.mediaPlanNameColumn.Width = 140;
            this.mediaPlanNameColumn.ReadOnly = true;
            this.mediaPlanNameColumn.Name = "mediaPlanNameColumn";
            // 
            // SpotsToolStrip
            // 
            this.SpotsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.SpotsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.addTrailerBtn,
            this.removeTrailerToolStripButton,
            this.changeTrailerToolStripButton,
            this.createSpotCopyToolStripButton,
            this.playTrailerToolStripButton,
            this.filterSpotsButton});
            this.SpotsToolStrip.Name = "SpotsToolStrip";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Text = "Spots";
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // addTrailerBtn
            // 
            this.addTrailerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addTrailerBtn.Text = "Add spot";
            this.addTrailerBtn.Enabled = false;
            this.addTrailerBtn.Name = "addTrailerBtn";
            // 
            // removeTrailerToolStripButton
            // 
            this.removeTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.removeTrailerToolStripButton.Text = "Remove";
            this.removeTrailerToolStripButton.Enabled = false;
            this.removeTrailerToolStripButton.Name = "removeTrailerToolStripButton";
            this.removeTrailerToolStripButton.Click += new System.EventHandler(this.removeTrailerToolStripButton_Click);
            // 
            // changeTrailerToolStripButton
            // 
            this.changeTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.changeTrailerToolStripButton.Text = "Edit...";
            this.changeTrailerToolStripButton.Enabled = false;
            this.changeTrailerToolStripButton.Name = "changeTrailerToolStripButton";
            this.changeTrailerToolStripButton.Click += new System.EventHandler(this.changeTrailerToolStripButton_Click);
            // 
            // createSpotCopyToolStripButton
            // 
            this.createSpotCopyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.createSpotCopyToolStripButton.Text = "Copy";
            this.createSpotCopyToolStripButton.Enabled = false;
            this.createSpotCopyToolStripButton.Name = "createSpotCopyToolStripButton";
            this.createSpotCopyToolStripButton.Click += new System.EventHandler(this.createSpotCopyToolStripButton_Click);
            // 
            // playTrailerToolStripButton
            // 
            this.playTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.playTrailerToolStripButton.Text = "Play";
            this.playTrailerToolStripButton.Enabled = false;
            this.playTrailerToolStripButton.Name = "playTrailerToolStripButton";
            this.playTrailerToolStripButton.Click += new System.EventHandler(this.playTrailerToolStripButton_Click);
            // 
            // filterSpotsButton
            // 
            this.filterSpotsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.filterSpotsButton.Text = "Selected media plan only";
            this.filterSpotsButton.Checked = true;
            this.filterSpotsButton.CheckOnClick = true;
            this.filterSpotsButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.filterSpotsButton.Name = "filterSpotsButton";
            this.filterSpotsButton.Click += new System.EventHandler(this.filterSpotsButton_Click);
            // 
            // RightSplitContainer
            // 
            this.RightSplitContainer.Panel1.Controls.Add(this.VerticalGrid);
            this.RightSplitContainer.Panel1.Controls.Add(this.HorizontalGrid);
            this.RightSplitContainer.Panel1.Controls.Add(this.GridsToolStrip);
            this.RightSplitContainer.Panel2.Controls.Add(this.ConflictsList);
            this.RightSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightSplitContainer.Size = new System.Drawing.Size(856, 722);
            this.RightSplitContainer.SplitterDistance = 580;
            this.RightSplitContainer.Name = "RightSplitContainer";
            // 
            // VerticalGrid
            // 
            this.VerticalGrid.AllowDrop = true;
            this.VerticalGrid.EnableSort = false;
            this.VerticalGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VerticalGrid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.VerticalGrid.TabStop = true;
            this.VerticalGrid.Name = "VerticalGrid";
            this.VerticalGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseClick);
            this.VerticalGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseDoubleClick);
            this.VerticalGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnVerticalGridMouseMove);
            this.VerticalGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnVerticalGridPreviewKeyDown);
            this.VerticalGrid.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.VerticalGrid_VScrollPositionChanged);
            this.VerticalGrid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(this.OnVerticalGridSelectionChanged);
            this.VerticalGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnVerticalGridDragEnter);
            this.VerticalGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.OnVerticalGridDragOver);
            this.VerticalGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnVerticalGridDragDrop);
            this.VerticalGrid.DragLeave += new System.EventHandler(this.OnVerticalGridDragLeave);
            // 
            // HorizontalGrid
            // 
            this.HorizontalGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.HorizontalGrid.EnableSort = false;
            this.HorizontalGrid.Size = new System.Drawing.Size(480, 555);
            this.HorizontalGrid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.HorizontalGrid.TabStop = true;
            this.HorizontalGrid.Name = "HorizontalGrid";
            this.HorizontalGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseClick);
            this.HorizontalGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseDoubleClick);
            this.HorizontalGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnHorizontalGridPreviewKeyDown);
            this.HorizontalGrid.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.HorizontalGrid_VScrollPositionChanged);
            this.HorizontalGrid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(this.OnHorizontalGridSelectionChanged);
            // 
            // GridsToolStrip
            // 
            this.GridsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.GridsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advertisingBlocksBtn,
            this.newsBlocksBtn,
            this.showBlocksBtn,
            this.musicBlocksBtn,
            this.untypedBlocksBtn,
            this.toolStripSeparator1,
            this.onlyFilledRowsBtn,
            this.showConflictButton,
            this.BlockOccupationBtn,
            this.BlockFreeSecondsOccupationBtn,
            this.BlockFillSecondsOccupationBtn,
            this.toolStripSeparator3,
            this.addSpotToVerticalGrid,
            this.removeSpotFromVerticalGrid,
            this.playSpotInVerticalGrid,
            this.openSpotPropertiesOnVerticalGrid,
            this.openMediaplanForSpotOnVerticalGrid});
            this.GridsToolStrip.Name = "GridsToolStrip";
            // 
            // advertisingBlocksBtn
            // 
            this.advertisingBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.advertisingBlocksBtn.Text = "Advertising";
            this.advertisingBlocksBtn.Checked = true;
            this.advertisingBlocksBtn.CheckOnClick = true;
            this.advertisingBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.advertisingBlocksBtn.Name = "advertisingBlocksBtn";
            this.advertisingBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // newsBlocksBtn
            // 
            this.newsBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newsBlocksBtn.Text = "News";
            this.newsBlocksBtn.Checked = true;
            this.newsBlocksBtn.CheckOnClick = true;
            this.newsBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.newsBlocksBtn.Name = "newsBlocksBtn";
            this.newsBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // showBlocksBtn
            // 
            this.showBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showBlocksBtn.Text = "Shows";
            this.showBlocksBtn.Checked = true;
            this.showBlocksBtn.CheckOnClick = true;
            this.showBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showBlocksBtn.Name = "showBlocksBtn";
            this.showBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // musicBlocksBtn
            // 
            this.musicBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.musicBlocksBtn.Text = "Music";
            this.musicBlocksBtn.Checked = true;
            this.musicBlocksBtn.CheckOnClick = true;
            this.musicBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.musicBlocksBtn.Name = "musicBlocksBtn";
            this.musicBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // untypedBlocksBtn
            // 
            this.untypedBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.untypedBlocksBtn.Text = "Untyped";
            this.untypedBlocksBtn.Checked = true;
            this.untypedBlocksBtn.CheckOnClick = true;
            this.untypedBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.untypedBlocksBtn.Name = "untypedBlocksBtn";
            this.untypedBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // onlyFilledRowsBtn
            // 
            this.onlyFilledRowsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.onlyFilledRowsBtn.Text = "Filled rows only";
            this.onlyFilledRowsBtn.CheckOnClick = true;
            this.onlyFilledRowsBtn.Name = "onlyFilledRowsBtn";
            this.onlyFilledRowsBtn.Click += new System.EventHandler(this.onlyFilledRowsBtn_Click);
            // 
            // showConflictButton
            // 
            this.showConflictButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showConflictButton.Text = "Conflicts only";
            this.showConflictButton.CheckOnClick = true;
            this.showConflictButton.Name = "showConflictButton";
            this.showConflictButton.Click += new System.EventHandler(this.showConflictButton_Click);
            // 
            // BlockOccupationBtn
            // 
            this.BlockOccupationBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BlockOccupationBtn.Text = "Occupancy";
            this.BlockOccupationBtn.CheckOnClick = true;
            this.BlockOccupationBtn.Checked = true;
            this.BlockOccupationBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BlockOccupationBtn.Name = "BlockOccupationBtn";
            this.BlockOccupationBtn.CheckedChanged += new System.EventHandler(this.OnOccupationChecked);
            // 
            // BlockFreeSecondsOccupationBtn
            // 
            this.BlockFreeSecondsOccupationBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BlockFreeSecondsOccupationBtn.Text = "Free seconds";
            this.BlockFreeSecondsOccupationBtn.CheckOnClick = true;
            this.BlockFreeSecondsOccupationBtn.Name = "BlockFreeSecondsOccupationBtn";
            this.BlockFreeSecondsOccupationBtn.CheckedChanged += new System.EventHandler(this.OnOccupationChecked);
            // 
            // BlockFillSecondsOccupationBtn
            // 
            this.BlockFillSecondsOccupationBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BlockFillSecondsOccupationBtn.Text = "Filled seconds";
            this.BlockFillSecondsOccupationBtn.CheckOnClick = true;
            this.BlockFillSecondsOccupationBtn.Name = "BlockFillSecondsOccupationBtn";
            this.BlockFillSecondsOccupationBtn.CheckedChanged += new System.EventHandler(this.OnOccupationChecked);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // addSpotToVerticalGrid
            // 
            this.addSpotToVerticalGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addSpotToVerticalGrid.Text = "Add";
            this.addSpotToVerticalGrid.Enabled = false;
            this.addSpotToVerticalGrid.Name = "addSpotToVerticalGrid";
            this.addSpotToVerticalGrid.Click += new System.EventHandler(this.addSpotToVerticalGrid_Click);
            // 
            // removeSpotFromVerticalGrid
            // 
            this.removeSpotFromVerticalGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.removeSpotFromVerticalGrid.Text = "Remove";
            this.removeSpotFromVerticalGrid.Enabled = false;
            this.removeSpotFromVerticalGrid.Name = "removeSpotFromVerticalGrid";
            this.removeSpotFromVerticalGrid.Click += new System.EventHandler(this.removeSpotFromVerticalGrid_Click);
            // 
            // playSpotInVerticalGrid
            // 
            this.playSpotInVerticalGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.playSpotInVerticalGrid.Text = "Play";
            this.playSpotInVerticalGrid.Enabled = false;
            this.playSpotInVerticalGrid.Name = "playSpotInVerticalGrid";
            this.playSpotInVerticalGrid.Click += new System.EventHandler(this.playSpotInVerticalGrid_Click);
            // 
            // openSpotPropertiesOnVerticalGrid
            // 
            this.openSpotPropertiesOnVerticalGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.openSpotPropertiesOnVerticalGrid.Text = "Properties...";
            this.openSpotPropertiesOnVerticalGrid.Enabled = false;
            this.openSpotPropertiesOnVerticalGrid.Name = "openSpotPropertiesOnVerticalGrid";
            this.openSpotPropertiesOnVerticalGrid.Click += new System.EventHandler(this.openSpotPropertiesOnVerticalGrid_Click);
            // 
            // openMediaplanForSpotOnVerticalGrid
            // 
            this.openMediaplanForSpotOnVerticalGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.openMediaplanForSpotOnVerticalGrid.Text = "Media plan...";
            this.openMediaplanForSpotOnVerticalGrid.Enabled = false;
            this.openMediaplanForSpotOnVerticalGrid.Name = "openMediaplanForSpotOnVerticalGrid";
            this.openMediaplanForSpotOnVerticalGrid.Click += new System.EventHandler(this.openMediaplanForSpotOnVerticalGrid_Click);
            // 
            // ConflictsList
            // 
            this.ConflictsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConflictsList.FullRowSelect = true;
            this.ConflictsList.HideSelection = false;
            this.ConflictsList.UseCompatibleStateImageBehavior = false;
            this.ConflictsList.Name = "ConflictsList";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Text = "Network:";
            this.label1.Name = "label1";
            // 
            // NetworkNameTextbox
            // 
            this.NetworkNameTextbox.Location = new System.Drawing.Point(70, 9);
            this.NetworkNameTextbox.ReadOnly = true;
            this.NetworkNameTextbox.Size = new System.Drawing.Size(180, 20);
            this.NetworkNameTextbox.Name = "NetworkNameTextbox";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(260, 12);
            this.label2.Text = "Schedule:";
            this.label2.Name = "label2";
            // 
            // ScheduleNameTextbox
            // 
            this.ScheduleNameTextbox.Location = new System.Drawing.Point(322, 9);
            this.ScheduleNameTextbox.ReadOnly = true;
            this.ScheduleNameTextbox.Size = new System.Drawing.Size(180, 20);
            this.ScheduleNameTextbox.Name = "ScheduleNameTextbox";
            // 
            // ChangeScheduleBtn
            // 
            this.ChangeScheduleBtn.Location = new System.Drawing.Point(506, 8);
            this.ChangeScheduleBtn.Size = new System.Drawing.Size(30, 23);
            this.ChangeScheduleBtn.Text = "...";
            this.ChangeScheduleBtn.UseVisualStyleBackColor = true;
            this.ChangeScheduleBtn.Name = "ChangeScheduleBtn";
            this.ChangeScheduleBtn.Click += new System.EventHandler(this.ChangeScheduleBtn_Click);
            // 
            // prevDateBtn
            // 
            this.prevDateBtn.Location = new System.Drawing.Point(552, 8);
            this.prevDateBtn.Size = new System.Drawing.Size(30, 23);
            this.prevDateBtn.Text = "<";
            this.prevDateBtn.UseVisualStyleBackColor = true;
            this.prevDateBtn.Name = "prevDateBtn";
            this.prevDateBtn.Click += new System.EventHandler(this.prevDateBtn_Click);
            // 
            // CurrentDateLabel
            // 
            this.CurrentDateLabel.Location = new System.Drawing.Point(586, 12);
            this.CurrentDateLabel.Size = new System.Drawing.Size(90, 16);
            this.CurrentDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CurrentDateLabel.Name = "CurrentDateLabel";
            // 
            // nextDateBtn
            // 
            this.nextDateBtn.Location = new System.Drawing.Point(680, 8);
            this.nextDateBtn.Size = new System.Drawing.Size(30, 23);
            this.nextDateBtn.Text = ">";
            this.nextDateBtn.UseVisualStyleBackColor = true;
            this.nextDateBtn.Name = "nextDateBtn";
            this.nextDateBtn.Click += new System.EventHandler(this.nextDateBtn_Click);
            // 
            // colorComboBoxConflicts
            // 
            this.colorComboBoxConflicts.Location = new System.Drawing.Point(730, 9);
            this.colorComboBoxConflicts.Size = new System.Drawing.Size(280, 21);
            this.colorComboBoxConflicts.Visible = false;
            this.colorComboBoxConflicts.Name = "colorComboBoxConflicts";
            // 
            // SettingsButton
            // 
            this.SettingsButton.Location = new System.Drawing.Point(1186, 8);
            this.SettingsButton.Size = new System.Drawing.Size(86, 23);
            this.SettingsButton.Text = "Menu";
            this.SettingsButton.UseVisualStyleBackColor = true;
            this.SettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // SaveAndExitBtn
            // 
            this.SaveAndExitBtn.Location = new System.Drawing.Point(980, 766);
            this.SaveAndExitBtn.Size = new System.Drawing.Size(90, 23);
            this.SaveAndExitBtn.Text = "OK";
            this.SaveAndExitBtn.UseVisualStyleBackColor = true;
            this.SaveAndExitBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveAndExitBtn.Name = "SaveAndExitBtn";
            this.SaveAndExitBtn.Click += new System.EventHandler(this.SaveAndExitBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(1076, 766);
            this.CancelBtn.Size = new System.Drawing.Size(90, 23);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Name = "CancelBtn";
            // 
            // ApplyBtn
            // 
            this.ApplyBtn.Location = new System.Drawing.Point(1172, 766);
            this.ApplyBtn.Size = new System.Drawing.Size(90, 23);
            this.ApplyBtn.Text = "Apply";
            this.ApplyBtn.UseVisualStyleBackColor = true;
            this.ApplyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplyBtn.Enabled = false;
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
            // 
            // AdvertisingScheduleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Viewing grids";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Controls.Add(this.MainContainer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NetworkNameTextbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ScheduleNameTextbox);
            this.Controls.Add(this.ChangeScheduleBtn);
            this.Controls.Add(this.prevDateBtn);
            this.Controls.Add(this.CurrentDateLabel);
            this.Controls.Add(this.nextDateBtn);
            this.Controls.Add(this.colorComboBoxConflicts);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.SaveAndExitBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ApplyBtn);
            this.Name = "AdvertisingScheduleForm";
            this.RightSplitContainer.Panel1.ResumeLayout(false);
            this.RightSplitContainer.Panel2.ResumeLayout(false);
            this.RightSplitContainer.ResumeLayout(false);
            this.LeftSplitContainer.Panel1.ResumeLayout(false);
            this.LeftSplitContainer.Panel2.ResumeLayout(false);
            this.LeftSplitContainer.ResumeLayout(false);
            this.MainContainer.Panel1.ResumeLayout(false);
            this.MainContainer.Panel2.ResumeLayout(false);
            this.MainContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
