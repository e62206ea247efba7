namespace MediaPlanner.Forms
{
    partial class MediaPlanForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.warningProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.trailersSource = new System.Windows.Forms.BindingSource(this.components);
            this.discountsSource = new System.Windows.Forms.BindingSource(this.components);
            this.spotDiscountsSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editCommentMediaPlanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangePhonogramsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.planningGrid = new storm.controls.planningGrid.PlanningGrid();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.verticalViewGrid = new MediaPlanner.Forms.VerticalViewGrid();
            this.conflicts = new System.Windows.Forms.ListBox();
            this.occupationPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.occupationCalcCheckBox = new System.Windows.Forms.CheckBox();
            this.occupiedSecondsRadioButton = new System.Windows.Forms.RadioButton();
            this.freeSecondsRadioButton = new System.Windows.Forms.RadioButton();
            this.freeStateRadioButton = new System.Windows.Forms.RadioButton();
            this.gridToolStrip = new System.Windows.Forms.ToolStrip();
            this.advertisingBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.musicBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.newsBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.showBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.untypedBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.gridToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.onlyFilledRowsBtn = new System.Windows.Forms.ToolStripButton();
            this.onlyFilledColumnsBtn = new System.Windows.Forms.ToolStripButton();
            this.gridToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showAirButton = new System.Windows.Forms.ToolStripButton();
            this.importExcelButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.trailersTabPage = new System.Windows.Forms.TabPage();
            this.trailersGrid = new storm.controls.DataGridViewEx();
            this.trailerNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerSpotsCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerDaysCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerBroadcastColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerPlacementColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailersToolStrip = new System.Windows.Forms.ToolStrip();
            this.addTrailerBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.removeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeSpotToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.createSpotCopyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.playTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.trailersToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.spotPositionDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.clockBouncePosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstPosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondPosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdPosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastPosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freePosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spotDurationDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.plannedDurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runtimeDurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trailersToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.changeBroadcastToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.enableBroadcastFilterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.discountsTabPage = new System.Windows.Forms.TabPage();
            this.discountsGrid = new storm.controls.DataGridViewEx();
            this.discountNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountUsedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountCombinationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaplanIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountsToolStrip = new System.Windows.Forms.ToolStrip();
            this.tariffScaleToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.discountsToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.enableDiscountToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.editDiscountsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeTariffScaleButton = new System.Windows.Forms.ToolStripButton();
            this.adjustAmountDiscountButton = new System.Windows.Forms.ToolStripButton();
            this.spotDiscountsTabPage = new System.Windows.Forms.TabPage();
            this.spotDiscountsGrid = new storm.controls.DataGridViewEx();
            this.spotDiscountSpotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotDiscountNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotDiscountTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotDiscountValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotDiscountUsedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.covenanteeLabel = new System.Windows.Forms.Label();
            this.covenanteeName = new System.Windows.Forms.Label();
            this.networkLabel = new System.Windows.Forms.Label();
            this.networkNameLabel = new System.Windows.Forms.Label();
            this.mediaplanNameLabel = new System.Windows.Forms.Label();
            this.mediaplanNameTextBox = new System.Windows.Forms.TextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentEdit = new System.Windows.Forms.TextBox();
            this.menuButton = new System.Windows.Forms.Button();
            this.SetEditModeButton = new System.Windows.Forms.Button();
            this.scheduleLabel = new System.Windows.Forms.Label();
            this.schedulesComboBox = new System.Windows.Forms.ComboBox();
            this.paymentWayLabel = new System.Windows.Forms.Label();
            this.paymentWay = new System.Windows.Forms.ComboBox();
            this.payersLabel = new System.Windows.Forms.Label();
            this.payersList = new System.Windows.Forms.ComboBox();
            this.managersLabel = new System.Windows.Forms.Label();
            this.tb_managers = new storm.controls.TextBoxWithButton();
            this.bonusCheckBox = new System.Windows.Forms.CheckBox();
            this.progressControl = new MediaPlanner.Forms.ProgressControl();
            this.versionSelectionPanel = new System.Windows.Forms.Panel();
            this.showVersionsLabel = new System.Windows.Forms.Label();
            this.showVersions = new System.Windows.Forms.ComboBox();
            this.positionLinkColorLabel = new System.Windows.Forms.Label();
            this.PositionLinkColorComboBox = new storm.controls.ColorComboBoxEx();
            this.periodSelectorComboBox = new System.Windows.Forms.ComboBox();
            this.beginPeriodLabel = new System.Windows.Forms.Label();
            this.beginPeriodPicker = new System.Windows.Forms.DateTimePicker();
            this.endPeriodLabel = new System.Windows.Forms.Label();
            this.endPeriodPicker = new System.Windows.Forms.DateTimePicker();
            this.changePeriodButton = new System.Windows.Forms.Button();
            this.scrollPeriodBackwardButton = new System.Windows.Forms.Button();
            this.scrollPeriodForwardButton = new System.Windows.Forms.Button();
            this.broadcastsLabel = new System.Windows.Forms.Label();
            this.broadcastsList = new storm.controls.CheckedComboBox();
            this.daypartLabel = new System.Windows.Forms.Label();
            this.selecetedDaypartTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.resetDaypartButton = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.totalPhonogramsTextBoxLabel = new System.Windows.Forms.Label();
            this.totalPhonogramsTextBox = new System.Windows.Forms.TextBox();
            this.totalRuntimeTextBoxLabel = new System.Windows.Forms.Label();
            this.totalRuntimeTextBox = new System.Windows.Forms.TextBox();
            this.totalCostWithoutDiscoutsTextBoxLabel = new System.Windows.Forms.Label();
            this.totalCostWithoutDiscoutsTextBox = new System.Windows.Forms.TextBox();
            this.totalCostWithDiscoutsTextBoxLabel = new System.Windows.Forms.Label();
            this.totalCostWithDiscoutsTextBox = new System.Windows.Forms.TextBox();
            this.bonusReleasesCountTextBoxLabel = new System.Windows.Forms.Label();
            this.bonusReleasesCountTextBox = new System.Windows.Forms.TextBox();
            this.bonusReleasesCostTextBoxLabel = new System.Windows.Forms.Label();
            this.bonusReleasesCostTextBox = new System.Windows.Forms.TextBox();
            this.vatPanel = new System.Windows.Forms.Panel();
            this.withOutVatValueTextBoxLabel = new System.Windows.Forms.Label();
            this.withOutVatValueTextBox = new System.Windows.Forms.TextBox();
            this.withVatValueTextBoxLabel = new System.Windows.Forms.Label();
            this.withVatValueTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.occupationPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.trailersTabPage.SuspendLayout();
            this.discountsTabPage.SuspendLayout();
            this.spotDiscountsTabPage.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.versionSelectionPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.vatPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // warningProvider
            // 
            this.warningProvider.ContainerControl = this;
            // 
            // trailersSource
            // 
            // 
            // discountsSource
            // 
            // 
            // spotDiscountsSource
            // 
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editCommentMediaPlanMenuItem,
            this.arrangePhonogramsMenuItem,
            this.refreshMenuItem});
            // 
            // editCommentMediaPlanMenuItem
            // 
            this.editCommentMediaPlanMenuItem.Text = "Edit comment...";
            this.editCommentMediaPlanMenuItem.Name = "editCommentMediaPlanMenuItem";
            this.editCommentMediaPlanMenuItem.Click += new System.EventHandler(this.editCommentMediaPlanMenuItem_Click);
            // 
            // arrangePhonogramsMenuItem
            // 
            this.arrangePhonogramsMenuItem.Text = "Arrange spots without blocks...";
            this.arrangePhonogramsMenuItem.Name = "arrangePhonogramsMenuItem";
            this.arrangePhonogramsMenuItem.Click += new System.EventHandler(this.arrangePhonogramsMenuItem_Click);
            // 
            // refreshMenuItem
            // 
            this.refreshMenuItem.Text = "Refresh spots";
            this.refreshMenuItem.Name = "refreshMenuItem";
            this.refreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Controls.Add(this.occupationPanel);
            this.splitContainer1.Panel1.Controls.Add(this.gridToolStrip);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(1260, 622);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.planningGrid);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Size = new System.Drawing.Size(1260, 330);
            this.splitContainer2.SplitterDistance = 860;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // planningGrid
            // 
            this.planningGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.planningGrid.Name = "planningGrid";
            this.planningGrid.ActiveCellChanged += new System.EventHandler(this.planningGrid_ActiveCellChanged);
            this.planningGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.planningGrid_KeyDown);
            this.planningGrid.ShowingContextMenu += new System.EventHandler(this.planningGrid_ShowingContextMenu);
            this.planningGrid.PerformingMouseAction += new System.EventHandler<storm.controls.planningGrid.MouseActionEventArgs>(this.planningGrid_PerformingMouseAction);
            this.planningGrid.PerformingClickAction += new System.EventHandler<storm.controls.planningGrid.ClickActionEventArgs>(this.planningGrid_PerformingClickAction);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Panel1.Controls.Add(this.verticalViewGrid);
            this.splitContainer4.Panel2.Controls.Add(this.conflicts);
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Size = new System.Drawing.Size(396, 330);
            this.splitContainer4.SplitterDistance = 220;
            this.splitContainer4.Name = "splitContainer4";
            // 
            // verticalViewGrid
            // 
            this.verticalViewGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verticalViewGrid.Name = "verticalViewGrid";
            // 
            // conflicts
            // 
            this.conflicts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conflicts.HorizontalScrollbar = true;
            this.conflicts.IntegralHeight = false;
            this.conflicts.Name = "conflicts";
            // 
            // occupationPanel
            // 
            this.occupationPanel.Controls.Add(this.occupationCalcCheckBox);
            this.occupationPanel.Controls.Add(this.occupiedSecondsRadioButton);
            this.occupationPanel.Controls.Add(this.freeSecondsRadioButton);
            this.occupationPanel.Controls.Add(this.freeStateRadioButton);
            this.occupationPanel.AutoSize = true;
            this.occupationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.occupationPanel.Name = "occupationPanel";
            // 
            // occupationCalcCheckBox
            // 
            this.occupationCalcCheckBox.AutoSize = true;
            this.occupationCalcCheckBox.Text = "Passability";
            this.occupationCalcCheckBox.Name = "occupationCalcCheckBox";
            this.occupationCalcCheckBox.CheckedChanged += new System.EventHandler(this.occupationCalcCheckBox_CheckedChanged);
            // 
            // occupiedSecondsRadioButton
            // 
            this.occupiedSecondsRadioButton.AutoSize = true;
            this.occupiedSecondsRadioButton.Text = "Occupied seconds";
            this.occupiedSecondsRadioButton.Name = "occupiedSecondsRadioButton";
            this.occupiedSecondsRadioButton.CheckedChanged += new System.EventHandler(this.occupiedSecondsRadioButton_CheckedChanged);
            // 
            // freeSecondsRadioButton
            // 
            this.freeSecondsRadioButton.AutoSize = true;
            this.freeSecondsRadioButton.Text = "Free seconds";
            this.freeSecondsRadioButton.Name = "freeSecondsRadioButton";
            this.freeSecondsRadioButton.CheckedChanged += new System.EventHandler(this.freeSecondsRadioButton_CheckedChanged);
            // 
            // freeStateRadioButton
            // 
            this.freeStateRadioButton.AutoSize = true;
            this.freeStateRadioButton.Text = "Interruption";
            this.freeStateRadioButton.Name = "freeStateRadioButton";
            this.freeStateRadioButton.CheckedChanged += new System.EventHandler(this.freeStateRadioButton_CheckedChanged);
            // 
            // gridToolStrip
            // 
            this.gridToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.gridToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advertisingBlocksBtn,
            this.musicBlocksBtn,
            this.newsBlocksBtn,
            this.showBlocksBtn,
            this.untypedBlocksBtn,
            this.gridToolStripSeparator1,
            this.onlyFilledRowsBtn,
            this.onlyFilledColumnsBtn,
            this.gridToolStripSeparator2,
            this.showAirButton,
            this.importExcelButton});
            this.gridToolStrip.Name = "gridToolStrip";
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
            // musicBlocksBtn
            // 
            this.musicBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.musicBlocksBtn.Text = "Music";
            this.musicBlocksBtn.Checked = true;
            this.musicBlocksBtn.CheckOnClick = true;
            this.musicBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.musicBlocksBtn.Name = "musicBlocksBtn";
            this.musicBlocksBtn.Click += new System.EventHandler(this.musicBlocksBtn_Click);
            // 
            // newsBlocksBtn
            // 
            this.newsBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newsBlocksBtn.Text = "News";
            this.newsBlocksBtn.Checked = true;
            this.newsBlocksBtn.CheckOnClick = true;
            this.newsBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.newsBlocksBtn.Name = "newsBlocksBtn";
            this.newsBlocksBtn.Click += new System.EventHandler(this.newsBlocksBtn_Click);
            // 
            // showBlocksBtn
            // 
            this.showBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showBlocksBtn.Text = "Shows";
            this.showBlocksBtn.Checked = true;
            this.showBlocksBtn.CheckOnClick = true;
            this.showBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showBlocksBtn.Name = "showBlocksBtn";
            this.showBlocksBtn.Click += new System.EventHandler(this.showBlocksBtn_Click);
            // 
            // untypedBlocksBtn
            // 
            this.untypedBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.untypedBlocksBtn.Text = "Untyped";
            this.untypedBlocksBtn.Checked = true;
            this.untypedBlocksBtn.CheckOnClick = true;
            this.untypedBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.untypedBlocksBtn.Name = "untypedBlocksBtn";
            this.untypedBlocksBtn.Click += new System.EventHandler(this.untypedBlocksBtn_Click);
            // 
            // gridToolStripSeparator1
            // 
            this.gridToolStripSeparator1.Name = "gridToolStripSeparator1";
            // 
            // onlyFilledRowsBtn
            // 
            this.onlyFilledRowsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.onlyFilledRowsBtn.Text = "Filled rows only";
            this.onlyFilledRowsBtn.CheckOnClick = true;
            this.onlyFilledRowsBtn.Name = "onlyFilledRowsBtn";
            this.onlyFilledRowsBtn.Click += new System.EventHandler(this.onlyFilledRowsBtn_Click);
            // 
            // onlyFilledColumnsBtn
            // 
            this.onlyFilledColumnsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.onlyFilledColumnsBtn.Text = "Filled columns only";
            this.onlyFilledColumnsBtn.CheckOnClick = true;
            this.onlyFilledColumnsBtn.Name = "onlyFilledColumnsBtn";
            this.onlyFilledColumnsBtn.Click += new System.EventHandler(this.onlyFilledColumnsBtn_Click);
            // 
            // gridToolStripSeparator2
            // 
            this.gridToolStripSeparator2.Name = "gridToolStripSeparator2";
            // 
            // showAirButton
            // 
            this.showAirButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showAirButton.Text = "Air";
            this.showAirButton.CheckOnClick = true;
            this.showAirButton.Name = "showAirButton";
            this.showAirButton.CheckedChanged += new System.EventHandler(this.showAirButton_CheckedChanged);
            // 
            // importExcelButton
            // 
            this.importExcelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.importExcelButton.Text = "Import from Excel...";
            this.importExcelButton.Name = "importExcelButton";
            this.importExcelButton.Click += new System.EventHandler(this.ImportExcelButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.trailersTabPage);
            this.tabControl1.Controls.Add(this.discountsTabPage);
            this.tabControl1.Controls.Add(this.spotDiscountsTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Name = "tabControl1";
            // 
            // trailersTabPage
            // 
            this.trailersTabPage.Controls.Add(this.trailersGrid);
            this.trailersTabPage.Controls.Add(this.trailersToolStrip);
            this.trailersTabPage.Text = "Spots";
            this.trailersTabPage.UseVisualStyleBackColor = true;
            this.trailersTabPage.Name = "trailersTabPage";
            // 
            // trailersGrid
            // 
            this.trailersGrid.AllowUserToAddRows = false;
            this.trailersGrid.AllowUserToDeleteRows = false;
            this.trailersGrid.AutoGenerateColumns = false;
            this.trailersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.trailersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.trailerNumberColumn,
            this.trailerTextColumn,
            this.trailerTypeColumn,
            this.trailerDurationColumn,
            this.trailerSpotsCountColumn,
            this.trailerDaysCountColumn,
            this.trailerBroadcastColumn,
            this.trailerPlacementColumn});
            this.trailersGrid.DataSource = this.trailersSource;
            this.trailersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trailersGrid.MultiSelect = false;
            this.trailersGrid.RowHeadersVisible = false;
            this.trailersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.trailersGrid.Name = "trailersGrid";
            this.trailersGrid.SelectionChanged += new System.EventHandler(this.trailersGrid_SelectionChanged);
            this.trailersGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.trailersGrid_CellFormatting);
            this.trailersGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.trailersGrid_CellDoubleClick);
            // 
            // trailerNumberColumn
            // 
            this.trailerNumberColumn.DataPropertyName = "PlanIdentifier";
            this.trailerNumberColumn.HeaderText = "No.";
            this.trailerNumberColumn.ReadOnly = true;
            this.trailerNumberColumn.Width = 50;
            this.trailerNumberColumn.Name = "trailerNumberColumn";
            // 
            // trailerTextColumn
            // 
            this.trailerTextColumn.DataPropertyName = "Text";
            this.trailerTextColumn.HeaderText = "Spot";
            this.trailerTextColumn.ReadOnly = true;
            this.trailerTextColumn.Width = 260;
            this.trailerTextColumn.Name = "trailerTextColumn";
            // 
            // trailerTypeColumn
            // 
            this.trailerTypeColumn.DataPropertyName = "TypeTemplateName";
            this.trailerTypeColumn.HeaderText = "Type";
            this.trailerTypeColumn.ReadOnly = true;
            this.trailerTypeColumn.Width = 120;
            this.trailerTypeColumn.Name = "trailerTypeColumn";
            // 
            // trailerDurationColumn
            // 
            this.trailerDurationColumn.DataPropertyName = "CommonDuration";
            this.trailerDurationColumn.HeaderText = "Duration";
            this.trailerDurationColumn.ReadOnly = true;
            this.trailerDurationColumn.Width = 80;
            this.trailerDurationColumn.Name = "trailerDurationColumn";
            // 
            // trailerSpotsCountColumn
            // 
            this.trailerSpotsCountColumn.DataPropertyName = "SpotsCountExt";
            this.trailerSpotsCountColumn.HeaderText = "Spots";
            this.trailerSpotsCountColumn.ReadOnly = true;
            this.trailerSpotsCountColumn.Width = 70;
            this.trailerSpotsCountColumn.Name = "trailerSpotsCountColumn";
            // 
            // trailerDaysCountColumn
            // 
            this.trailerDaysCountColumn.DataPropertyName = "DaysCount";
            this.trailerDaysCountColumn.HeaderText = "Days";
            this.trailerDaysCountColumn.ReadOnly = true;
            this.trailerDaysCountColumn.Width = 50;
            this.trailerDaysCountColumn.Name = "trailerDaysCountColumn";
            // 
            // trailerBroadcastColumn
            // 
            this.trailerBroadcastColumn.DataPropertyName = "BroadcastName";
            this.trailerBroadcastColumn.HeaderText = "Broadcast";
            this.trailerBroadcastColumn.ReadOnly = true;
            this.trailerBroadcastColumn.Width = 150;
            this.trailerBroadcastColumn.Name = "trailerBroadcastColumn";
            // 
            // trailerPlacementColumn
            // 
            this.trailerPlacementColumn.DataPropertyName = "PlacementMethodName";
            this.trailerPlacementColumn.HeaderText = "Position";
            this.trailerPlacementColumn.ReadOnly = true;
            this.trailerPlacementColumn.Width = 120;
            this.trailerPlacementColumn.Name = "trailerPlacementColumn";
            // 
            // trailersToolStrip
            // 
            this.trailersToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.trailersToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTrailerBtn,
            this.removeTrailerToolStripButton,
            this.changeTrailerToolStripButton,
            this.changeSpotToolStripButton,
            this.createSpotCopyToolStripButton,
            this.playTrailerToolStripButton,
            this.trailersToolStripSeparator1,
            this.spotPositionDropDownButton,
            this.spotDurationDropDownButton,
            this.trailersToolStripSeparator2,
            this.changeBroadcastToolStripButton,
            this.enableBroadcastFilterToolStripButton});
            this.trailersToolStrip.Name = "trailersToolStrip";
            // 
            // addTrailerBtn
            // 
            this.addTrailerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addTrailerBtn.Text = "Add spot";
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
            // changeSpotToolStripButton
            // 
            this.changeSpotToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.changeSpotToolStripButton.Text = "Replace...";
            this.changeSpotToolStripButton.Enabled = false;
            this.changeSpotToolStripButton.Name = "changeSpotToolStripButton";
            this.changeSpotToolStripButton.Click += new System.EventHandler(this.changeSpotToolStripButton_Click);
            // 
            // createSpotCopyToolStripButton
            // 
            this.createSpotCopyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.createSpotCopyToolStripButton.Text = "Copy";
            this.createSpotCopyToolStripButton.Enabled = false;
            this.createSpotCopyToolStripButton.Name = "createSpotCopyToolStripButton";
            this.createSpotCopyToolStripButton.Click += new System.EventHandler(this.OnCreateSpotCopyClick);
            // 
            // playTrailerToolStripButton
            // 
            this.playTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.playTrailerToolStripButton.Text = "Play";
            this.playTrailerToolStripButton.Enabled = false;
            this.playTrailerToolStripButton.Name = "playTrailerToolStripButton";
            this.playTrailerToolStripButton.Click += new System.EventHandler(this.playTrailerToolStripButton_Click);
            // 
            // trailersToolStripSeparator1
            // 
            this.trailersToolStripSeparator1.Name = "trailersToolStripSeparator1";
            // 
            // spotPositionDropDownButton
            // 
            this.spotPositionDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.spotPositionDropDownButton.Text = "Position";
            this.spotPositionDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clockBouncePosMenuItem,
            this.firstPosMenuItem,
            this.secondPosMenuItem,
            this.thirdPosMenuItem,
            this.lastPosMenuItem,
            this.freePosMenuItem});
            this.spotPositionDropDownButton.Name = "spotPositionDropDownButton";
            // 
            // clockBouncePosMenuItem
            // 
            this.clockBouncePosMenuItem.Text = "Clock bound";
            this.clockBouncePosMenuItem.Name = "clockBouncePosMenuItem";
            this.clockBouncePosMenuItem.Click += new System.EventHandler(this.clockBouncePosMenuItem_Click);
            // 
            // firstPosMenuItem
            // 
            this.firstPosMenuItem.Text = "First in block";
            this.firstPosMenuItem.Name = "firstPosMenuItem";
            this.firstPosMenuItem.Click += new System.EventHandler(this.firstPosMenuItem_Click);
            // 
            // secondPosMenuItem
            // 
            this.secondPosMenuItem.Text = "Second in block";
            this.secondPosMenuItem.Name = "secondPosMenuItem";
            this.secondPosMenuItem.Click += new System.EventHandler(this.secondPosMenuItem_Click);
            // 
            // thirdPosMenuItem
            // 
            this.thirdPosMenuItem.Text = "Third in block";
            this.thirdPosMenuItem.Name = "thirdPosMenuItem";
            this.thirdPosMenuItem.Click += new System.EventHandler(this.thirdPosMenuItem_Click);
            // 
            // lastPosMenuItem
            // 
            this.lastPosMenuItem.Text = "Last in block";
            this.lastPosMenuItem.Name = "lastPosMenuItem";
            this.lastPosMenuItem.Click += new System.EventHandler(this.lastPosMenuItem_Click);
            // 
            // freePosMenuItem
            // 
            this.freePosMenuItem.Text = "Free";
            this.freePosMenuItem.Name = "freePosMenuItem";
            this.freePosMenuItem.Click += new System.EventHandler(this.freePosMenuItem_Click);
            // 
            // spotDurationDropDownButton
            // 
            this.spotDurationDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.spotDurationDropDownButton.Text = "Duration";
            this.spotDurationDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plannedDurationMenuItem,
            this.runtimeDurationMenuItem});
            this.spotDurationDropDownButton.Name = "spotDurationDropDownButton";
            // 
            // plannedDurationMenuItem
            // 
            this.plannedDurationMenuItem.Text = "Planned duration";
            this.plannedDurationMenuItem.Name = "plannedDurationMenuItem";
            this.plannedDurationMenuItem.Click += new System.EventHandler(this.plannedDurationMenuItem_Click);
            // 
            // runtimeDurationMenuItem
            // 
            this.runtimeDurationMenuItem.Text = "Runtime duration";
            this.runtimeDurationMenuItem.Name = "runtimeDurationMenuItem";
            this.runtimeDurationMenuItem.Click += new System.EventHandler(this.runtimeDurationMenuItem_Click);
            // 
            // trailersToolStripSeparator2
            // 
            this.trailersToolStripSeparator2.Name = "trailersToolStripSeparator2";
            // 
            // changeBroadcastToolStripButton
            // 
            this.changeBroadcastToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.changeBroadcastToolStripButton.Text = "Broadcast...";
            this.changeBroadcastToolStripButton.Name = "changeBroadcastToolStripButton";
            this.changeBroadcastToolStripButton.Click += new System.EventHandler(this.changeBroadcastToolStripButton_Click);
            // 
            // enableBroadcastFilterToolStripButton
            // 
            this.enableBroadcastFilterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.enableBroadcastFilterToolStripButton.Text = "Broadcast filter";
            this.enableBroadcastFilterToolStripButton.CheckOnClick = true;
            this.enableBroadcastFilterToolStripButton.Name = "enableBroadcastFilterToolStripButton";
            this.enableBroadcastFilterToolStripButton.Click += new System.EventHandler(this.enableBroadcastFilterToolStripButton_Click);
            // 
            // discountsTabPage
            // 
            this.discountsTabPage.Controls.Add(this.discountsGrid);
            this.discountsTabPage.Controls.Add(this.discountsToolStrip);
            this.discountsTabPage.Text = "Discounts";
            this.discountsTabPage.UseVisualStyleBackColor = true;
            this.discountsTabPage.Name = "discountsTabPage";
            // 
            // discountsGrid
            // 
            this.discountsGrid.AllowUserToAddRows = false;
            this.discountsGrid.AllowUserToDeleteRows = false;
            this.discountsGrid.AutoGenerateColumns = false;
            this.discountsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.discountsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.discountNameColumn,
            this.discountTypeColumn,
            this.discountValueColumn,
            this.discountUsedColumn,
            this.discountCombinationColumn,
            this.mediaplanIdColumn});
            this.discountsGrid.DataSource = this.discountsSource;
            this.discountsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.discountsGrid.MultiSelect = false;
            this.discountsGrid.RowHeadersVisible = false;
            this.discountsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.discountsGrid.Name = "discountsGrid";
            this.discountsGrid.SelectionChanged += new System.EventHandler(this.OnDiscountGridSelectionChanged);
            // 
            // discountNameColumn
            // 
            this.discountNameColumn.DataPropertyName = "Name";
            this.discountNameColumn.HeaderText = "Discount";
            this.discountNameColumn.ReadOnly = true;
            this.discountNameColumn.Width = 220;
            this.discountNameColumn.Name = "discountNameColumn";
            // 
            // discountTypeColumn
            // 
            this.discountTypeColumn.DataPropertyName = "DiscountType";
            this.discountTypeColumn.HeaderText = "Type";
            this.discountTypeColumn.ReadOnly = true;
            this.discountTypeColumn.Width = 120;
            this.discountTypeColumn.Name = "discountTypeColumn";
            // 
            // discountValueColumn
            // 
            this.discountValueColumn.DataPropertyName = "Value";
            this.discountValueColumn.HeaderText = "Value";
            this.discountValueColumn.ReadOnly = true;
            this.discountValueColumn.Width = 80;
            this.discountValueColumn.Name = "discountValueColumn";
            // 
            // discountUsedColumn
            // 
            this.discountUsedColumn.DataPropertyName = "UseDiscount";
            this.discountUsedColumn.HeaderText = "Used";
            this.discountUsedColumn.ReadOnly = true;
            this.discountUsedColumn.Width = 60;
            this.discountUsedColumn.Name = "discountUsedColumn";
            // 
            // discountCombinationColumn
            // 
            this.discountCombinationColumn.DataPropertyName = "CombinationType";
            this.discountCombinationColumn.HeaderText = "Combination";
            this.discountCombinationColumn.ReadOnly = true;
            this.discountCombinationColumn.Width = 120;
            this.discountCombinationColumn.Name = "discountCombinationColumn";
            // 
            // mediaplanIdColumn
            // 
            this.mediaplanIdColumn.DataPropertyName = "MediaplanId";
            this.mediaplanIdColumn.HeaderText = "Media plan";
            this.mediaplanIdColumn.ReadOnly = true;
            this.mediaplanIdColumn.Width = 60;
            this.mediaplanIdColumn.Name = "mediaplanIdColumn";
            // 
            // discountsToolStrip
            // 
            this.discountsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.discountsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tariffScaleToolStripLabel,
            this.discountsToolStripSeparator1,
            this.enableDiscountToolStripButton,
            this.editDiscountsToolStripButton,
            this.changeTariffScaleButton,
            this.adjustAmountDiscountButton});
            this.discountsToolStrip.Name = "discountsToolStrip";
            // 
            // tariffScaleToolStripLabel
            // 
            this.tariffScaleToolStripLabel.Text = "Discounts";
            this.tariffScaleToolStripLabel.Name = "tariffScaleToolStripLabel";
            // 
            // discountsToolStripSeparator1
            // 
            this.discountsToolStripSeparator1.Name = "discountsToolStripSeparator1";
            // 
            // enableDiscountToolStripButton
            // 
            this.enableDiscountToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.enableDiscountToolStripButton.Text = "Use";
            this.enableDiscountToolStripButton.Enabled = false;
            this.enableDiscountToolStripButton.Name = "enableDiscountToolStripButton";
            this.enableDiscountToolStripButton.Click += new System.EventHandler(this.enableDiscountToolStripButton_Click);
            // 
            // editDiscountsToolStripButton
            // 
            this.editDiscountsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.editDiscountsToolStripButton.Text = "Edit...";
            this.editDiscountsToolStripButton.Enabled = false;
            this.editDiscountsToolStripButton.Name = "editDiscountsToolStripButton";
            this.editDiscountsToolStripButton.Click += new System.EventHandler(this.OnDiscountEditClick);
            // 
            // changeTariffScaleButton
            // 
            this.changeTariffScaleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.changeTariffScaleButton.Text = "Tariff scale...";
            this.changeTariffScaleButton.Name = "changeTariffScaleButton";
            this.changeTariffScaleButton.Click += new System.EventHandler(this.changeTariffScaleMenuItem_Click);
            // 
            // adjustAmountDiscountButton
            // 
            this.adjustAmountDiscountButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.adjustAmountDiscountButton.Text = "Adjust amount discount...";
            this.adjustAmountDiscountButton.Name = "adjustAmountDiscountButton";
            this.adjustAmountDiscountButton.Click += new System.EventHandler(this.AdjustAmountDiscountButtonClick);
            // 
            // spotDiscountsTabPage
            // 
            this.spotDiscountsTabPage.Controls.Add(this.spotDiscountsGrid);
            this.spotDiscountsTabPage.Text = "Spot discounts";
            this.spotDiscountsTabPage.UseVisualStyleBackColor = true;
            this.spotDiscountsTabPage.Name = "spotDiscountsTabPage";
            // 
            // spotDiscountsGrid
            // 
            this.spotDiscountsGrid.AllowUserToAddRows = false;
            this.spotDiscountsGrid.AllowUserToDeleteRows = false;
            this.spotDiscountsGrid.AutoGenerateColumns = false;
            this.spotDiscountsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.spotDiscountsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.spotDiscountSpotColumn,
            this.spotDiscountNameColumn,
            this.spotDiscountTypeColumn,
            this.spotDiscountValueColumn,
            this.spotDiscountUsedColumn});
            this.spotDiscountsGrid.DataSource = this.spotDiscountsSource;
            this.spotDiscountsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spotDiscountsGrid.MultiSelect = false;
            this.spotDiscountsGrid.RowHeadersVisible = false;
            this.spotDiscountsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.spotDiscountsGrid.Name = "spotDiscountsGrid";
            this.spotDiscountsGrid.DoubleClick += new System.EventHandler(this.OnSetSelectedDiscountForSpot);
            // 
            // spotDiscountSpotColumn
            // 
            this.spotDiscountSpotColumn.DataPropertyName = "SpotName";
            this.spotDiscountSpotColumn.HeaderText = "Spot";
            this.spotDiscountSpotColumn.ReadOnly = true;
            this.spotDiscountSpotColumn.Width = 220;
            this.spotDiscountSpotColumn.Name = "spotDiscountSpotColumn";
            // 
            // spotDiscountNameColumn
            // 
            this.spotDiscountNameColumn.DataPropertyName = "DiscountName";
            this.spotDiscountNameColumn.HeaderText = "Discount";
            this.spotDiscountNameColumn.ReadOnly = true;
            this.spotDiscountNameColumn.Width = 220;
            this.spotDiscountNameColumn.Name = "spotDiscountNameColumn";
            // 
            // spotDiscountTypeColumn
            // 
            this.spotDiscountTypeColumn.DataPropertyName = "DiscountType";
            this.spotDiscountTypeColumn.HeaderText = "Type";
            this.spotDiscountTypeColumn.ReadOnly = true;
            this.spotDiscountTypeColumn.Width = 120;
            this.spotDiscountTypeColumn.Name = "spotDiscountTypeColumn";
            // 
            // spotDiscountValueColumn
            // 
            this.spotDiscountValueColumn.DataPropertyName = "Value";
            this.spotDiscountValueColumn.HeaderText = "Value";
            this.spotDiscountValueColumn.ReadOnly = true;
            this.spotDiscountValueColumn.Width = 80;
            this.spotDiscountValueColumn.Name = "spotDiscountValueColumn";
            // 
            // spotDiscountUsedColumn
            // 
            this.spotDiscountUsedColumn.DataPropertyName = "IsUsedText";
            this.spotDiscountUsedColumn.HeaderText = "Used";
            this.spotDiscountUsedColumn.ReadOnly = true;
            this.spotDiscountUsedColumn.Width = 60;
            this.spotDiscountUsedColumn.Name = "spotDiscountUsedColumn";
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.covenanteeLabel);
            this.headerPanel.Controls.Add(this.covenanteeName);
            this.headerPanel.Controls.Add(this.networkLabel);
            this.headerPanel.Controls.Add(this.networkNameLabel);
            this.headerPanel.Controls.Add(this.mediaplanNameLabel);
            this.headerPanel.Controls.Add(this.mediaplanNameTextBox);
            this.headerPanel.Controls.Add(this.commentLabel);
            this.headerPanel.Controls.Add(this.commentEdit);
            this.headerPanel.Controls.Add(this.menuButton);
            this.headerPanel.Controls.Add(this.SetEditModeButton);
            this.headerPanel.Controls.Add(this.scheduleLabel);
            this.headerPanel.Controls.Add(this.schedulesComboBox);
            this.headerPanel.Controls.Add(this.paymentWayLabel);
            this.headerPanel.Controls.Add(this.paymentWay);
            this.headerPanel.Controls.Add(this.payersLabel);
            this.headerPanel.Controls.Add(this.payersList);
            this.headerPanel.Controls.Add(this.managersLabel);
            this.headerPanel.Controls.Add(this.tb_managers);
            this.headerPanel.Controls.Add(this.bonusCheckBox);
            this.headerPanel.Controls.Add(this.progressControl);
            this.headerPanel.Controls.Add(this.versionSelectionPanel);
            this.headerPanel.Controls.Add(this.positionLinkColorLabel);
            this.headerPanel.Controls.Add(this.PositionLinkColorComboBox);
            this.headerPanel.Controls.Add(this.periodSelectorComboBox);
            this.headerPanel.Controls.Add(this.beginPeriodLabel);
            this.headerPanel.Controls.Add(this.beginPeriodPicker);
            this.headerPanel.Controls.Add(this.endPeriodLabel);
            this.headerPanel.Controls.Add(this.endPeriodPicker);
            this.headerPanel.Controls.Add(this.changePeriodButton);
            this.headerPanel.Controls.Add(this.scrollPeriodBackwardButton);
            this.headerPanel.Controls.Add(this.scrollPeriodForwardButton);
            this.headerPanel.Controls.Add(this.broadcastsLabel);
            this.headerPanel.Controls.Add(this.broadcastsList);
            this.headerPanel.Controls.Add(this.daypartLabel);
            this.headerPanel.Controls.Add(this.selecetedDaypartTextBox);
            this.headerPanel.Controls.Add(this.button1);
            this.headerPanel.Controls.Add(this.resetDaypartButton);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Size = new System.Drawing.Size(1260, 126);
            this.headerPanel.Name = "headerPanel";
            // 
            // covenanteeLabel
            // 
            this.covenanteeLabel.AutoSize = true;
            this.covenanteeLabel.Location = new System.Drawing.Point(6, 9);
            this.covenanteeLabel.Text = "Contractor:";
            this.covenanteeLabel.Name = "covenanteeLabel";
            // 
            // covenanteeName
            // 
            this.covenanteeName.AutoEllipsis = true;
            this.covenanteeName.Location = new System.Drawing.Point(80, 9);
            this.covenanteeName.Size = new System.Drawing.Size(200, 16);
            this.covenanteeName.Name = "covenanteeName";
            // 
            // networkLabel
            // 
            this.networkLabel.AutoSize = true;
            this.networkLabel.Location = new System.Drawing.Point(290, 9);
            this.networkLabel.Text = "Network:";
            this.networkLabel.Name = "networkLabel";
            // 
            // networkNameLabel
            // 
            this.networkNameLabel.AutoEllipsis = true;
            this.networkNameLabel.Location = new System.Drawing.Point(350, 9);
            this.networkNameLabel.Size = new System.Drawing.Size(150, 16);
            this.networkNameLabel.Name = "networkNameLabel";
            // 
            // mediaplanNameLabel
            // 
            this.mediaplanNameLabel.AutoSize = true;
            this.mediaplanNameLabel.Location = new System.Drawing.Point(510, 9);
            this.mediaplanNameLabel.Text = "Name:";
            this.mediaplanNameLabel.Name = "mediaplanNameLabel";
            // 
            // mediaplanNameTextBox
            // 
            this.mediaplanNameTextBox.Location = new System.Drawing.Point(560, 6);
            this.mediaplanNameTextBox.Size = new System.Drawing.Size(220, 20);
            this.mediaplanNameTextBox.Name = "mediaplanNameTextBox";
            // 
            // commentLabel
            // 
            this.commentLabel.AutoSize = true;
            this.commentLabel.Location = new System.Drawing.Point(790, 9);
            this.commentLabel.Text = "Comment:";
            this.commentLabel.Name = "commentLabel";
            // 
            // commentEdit
            // 
            this.commentEdit.Location = new System.Drawing.Point(850, 6);
            this.commentEdit.Size = new System.Drawing.Size(220, 20);
            this.commentEdit.Name = "commentEdit";
            this.commentEdit.DoubleClick += new System.EventHandler(this.OnCommentDoubleClick);
            // 
            // menuButton
            // 
            this.menuButton.Location = new System.Drawing.Point(1080, 5);
            this.menuButton.Size = new System.Drawing.Size(80, 23);
            this.menuButton.Text = "Menu";
            this.menuButton.UseVisualStyleBackColor = true;
            this.menuButton.Name = "menuButton";
            this.menuButton.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // SetEditModeButton
            // 
            this.SetEditModeButton.Location = new System.Drawing.Point(1166, 5);
            this.SetEditModeButton.Size = new System.Drawing.Size(90, 23);
            this.SetEditModeButton.Text = "Edit mode";
            this.SetEditModeButton.UseVisualStyleBackColor = true;
            this.SetEditModeButton.Name = "SetEditModeButton";
            this.SetEditModeButton.Click += new System.EventHandler(this.SetEditMobeButton_Click);
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.AutoSize = true;
            this.scheduleLabel.Location = new System.Drawing.Point(6, 37);
            this.scheduleLabel.Text = "Schedule:";
            this.scheduleLabel.Name = "scheduleLabel";
            // 
            // schedulesComboBox
            // 
            this.schedulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schedulesComboBox.Location = new System.Drawing.Point(80, 34);
            this.schedulesComboBox.Size = new System.Drawing.Size(200, 21);
            this.schedulesComboBox.Name = "schedulesComboBox";
            this.schedulesComboBox.SelectedIndexChanged += new System.EventHandler(this.OnScheduleIndexChanged);
            // 
            // paymentWayLabel
            // 
            this.paymentWayLabel.AutoSize = true;
            this.paymentWayLabel.Location = new System.Drawing.Point(290, 37);
            this.paymentWayLabel.Text = "Payment:";
            this.paymentWayLabel.Name = "paymentWayLabel";
            // 
            // paymentWay
            // 
            this.paymentWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paymentWay.Location = new System.Drawing.Point(350, 34);
            this.paymentWay.Size = new System.Drawing.Size(150, 21);
            this.paymentWay.Name = "paymentWay";
            // 
            // payersLabel
            // 
            this.payersLabel.AutoSize = true;
            this.payersLabel.Location = new System.Drawing.Point(510, 37);
            this.payersLabel.Text = "Payer:";
            this.payersLabel.Name = "payersLabel";
            // 
            // payersList
            // 
            this.payersList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.payersList.Location = new System.Drawing.Point(560, 34);
            this.payersList.Size = new System.Drawing.Size(220, 21);
            this.payersList.Name = "payersList";
            // 
            // managersLabel
            // 
            this.managersLabel.AutoSize = true;
            this.managersLabel.Location = new System.Drawing.Point(790, 37);
            this.managersLabel.Text = "Managers:";
            this.managersLabel.Name = "managersLabel";
            // 
            // tb_managers
            // 
            this.tb_managers.Location = new System.Drawing.Point(850, 33);
            this.tb_managers.Size = new System.Drawing.Size(300, 24);
            this.tb_managers.Name = "tb_managers";
            // 
            // bonusCheckBox
            // 
            this.bonusCheckBox.AutoSize = true;
            this.bonusCheckBox.Location = new System.Drawing.Point(1166, 36);
            this.bonusCheckBox.Text = "Bonus";
            this.bonusCheckBox.Name = "bonusCheckBox";
            this.bonusCheckBox.CheckedChanged += new System.EventHandler(this.bonusCheckBox_CheckedChanged);
            // 
            // progressControl
            // 
            this.progressControl.Location = new System.Drawing.Point(6, 62);
            this.progressControl.Size = new System.Drawing.Size(640, 30);
            this.progressControl.Name = "progressControl";
            // 
            // versionSelectionPanel
            // 
            this.versionSelectionPanel.Controls.Add(this.showVersionsLabel);
            this.versionSelectionPanel.Controls.Add(this.showVersions);
            this.versionSelectionPanel.Location = new System.Drawing.Point(650, 62);
            this.versionSelectionPanel.Size = new System.Drawing.Size(250, 28);
            this.versionSelectionPanel.Name = "versionSelectionPanel";
            // 
            // showVersionsLabel
            // 
            this.showVersionsLabel.AutoSize = true;
            this.showVersionsLabel.Location = new System.Drawing.Point(0, 6);
            this.showVersionsLabel.Text = "Version:";
            this.showVersionsLabel.Name = "showVersionsLabel";
            // 
            // showVersions
            // 
            this.showVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.showVersions.Location = new System.Drawing.Point(60, 3);
            this.showVersions.Size = new System.Drawing.Size(180, 21);
            this.showVersions.Name = "showVersions";
            this.showVersions.SelectedIndexChanged += new System.EventHandler(this.showVersions_SelectedIndexChanged);
            this.showVersions.SelectionChangeCommitted += new System.EventHandler(this.showVersions_SelectionChangeCommitted);
            // 
            // positionLinkColorLabel
            // 
            this.positionLinkColorLabel.AutoSize = true;
            this.positionLinkColorLabel.Location = new System.Drawing.Point(910, 69);
            this.positionLinkColorLabel.Text = "Position colour:";
            this.positionLinkColorLabel.Name = "positionLinkColorLabel";
            // 
            // PositionLinkColorComboBox
            // 
            this.PositionLinkColorComboBox.Location = new System.Drawing.Point(1010, 66);
            this.PositionLinkColorComboBox.Size = new System.Drawing.Size(180, 21);
            this.PositionLinkColorComboBox.Name = "PositionLinkColorComboBox";
            // 
            // periodSelectorComboBox
            // 
            this.periodSelectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodSelectorComboBox.Location = new System.Drawing.Point(6, 98);
            this.periodSelectorComboBox.Size = new System.Drawing.Size(130, 21);
            this.periodSelectorComboBox.Name = "periodSelectorComboBox";
            this.periodSelectorComboBox.SelectedIndexChanged += new System.EventHandler(this.periodSelectorComboBox_SelectedIndexChanged);
            // 
            // beginPeriodLabel
            // 
            this.beginPeriodLabel.AutoSize = true;
            this.beginPeriodLabel.Location = new System.Drawing.Point(142, 101);
            this.beginPeriodLabel.Text = "From:";
            this.beginPeriodLabel.Name = "beginPeriodLabel";
            // 
            // beginPeriodPicker
            // 
            this.beginPeriodPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.beginPeriodPicker.Location = new System.Drawing.Point(180, 98);
            this.beginPeriodPicker.Size = new System.Drawing.Size(100, 20);
            this.beginPeriodPicker.Name = "beginPeriodPicker";
            this.beginPeriodPicker.ValueChanged += new System.EventHandler(this.beginPeriodPicker_ValueChanged);
            // 
            // endPeriodLabel
            // 
            this.endPeriodLabel.AutoSize = true;
            this.endPeriodLabel.Location = new System.Drawing.Point(286, 101);
            this.endPeriodLabel.Text = "To:";
            this.endPeriodLabel.Name = "endPeriodLabel";
            // 
            // endPeriodPicker
            // 
            this.endPeriodPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endPeriodPicker.Location = new System.Drawing.Point(310, 98);
            this.endPeriodPicker.Size = new System.Drawing.Size(100, 20);
            this.endPeriodPicker.Name = "endPeriodPicker";
            // 
            // changePeriodButton
            // 
            this.changePeriodButton.Location = new System.Drawing.Point(416, 97);
            this.changePeriodButton.Size = new System.Drawing.Size(60, 23);
            this.changePeriodButton.Text = "Show";
            this.changePeriodButton.UseVisualStyleBackColor = true;
            this.changePeriodButton.Name = "changePeriodButton";
            this.changePeriodButton.Click += new System.EventHandler(this.changePeriodButton_Click);
            // 
            // scrollPeriodBackwardButton
            // 
            this.scrollPeriodBackwardButton.Location = new System.Drawing.Point(416, 97);
            this.scrollPeriodBackwardButton.Size = new System.Drawing.Size(30, 23);
            this.scrollPeriodBackwardButton.Text = "<";
            this.scrollPeriodBackwardButton.UseVisualStyleBackColor = true;
            this.scrollPeriodBackwardButton.Visible = false;
            this.scrollPeriodBackwardButton.Name = "scrollPeriodBackwardButton";
            this.scrollPeriodBackwardButton.Click += new System.EventHandler(this.scrollPeriodBackwardButton_Click);
            // 
            // scrollPeriodForwardButton
            // 
            this.scrollPeriodForwardButton.Location = new System.Drawing.Point(448, 97);
            this.scrollPeriodForwardButton.Size = new System.Drawing.Size(30, 23);
            this.scrollPeriodForwardButton.Text = ">";
            this.scrollPeriodForwardButton.UseVisualStyleBackColor = true;
            this.scrollPeriodForwardButton.Visible = false;
            this.scrollPeriodForwardButton.Name = "scrollPeriodForwardButton";
            this.scrollPeriodForwardButton.Click += new System.EventHandler(this.scrollPeriodForwardButton_Click);
            // 
            // broadcastsLabel
            // 
            this.broadcastsLabel.AutoSize = true;
            this.broadcastsLabel.Location = new System.Drawing.Point(490, 101);
            this.broadcastsLabel.Text = "Broadcasts:";
            this.broadcastsLabel.Name = "broadcastsLabel";
            // 
            // broadcastsList
            // 
            this.broadcastsList.Location = new System.Drawing.Point(560, 98);
            this.broadcastsList.Size = new System.Drawing.Size(220, 21);
            this.broadcastsList.Name = "broadcastsList";
            // 
            // daypartLabel
            // 
            this.daypartLabel.AutoSize = true;
            this.daypartLabel.Location = new System.Drawing.Point(790, 101);
            this.daypartLabel.Text = "Daypart:";
            this.daypartLabel.Name = "daypartLabel";
            // 
            // selecetedDaypartTextBox
            // 
            this.selecetedDaypartTextBox.Location = new System.Drawing.Point(850, 98);
            this.selecetedDaypartTextBox.Size = new System.Drawing.Size(220, 20);
            this.selecetedDaypartTextBox.ReadOnly = true;
            this.selecetedDaypartTextBox.Name = "selecetedDaypartTextBox";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1074, 97);
            this.button1.Size = new System.Drawing.Size(30, 23);
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // resetDaypartButton
            // 
            this.resetDaypartButton.Location = new System.Drawing.Point(1108, 97);
            this.resetDaypartButton.Size = new System.Drawing.Size(60, 23);
            this.resetDaypartButton.Text = "Reset";
            this.resetDaypartButton.UseVisualStyleBackColor = true;
            this.resetDaypartButton.Enabled = false;
            this.resetDaypartButton.Name = "resetDaypartButton";
            this.resetDaypartButton.Click += new System.EventHandler(this.resetDaypartButton_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.totalPhonogramsTextBoxLabel);
            this.bottomPanel.Controls.Add(this.totalPhonogramsTextBox);
            this.bottomPanel.Controls.Add(this.totalRuntimeTextBoxLabel);
            this.bottomPanel.Controls.Add(this.totalRuntimeTextBox);
            this.bottomPanel.Controls.Add(this.totalCostWithoutDiscoutsTextBoxLabel);
            this.bottomPanel.Controls.Add(this.totalCostWithoutDiscoutsTextBox);
            this.bottomPanel.Controls.Add(this.totalCostWithDiscoutsTextBoxLabel);
            this.bottomPanel.Controls.Add(this.totalCostWithDiscoutsTextBox);
            this.bottomPanel.Controls.Add(this.bonusReleasesCountTextBoxLabel);
            this.bottomPanel.Controls.Add(this.bonusReleasesCountTextBox);
            this.bottomPanel.Controls.Add(this.bonusReleasesCostTextBoxLabel);
            this.bottomPanel.Controls.Add(this.bonusReleasesCostTextBox);
            this.bottomPanel.Controls.Add(this.vatPanel);
            this.bottomPanel.Controls.Add(this.okButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Controls.Add(this.applyButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Size = new System.Drawing.Size(1260, 52);
            this.bottomPanel.Name = "bottomPanel";
            // 
            // totalPhonogramsTextBoxLabel
            // 
            this.totalPhonogramsTextBoxLabel.AutoSize = true;
            this.totalPhonogramsTextBoxLabel.Location = new System.Drawing.Point(6, 4);
            this.totalPhonogramsTextBoxLabel.Text = "Spots";
            this.totalPhonogramsTextBoxLabel.Name = "totalPhonogramsTextBoxLabel";
            // 
            // totalPhonogramsTextBox
            // 
            this.totalPhonogramsTextBox.Location = new System.Drawing.Point(6, 22);
            this.totalPhonogramsTextBox.Size = new System.Drawing.Size(60, 20);
            this.totalPhonogramsTextBox.ReadOnly = true;
            this.totalPhonogramsTextBox.Name = "totalPhonogramsTextBox";
            // 
            // totalRuntimeTextBoxLabel
            // 
            this.totalRuntimeTextBoxLabel.AutoSize = true;
            this.totalRuntimeTextBoxLabel.Location = new System.Drawing.Point(74, 4);
            this.totalRuntimeTextBoxLabel.Text = "Runtime";
            this.totalRuntimeTextBoxLabel.Name = "totalRuntimeTextBoxLabel";
            // 
            // totalRuntimeTextBox
            // 
            this.totalRuntimeTextBox.Location = new System.Drawing.Point(74, 22);
            this.totalRuntimeTextBox.Size = new System.Drawing.Size(80, 20);
            this.totalRuntimeTextBox.ReadOnly = true;
            this.totalRuntimeTextBox.Name = "totalRuntimeTextBox";
            // 
            // totalCostWithoutDiscoutsTextBoxLabel
            // 
            this.totalCostWithoutDiscoutsTextBoxLabel.AutoSize = true;
            this.totalCostWithoutDiscoutsTextBoxLabel.Location = new System.Drawing.Point(162, 4);
            this.totalCostWithoutDiscoutsTextBoxLabel.Text = "Cost";
            this.totalCostWithoutDiscoutsTextBoxLabel.Name = "totalCostWithoutDiscoutsTextBoxLabel";
            // 
            // totalCostWithoutDiscoutsTextBox
            // 
            this.totalCostWithoutDiscoutsTextBox.Location = new System.Drawing.Point(162, 22);
            this.totalCostWithoutDiscoutsTextBox.Size = new System.Drawing.Size(100, 20);
            this.totalCostWithoutDiscoutsTextBox.ReadOnly = true;
            this.totalCostWithoutDiscoutsTextBox.Name = "totalCostWithoutDiscoutsTextBox";
            // 
            // totalCostWithDiscoutsTextBoxLabel
            // 
            this.totalCostWithDiscoutsTextBoxLabel.AutoSize = true;
            this.totalCostWithDiscoutsTextBoxLabel.Location = new System.Drawing.Point(270, 4);
            this.totalCostWithDiscoutsTextBoxLabel.Text = "With discounts";
            this.totalCostWithDiscoutsTextBoxLabel.Name = "totalCostWithDiscoutsTextBoxLabel";
            // 
            // totalCostWithDiscoutsTextBox
            // 
            this.totalCostWithDiscoutsTextBox.Location = new System.Drawing.Point(270, 22);
            this.totalCostWithDiscoutsTextBox.Size = new System.Drawing.Size(100, 20);
            this.totalCostWithDiscoutsTextBox.ReadOnly = true;
            this.totalCostWithDiscoutsTextBox.Name = "totalCostWithDiscoutsTextBox";
            // 
            // bonusReleasesCountTextBoxLabel
            // 
            this.bonusReleasesCountTextBoxLabel.AutoSize = true;
            this.bonusReleasesCountTextBoxLabel.Location = new System.Drawing.Point(378, 4);
            this.bonusReleasesCountTextBoxLabel.Text = "Bonus spots";
            this.bonusReleasesCountTextBoxLabel.Name = "bonusReleasesCountTextBoxLabel";
            // 
            // bonusReleasesCountTextBox
            // 
            this.bonusReleasesCountTextBox.Location = new System.Drawing.Point(378, 22);
            this.bonusReleasesCountTextBox.Size = new System.Drawing.Size(70, 20);
            this.bonusReleasesCountTextBox.ReadOnly = true;
            this.bonusReleasesCountTextBox.Name = "bonusReleasesCountTextBox";
            // 
            // bonusReleasesCostTextBoxLabel
            // 
            this.bonusReleasesCostTextBoxLabel.AutoSize = true;
            this.bonusReleasesCostTextBoxLabel.Location = new System.Drawing.Point(456, 4);
            this.bonusReleasesCostTextBoxLabel.Text = "Bonus cost";
            this.bonusReleasesCostTextBoxLabel.Name = "bonusReleasesCostTextBoxLabel";
            // 
            // bonusReleasesCostTextBox
            // 
            this.bonusReleasesCostTextBox.Location = new System.Drawing.Point(456, 22);
            this.bonusReleasesCostTextBox.Size = new System.Drawing.Size(100, 20);
            this.bonusReleasesCostTextBox.ReadOnly = true;
            this.bonusReleasesCostTextBox.Name = "bonusReleasesCostTextBox";
            // 
            // vatPanel
            // 
            this.vatPanel.Controls.Add(this.withOutVatValueTextBoxLabel);
            this.vatPanel.Controls.Add(this.withOutVatValueTextBox);
            this.vatPanel.Controls.Add(this.withVatValueTextBoxLabel);
            this.vatPanel.Controls.Add(this.withVatValueTextBox);
            this.vatPanel.Location = new System.Drawing.Point(564, 0);
            this.vatPanel.Size = new System.Drawing.Size(220, 48);
            this.vatPanel.Name = "vatPanel";
            // 
            // withOutVatValueTextBoxLabel
            // 
            this.withOutVatValueTextBoxLabel.AutoSize = true;
            this.withOutVatValueTextBoxLabel.Location = new System.Drawing.Point(0, 4);
            this.withOutVatValueTextBoxLabel.Text = "Without VAT";
            this.withOutVatValueTextBoxLabel.Name = "withOutVatValueTextBoxLabel";
            // 
            // withOutVatValueTextBox
            // 
            this.withOutVatValueTextBox.Location = new System.Drawing.Point(0, 22);
            this.withOutVatValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.withOutVatValueTextBox.ReadOnly = true;
            this.withOutVatValueTextBox.Name = "withOutVatValueTextBox";
            // 
            // withVatValueTextBoxLabel
            // 
            this.withVatValueTextBoxLabel.AutoSize = true;
            this.withVatValueTextBoxLabel.Location = new System.Drawing.Point(108, 4);
            this.withVatValueTextBoxLabel.Text = "With VAT";
            this.withVatValueTextBoxLabel.Name = "withVatValueTextBoxLabel";
            // 
            // withVatValueTextBox
            // 
            this.withVatValueTextBox.Location = new System.Drawing.Point(108, 22);
            this.withVatValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.withVatValueTextBox.ReadOnly = true;
            this.withVatValueTextBox.Name = "withVatValueTextBox";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(970, 20);
            this.okButton.Size = new System.Drawing.Size(90, 23);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(1066, 20);
            this.cancelButton.Size = new System.Drawing.Size(90, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(1162, 20);
            this.applyButton.Size = new System.Drawing.Size(90, 23);
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Enabled = false;
            this.applyButton.Name = "applyButton";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // MediaPlanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1260, 800);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.MediaPlanForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MediaPlanForm_FormClosing);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "MediaPlanForm";
            this.vatPanel.ResumeLayout(false);
            this.vatPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.versionSelectionPanel.ResumeLayout(false);
            this.versionSelectionPanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.spotDiscountsTabPage.ResumeLayout(false);
            this.spotDiscountsTabPage.PerformLayout();
            this.discountsTabPage.ResumeLayout(false);
            this.discountsTabPage.PerformLayout();
            this.trailersTabPage.ResumeLayout(false);
            this.trailersTabPage.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.occupationPanel.ResumeLayout(false);
            this.occupationPanel.PerformLayout();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ErrorProvider warningProvider;
        private System.Windows.Forms.BindingSource trailersSource;
        private System.Windows.Forms.BindingSource discountsSource;
        private System.Windows.Forms.BindingSource spotDiscountsSource;
        private System.Windows.Forms.ContextMenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem editCommentMediaPlanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangePhonogramsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private storm.controls.planningGrid.PlanningGrid planningGrid;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private MediaPlanner.Forms.VerticalViewGrid verticalViewGrid;
        private System.Windows.Forms.ListBox conflicts;
        private System.Windows.Forms.FlowLayoutPanel occupationPanel;
        private System.Windows.Forms.CheckBox occupationCalcCheckBox;
        private System.Windows.Forms.RadioButton occupiedSecondsRadioButton;
        private System.Windows.Forms.RadioButton freeSecondsRadioButton;
        private System.Windows.Forms.RadioButton freeStateRadioButton;
        private System.Windows.Forms.ToolStrip gridToolStrip;
        private System.Windows.Forms.ToolStripButton advertisingBlocksBtn;
        private System.Windows.Forms.ToolStripButton musicBlocksBtn;
        private System.Windows.Forms.ToolStripButton newsBlocksBtn;
        private System.Windows.Forms.ToolStripButton showBlocksBtn;
        private System.Windows.Forms.ToolStripButton untypedBlocksBtn;
        private System.Windows.Forms.ToolStripSeparator gridToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton onlyFilledRowsBtn;
        private System.Windows.Forms.ToolStripButton onlyFilledColumnsBtn;
        private System.Windows.Forms.ToolStripSeparator gridToolStripSeparator2;
        private System.Windows.Forms.ToolStripButton showAirButton;
        private System.Windows.Forms.ToolStripButton importExcelButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage trailersTabPage;
        private storm.controls.DataGridViewEx trailersGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerTextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerDurationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerSpotsCountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerDaysCountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerBroadcastColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerPlacementColumn;
        private System.Windows.Forms.ToolStrip trailersToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton addTrailerBtn;
        private System.Windows.Forms.ToolStripButton removeTrailerToolStripButton;
        private System.Windows.Forms.ToolStripButton changeTrailerToolStripButton;
        private System.Windows.Forms.ToolStripButton changeSpotToolStripButton;
        private System.Windows.Forms.ToolStripButton createSpotCopyToolStripButton;
        private System.Windows.Forms.ToolStripButton playTrailerToolStripButton;
        private System.Windows.Forms.ToolStripSeparator trailersToolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton spotPositionDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem clockBouncePosMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firstPosMenuItem;
        private System.Windows.Forms.ToolStripMenuItem secondPosMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thirdPosMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lastPosMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freePosMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton spotDurationDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem plannedDurationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runtimeDurationMenuItem;
        private System.Windows.Forms.ToolStripSeparator trailersToolStripSeparator2;
        private System.Windows.Forms.ToolStripButton changeBroadcastToolStripButton;
        private System.Windows.Forms.ToolStripButton enableBroadcastFilterToolStripButton;
        private System.Windows.Forms.TabPage discountsTabPage;
        private storm.controls.DataGridViewEx discountsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountValueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountUsedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountCombinationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaplanIdColumn;
        private System.Windows.Forms.ToolStrip discountsToolStrip;
        private System.Windows.Forms.ToolStripLabel tariffScaleToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator discountsToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton enableDiscountToolStripButton;
        private System.Windows.Forms.ToolStripButton editDiscountsToolStripButton;
        private System.Windows.Forms.ToolStripButton changeTariffScaleButton;
        private System.Windows.Forms.ToolStripButton adjustAmountDiscountButton;
        private System.Windows.Forms.TabPage spotDiscountsTabPage;
        private storm.controls.DataGridViewEx spotDiscountsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotDiscountSpotColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotDiscountNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotDiscountTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotDiscountValueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotDiscountUsedColumn;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label covenanteeLabel;
        private System.Windows.Forms.Label covenanteeName;
        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.Label networkNameLabel;
        private System.Windows.Forms.Label mediaplanNameLabel;
        private System.Windows.Forms.TextBox mediaplanNameTextBox;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TextBox commentEdit;
        private System.Windows.Forms.Button menuButton;
        private System.Windows.Forms.Button SetEditModeButton;
        private System.Windows.Forms.Label scheduleLabel;
        private System.Windows.Forms.ComboBox schedulesComboBox;
        private System.Windows.Forms.Label paymentWayLabel;
        private System.Windows.Forms.ComboBox paymentWay;
        private System.Windows.Forms.Label payersLabel;
        private System.Windows.Forms.ComboBox payersList;
        private System.Windows.Forms.Label managersLabel;
        private storm.controls.TextBoxWithButton tb_managers;
        private System.Windows.Forms.CheckBox bonusCheckBox;
        private MediaPlanner.Forms.ProgressControl progressControl;
        private System.Windows.Forms.Panel versionSelectionPanel;
        private System.Windows.Forms.Label showVersionsLabel;
        private System.Windows.Forms.ComboBox showVersions;
        private System.Windows.Forms.Label positionLinkColorLabel;
        private storm.controls.ColorComboBoxEx PositionLinkColorComboBox;
        private System.Windows.Forms.ComboBox periodSelectorComboBox;
        private System.Windows.Forms.Label beginPeriodLabel;
        private System.Windows.Forms.DateTimePicker beginPeriodPicker;
        private System.Windows.Forms.Label endPeriodLabel;
        private System.Windows.Forms.DateTimePicker endPeriodPicker;
        private System.Windows.Forms.Button changePeriodButton;
        private System.Windows.Forms.Button scrollPeriodBackwardButton;
        private System.Windows.Forms.Button scrollPeriodForwardButton;
        private System.Windows.Forms.Label broadcastsLabel;
        private storm.controls.CheckedComboBox broadcastsList;
        private System.Windows.Forms.Label daypartLabel;
        private System.Windows.Forms.TextBox selecetedDaypartTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button resetDaypartButton;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Label totalPhonogramsTextBoxLabel;
        private System.Windows.Forms.TextBox totalPhonogramsTextBox;
        private System.Windows.Forms.Label totalRuntimeTextBoxLabel;
        private System.Windows.Forms.TextBox totalRuntimeTextBox;
        private System.Windows.Forms.Label totalCostWithoutDiscoutsTextBoxLabel;
        private System.Windows.Forms.TextBox totalCostWithoutDiscoutsTextBox;
        private System.Windows.Forms.Label totalCostWithDiscoutsTextBoxLabel;
        private System.Windows.Forms.TextBox totalCostWithDiscoutsTextBox;
        private System.Windows.Forms.Label bonusReleasesCountTextBoxLabel;
        private System.Windows.Forms.TextBox bonusReleasesCountTextBox;
        private System.Windows.Forms.Label bonusReleasesCostTextBoxLabel;
        private System.Windows.Forms.TextBox bonusReleasesCostTextBox;
        private System.Windows.Forms.Panel vatPanel;
        private System.Windows.Forms.Label withOutVatValueTextBoxLabel;
        private System.Windows.Forms.TextBox withOutVatValueTextBox;
        private System.Windows.Forms.Label withVatValueTextBoxLabel;
        private System.Windows.Forms.TextBox withVatValueTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button applyButton;
    }
}
