namespace MediaPlanner.Forms
{
    partial class OptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.doubleClickTimer = new System.Windows.Forms.Timer(this.components);
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.FolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.attrSource = new System.Windows.Forms.BindingSource(this.components);
            this.PaymentTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.optionsTabControl = new System.Windows.Forms.TabControl();
            this.optionsListView = new System.Windows.Forms.ListView();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.generalOptionsTabPage = new System.Windows.Forms.TabPage();
            this.currencyNameTextBoxLabel = new System.Windows.Forms.Label();
            this.currencyNameTextBox = new System.Windows.Forms.TextBox();
            this.defaultPhonogramDurationLabel = new System.Windows.Forms.Label();
            this.defaultPhonogramDuration = new System.Windows.Forms.TextBox();
            this.defaultDirectInclusionDurationTextBoxLabel = new System.Windows.Forms.Label();
            this.defaultDirectInclusionDurationTextBox = new System.Windows.Forms.TextBox();
            this.defaultDurationInnerPhonogramTextBoxLabel = new System.Windows.Forms.Label();
            this.defaultDurationInnerPhonogramTextBox = new System.Windows.Forms.TextBox();
            this.defaultPeridDelayForBillTextBoxLabel = new System.Windows.Forms.Label();
            this.defaultPeridDelayForBillTextBox = new System.Windows.Forms.TextBox();
            this.roundPrecissionComboBoxLabel = new System.Windows.Forms.Label();
            this.roundPrecissionComboBox = new System.Windows.Forms.ComboBox();
            this.roundTypePrecissionComboBoxLabel = new System.Windows.Forms.Label();
            this.roundTypePrecissionComboBox = new System.Windows.Forms.ComboBox();
            this.DefaultSpotPositionsComboBoxLabel = new System.Windows.Forms.Label();
            this.DefaultSpotPositionsComboBox = new System.Windows.Forms.ComboBox();
            this.vatEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.vatValueTextBoxLabel = new System.Windows.Forms.Label();
            this.vatValueTextBox = new System.Windows.Forms.TextBox();
            this.MpNameTemplateLabel = new System.Windows.Forms.Label();
            this.MpNameTemplateTextBox = new System.Windows.Forms.TextBox();
            this.MpNameTemplateButton = new System.Windows.Forms.Button();
            this.MpTemplateCounterTextBoxLabel = new System.Windows.Forms.Label();
            this.MpTemplateCounterTextBox = new System.Windows.Forms.TextBox();
            this.BillAutoNameGenerateCheckBox = new System.Windows.Forms.CheckBox();
            this.HideIgniredMediaPlansCheckBox = new System.Windows.Forms.CheckBox();
            this.disableEqualsMpNameСheckBox = new System.Windows.Forms.CheckBox();
            this.simplifiedStateControlСheckBox = new System.Windows.Forms.CheckBox();
            this.simplifiedModeControlСheckBox = new System.Windows.Forms.CheckBox();
            this.MediaplanPeriodBySpotsCheckBox = new System.Windows.Forms.CheckBox();
            this.ExtInfoForOccupationTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.MpNameTemplateContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.templateUserTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateCounterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateCounter2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateCounter3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateCounter4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateCovenanteeNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateTrariffScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateNetworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateDayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateMonthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateMonthNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateYear2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateYear4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templatePeriodMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conflictPage = new System.Windows.Forms.TabPage();
            this.voiceRepeatCheckBox = new System.Windows.Forms.CheckBox();
            this.useStaticSpotsInBlock = new System.Windows.Forms.CheckBox();
            this.oneClientConflictCheck = new System.Windows.Forms.CheckBox();
            this.disallowAddSpotToOverflowBlockCheck = new System.Windows.Forms.CheckBox();
            this.disallowChangeStateToReservedWithOverflowBlockCheck = new System.Windows.Forms.CheckBox();
            this.severalSpotsInBlockListLabel = new System.Windows.Forms.Label();
            this.severalSpotsInBlockList = new System.Windows.Forms.ComboBox();
            this.emptyPhLabelsListLabel = new System.Windows.Forms.Label();
            this.emptyPhLabelsList = new System.Windows.Forms.ComboBox();
            this.controlBlockPhBroadcastsListLabel = new System.Windows.Forms.Label();
            this.controlBlockPhBroadcastsList = new System.Windows.Forms.ComboBox();
            this.controlBlocWithoutBroadcastListLabel = new System.Windows.Forms.Label();
            this.controlBlocWithoutBroadcastList = new System.Windows.Forms.ComboBox();
            this.controlPhWithoutBroadcastListLabel = new System.Windows.Forms.Label();
            this.controlPhWithoutBroadcastList = new System.Windows.Forms.ComboBox();
            this.checkSpotsPositionsListLabel = new System.Windows.Forms.Label();
            this.checkSpotsPositionsList = new System.Windows.Forms.ComboBox();
            this.nonrepeatableIntervalCheckableGroupBox = new storm.controls.CheckableGroupBox();
            this.nonrepeatableIntervalTextBox = new System.Windows.Forms.TextBox();
            this.lengthControlOverflowCheckableGroupBox = new storm.controls.CheckableGroupBox();
            this.lengthControlOverflowTextBox = new System.Windows.Forms.TextBox();
            this.notEmptyBlockOverflowCheckableGroupBox = new storm.controls.CheckableGroupBox();
            this.notEmptyBlockOverflowLenghtTextBox = new System.Windows.Forms.TextBox();
            this.possibleConflictsLabel = new System.Windows.Forms.Label();
            this.dataGridPossibleConflicts = new System.Windows.Forms.DataGridView();
            this.attributesPage = new System.Windows.Forms.TabPage();
            this.radioAttributesRadioButton = new System.Windows.Forms.RadioButton();
            this.jinglesAttributesRadioButton = new System.Windows.Forms.RadioButton();
            this.musicAttributesRadioButton = new System.Windows.Forms.RadioButton();
            this.programAttributesRadioButton = new System.Windows.Forms.RadioButton();
            this.newsAttributesRadioButton = new System.Windows.Forms.RadioButton();
            this.attributesDataGridView = new System.Windows.Forms.DataGridView();
            this.presetsPage = new System.Windows.Forms.TabPage();
            this.NetworksLabel = new System.Windows.Forms.Label();
            this.NetworksList = new System.Windows.Forms.ListBox();
            this.RegionsLabel = new System.Windows.Forms.Label();
            this.RegionsTreeView = new System.Windows.Forms.TreeView();
            this.InsertScheduleBtn = new System.Windows.Forms.Button();
            this.RemoveScheduleBtn = new System.Windows.Forms.Button();
            this.AvailableSchedulesLabel = new System.Windows.Forms.Label();
            this.AvailableSchedules = new System.Windows.Forms.CheckedListBox();
            this.PresetEditContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddRegionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveRegionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusesPage = new System.Windows.Forms.TabPage();
            this.readOnlyStatusesGroupBox = new System.Windows.Forms.GroupBox();
            this.ApprovedForReadingCheckBox = new System.Windows.Forms.CheckBox();
            this.BlockedForReadingCheckBox = new System.Windows.Forms.CheckBox();
            this.ReservedForReadingCheckBox = new System.Windows.Forms.CheckBox();
            this.OnAirForReadingCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceStatusesGroupBox = new System.Windows.Forms.GroupBox();
            this.NoneForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.AgreedForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.ApprovedForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.ReservedForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.OnAirForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.BlockedForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.ClosedForBalanceCheckBox = new System.Windows.Forms.CheckBox();
            this.staticBlocksPage = new System.Windows.Forms.TabPage();
            this.SheduleServiceDataGrid = new System.Windows.Forms.DataGridView();
            this.paymentTypesPage = new System.Windows.Forms.TabPage();
            this.PaymentTypesDataGridView = new System.Windows.Forms.DataGridView();
            this.PaymentTypeColumn = new storm.controls.DataGridViewColoredColumn();
            this.PaymentTypeColorButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ColorTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpotsType = new System.Windows.Forms.TextBox();
            this.AddSpotType = new System.Windows.Forms.Button();
            this.RemoveSpotType = new System.Windows.Forms.Button();
            this.spotTypesPage = new System.Windows.Forms.TabPage();
            this.SpotTypesDataGridView = new System.Windows.Forms.DataGridView();
            this.addSpotTypeButton = new System.Windows.Forms.Button();
            this.editSpotTypeButton = new System.Windows.Forms.Button();
            this.removeSpotTypeButton = new System.Windows.Forms.Button();
            this.reportsPage = new System.Windows.Forms.TabPage();
            this.reportTemplatesGrid = new System.Windows.Forms.DataGridView();
            this.reportTemplateActiveColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.reportTemplateApplicationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportTemplateNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AddNewReport = new System.Windows.Forms.Button();
            this.EditReportButton = new System.Windows.Forms.Button();
            this.RemoveReport = new System.Windows.Forms.Button();
            this.reportProcessorTypeLabel = new System.Windows.Forms.Label();
            this.reportProcessorTypeComboBox = new System.Windows.Forms.ComboBox();
            this.xsltTemplatePanel = new System.Windows.Forms.Panel();
            this.pasteClipboardButton = new System.Windows.Forms.Button();
            this.pasteFileButton = new System.Windows.Forms.Button();
            this.xsltTemplateTextBox = new System.Windows.Forms.TextBox();
            this.externalProcessorPanel = new System.Windows.Forms.Panel();
            this.selectedExternalProcessorLabel = new System.Windows.Forms.Label();
            this.selectedExternalProcessorComboBox = new System.Windows.Forms.ComboBox();
            this.reportSaveParamsPage = new System.Windows.Forms.TabPage();
            this.ReportCatalogLabel = new System.Windows.Forms.Label();
            this.ReportCatalogTextBox = new System.Windows.Forms.TextBox();
            this.SelectCatalogButton = new System.Windows.Forms.Button();
            this.openReportCheckBox = new System.Windows.Forms.CheckBox();
            this.reportSaveTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.createNewReportRadioButton = new System.Windows.Forms.RadioButton();
            this.overrideReportRadioButton = new System.Windows.Forms.RadioButton();
            this.askReportRadioButton = new System.Windows.Forms.RadioButton();
            this.colorsPage = new System.Windows.Forms.TabPage();
            this.elementsListBox = new System.Windows.Forms.ListBox();
            this.foreColorLabel = new System.Windows.Forms.Label();
            this.foreColorComboBox = new storm.controls.ColorComboBox();
            this.customForeColorButton = new System.Windows.Forms.Button();
            this.backColorLabel = new System.Windows.Forms.Label();
            this.backColorComboBox = new storm.controls.ColorComboBox();
            this.customBackColorButton = new System.Windows.Forms.Button();
            this.fontGroupBox = new System.Windows.Forms.GroupBox();
            this.boldCheckBox = new System.Windows.Forms.CheckBox();
            this.italicCheckBox = new System.Windows.Forms.CheckBox();
            this.underlineCheckBox = new System.Windows.Forms.CheckBox();
            this.useDefaultsButton = new System.Windows.Forms.Button();
            this.mousePage = new System.Windows.Forms.TabPage();
            this.mouseActionsListBox = new System.Windows.Forms.ListBox();
            this.mouseClicksListBox = new System.Windows.Forms.ListBox();
            this.removeMouseClickButton = new System.Windows.Forms.Button();
            this.clickSensorLabel = new System.Windows.Forms.Label();
            this.keyboardPage = new System.Windows.Forms.TabPage();
            this.ShortcutsDataGrid = new System.Windows.Forms.DataGridView();
            this.logbookPage = new System.Windows.Forms.TabPage();
            this.EnableLogWriter = new System.Windows.Forms.CheckBox();
            this.CacheBookPathLabel = new System.Windows.Forms.Label();
            this.CacheBookPath = new System.Windows.Forms.TextBox();
            this.SetLogPathBtn = new System.Windows.Forms.Button();
            this.ActionsDataGrid = new System.Windows.Forms.DataGridView();
            this.viewPage = new System.Windows.Forms.TabPage();
            this.SpotsViewStyleListLabel = new System.Windows.Forms.Label();
            this.SpotsViewStyleList = new System.Windows.Forms.ComboBox();
            this.HorizontalGridScaleLabel = new System.Windows.Forms.Label();
            this.HorizontalGridScale = new System.Windows.Forms.NumericUpDown();
            this.FillingProgressEnabled = new System.Windows.Forms.CheckBox();
            this.FillingProgressScaleLabel = new System.Windows.Forms.Label();
            this.FillingProgressScale = new System.Windows.Forms.NumericUpDown();
            this.importExcelTabPage = new System.Windows.Forms.TabPage();
            this.startCellAddressTextBoxLabel = new System.Windows.Forms.Label();
            this.startCellAddressTextBox = new System.Windows.Forms.TextBox();
            this.selectSheetToImportCheckBox = new System.Windows.Forms.CheckBox();
            this.optionsTabControl.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.generalOptionsTabPage.SuspendLayout();
            this.conflictPage.SuspendLayout();
            this.nonrepeatableIntervalCheckableGroupBox.SuspendLayout();
            this.lengthControlOverflowCheckableGroupBox.SuspendLayout();
            this.notEmptyBlockOverflowCheckableGroupBox.SuspendLayout();
            this.attributesPage.SuspendLayout();
            this.presetsPage.SuspendLayout();
            this.statusesPage.SuspendLayout();
            this.readOnlyStatusesGroupBox.SuspendLayout();
            this.balanceStatusesGroupBox.SuspendLayout();
            this.staticBlocksPage.SuspendLayout();
            this.paymentTypesPage.SuspendLayout();
            this.spotTypesPage.SuspendLayout();
            this.reportsPage.SuspendLayout();
            this.xsltTemplatePanel.SuspendLayout();
            this.externalProcessorPanel.SuspendLayout();
            this.reportSaveParamsPage.SuspendLayout();
            this.reportSaveTypeGroupBox.SuspendLayout();
            this.colorsPage.SuspendLayout();
            this.fontGroupBox.SuspendLayout();
            this.mousePage.SuspendLayout();
            this.keyboardPage.SuspendLayout();
            this.logbookPage.SuspendLayout();
            this.viewPage.SuspendLayout();
            this.importExcelTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // doubleClickTimer
            // 
            this.doubleClickTimer.Tick += new System.EventHandler(this.doubleClickTimer_Tick);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // openFileDialog
            // 
            // 
            // FolderBrowser
            // 
            // 
            // attrSource
            // 
            // 
            // PaymentTypesBindingSource
            // 
            // 
            // optionsTabControl
            // 
            this.optionsTabControl.Controls.Add(this.generalOptionsTabPage);
            this.optionsTabControl.Controls.Add(this.conflictPage);
            this.optionsTabControl.Controls.Add(this.attributesPage);
            this.optionsTabControl.Controls.Add(this.presetsPage);
            this.optionsTabControl.Controls.Add(this.statusesPage);
            this.optionsTabControl.Controls.Add(this.staticBlocksPage);
            this.optionsTabControl.Controls.Add(this.paymentTypesPage);
            this.optionsTabControl.Controls.Add(this.spotTypesPage);
            this.optionsTabControl.Controls.Add(this.reportsPage);
            this.optionsTabControl.Controls.Add(this.reportSaveParamsPage);
            this.optionsTabControl.Controls.Add(this.colorsPage);
            this.optionsTabControl.Controls.Add(this.mousePage);
            this.optionsTabControl.Controls.Add(this.keyboardPage);
            this.optionsTabControl.Controls.Add(this.logbookPage);
            this.optionsTabControl.Controls.Add(this.viewPage);
            this.optionsTabControl.Controls.Add(this.importExcelTabPage);
            this.optionsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTabControl.SelectedIndex = 0;
            this.optionsTabControl.Name = "optionsTabControl";
            // 
            // optionsListView
            // 
            this.optionsListView.Dock = System.Windows.Forms.DockStyle.Left;
            this.optionsListView.HideSelection = false;
            this.optionsListView.MultiSelect = false;
            this.optionsListView.Size = new System.Drawing.Size(190, 500);
            this.optionsListView.UseCompatibleStateImageBehavior = false;
            this.optionsListView.View = System.Windows.Forms.View.List;
            this.optionsListView.Name = "optionsListView";
            this.optionsListView.SelectedIndexChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.okButton);
            this.buttonsPanel.Controls.Add(this.cancelButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Size = new System.Drawing.Size(860, 40);
            this.buttonsPanel.Name = "buttonsPanel";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(660, 8);
            this.okButton.Size = new System.Drawing.Size(90, 23);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(758, 8);
            this.cancelButton.Size = new System.Drawing.Size(90, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // generalOptionsTabPage
            // 
            this.generalOptionsTabPage.Controls.Add(this.currencyNameTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.currencyNameTextBox);
            this.generalOptionsTabPage.Controls.Add(this.defaultPhonogramDurationLabel);
            this.generalOptionsTabPage.Controls.Add(this.defaultPhonogramDuration);
            this.generalOptionsTabPage.Controls.Add(this.defaultDirectInclusionDurationTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.defaultDirectInclusionDurationTextBox);
            this.generalOptionsTabPage.Controls.Add(this.defaultDurationInnerPhonogramTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.defaultDurationInnerPhonogramTextBox);
            this.generalOptionsTabPage.Controls.Add(this.defaultPeridDelayForBillTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.defaultPeridDelayForBillTextBox);
            this.generalOptionsTabPage.Controls.Add(this.roundPrecissionComboBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.roundPrecissionComboBox);
            this.generalOptionsTabPage.Controls.Add(this.roundTypePrecissionComboBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.roundTypePrecissionComboBox);
            this.generalOptionsTabPage.Controls.Add(this.DefaultSpotPositionsComboBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.DefaultSpotPositionsComboBox);
            this.generalOptionsTabPage.Controls.Add(this.vatEnableCheckBox);
            this.generalOptionsTabPage.Controls.Add(this.vatValueTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.vatValueTextBox);
            this.generalOptionsTabPage.Controls.Add(this.MpNameTemplateLabel);
            this.generalOptionsTabPage.Controls.Add(this.MpNameTemplateTextBox);
            this.generalOptionsTabPage.Controls.Add(this.MpNameTemplateButton);
            this.generalOptionsTabPage.Controls.Add(this.MpTemplateCounterTextBoxLabel);
            this.generalOptionsTabPage.Controls.Add(this.MpTemplateCounterTextBox);
            this.generalOptionsTabPage.Controls.Add(this.BillAutoNameGenerateCheckBox);
            this.generalOptionsTabPage.Controls.Add(this.HideIgniredMediaPlansCheckBox);
            this.generalOptionsTabPage.Controls.Add(this.disableEqualsMpNameСheckBox);
            this.generalOptionsTabPage.Controls.Add(this.simplifiedStateControlСheckBox);
            this.generalOptionsTabPage.Controls.Add(this.simplifiedModeControlСheckBox);
            this.generalOptionsTabPage.Controls.Add(this.MediaplanPeriodBySpotsCheckBox);
            this.generalOptionsTabPage.Controls.Add(this.ExtInfoForOccupationTimeCheckBox);
            this.generalOptionsTabPage.AutoScroll = true;
            this.generalOptionsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.generalOptionsTabPage.Text = "General";
            this.generalOptionsTabPage.UseVisualStyleBackColor = true;
            this.generalOptionsTabPage.Name = "generalOptionsTabPage";
            // 
            // currencyNameTextBoxLabel
            // 
            this.currencyNameTextBoxLabel.AutoSize = true;
            this.currencyNameTextBoxLabel.Location = new System.Drawing.Point(8, 11);
            this.currencyNameTextBoxLabel.Text = "Currency name:";
            this.currencyNameTextBoxLabel.Name = "currencyNameTextBoxLabel";
            // 
            // currencyNameTextBox
            // 
            this.currencyNameTextBox.Location = new System.Drawing.Point(268, 8);
            this.currencyNameTextBox.Size = new System.Drawing.Size(120, 21);
            this.currencyNameTextBox.Name = "currencyNameTextBox";
            // 
            // defaultPhonogramDurationLabel
            // 
            this.defaultPhonogramDurationLabel.AutoSize = true;
            this.defaultPhonogramDurationLabel.Location = new System.Drawing.Point(8, 38);
            this.defaultPhonogramDurationLabel.Text = "Default spot duration, s:";
            this.defaultPhonogramDurationLabel.Name = "defaultPhonogramDurationLabel";
            // 
            // defaultPhonogramDuration
            // 
            this.defaultPhonogramDuration.Location = new System.Drawing.Point(268, 35);
            this.defaultPhonogramDuration.Size = new System.Drawing.Size(80, 21);
            this.defaultPhonogramDuration.Name = "defaultPhonogramDuration";
            // 
            // defaultDirectInclusionDurationTextBoxLabel
            // 
            this.defaultDirectInclusionDurationTextBoxLabel.AutoSize = true;
            this.defaultDirectInclusionDurationTextBoxLabel.Location = new System.Drawing.Point(8, 65);
            this.defaultDirectInclusionDurationTextBoxLabel.Text = "Default direct inclusion duration, s:";
            this.defaultDirectInclusionDurationTextBoxLabel.Name = "defaultDirectInclusionDurationTextBoxLabel";
            // 
            // defaultDirectInclusionDurationTextBox
            // 
            this.defaultDirectInclusionDurationTextBox.Location = new System.Drawing.Point(268, 62);
            this.defaultDirectInclusionDurationTextBox.Size = new System.Drawing.Size(80, 21);
            this.defaultDirectInclusionDurationTextBox.Name = "defaultDirectInclusionDurationTextBox";
            // 
            // defaultDurationInnerPhonogramTextBoxLabel
            // 
            this.defaultDurationInnerPhonogramTextBoxLabel.AutoSize = true;
            this.defaultDurationInnerPhonogramTextBoxLabel.Location = new System.Drawing.Point(8, 92);
            this.defaultDurationInnerPhonogramTextBoxLabel.Text = "Default inner spot duration, s:";
            this.defaultDurationInnerPhonogramTextBoxLabel.Name = "defaultDurationInnerPhonogramTextBoxLabel";
            // 
            // defaultDurationInnerPhonogramTextBox
            // 
            this.defaultDurationInnerPhonogramTextBox.Location = new System.Drawing.Point(268, 89);
            this.defaultDurationInnerPhonogramTextBox.Size = new System.Drawing.Size(80, 21);
            this.defaultDurationInnerPhonogramTextBox.Name = "defaultDurationInnerPhonogramTextBox";
            // 
            // defaultPeridDelayForBillTextBoxLabel
            // 
            this.defaultPeridDelayForBillTextBoxLabel.AutoSize = true;
            this.defaultPeridDelayForBillTextBoxLabel.Location = new System.Drawing.Point(8, 119);
            this.defaultPeridDelayForBillTextBoxLabel.Text = "Payment delay for bills, days:";
            this.defaultPeridDelayForBillTextBoxLabel.Name = "defaultPeridDelayForBillTextBoxLabel";
            // 
            // defaultPeridDelayForBillTextBox
            // 
            this.defaultPeridDelayForBillTextBox.Location = new System.Drawing.Point(268, 116);
            this.defaultPeridDelayForBillTextBox.Size = new System.Drawing.Size(80, 21);
            this.defaultPeridDelayForBillTextBox.Name = "defaultPeridDelayForBillTextBox";
            // 
            // roundPrecissionComboBoxLabel
            // 
            this.roundPrecissionComboBoxLabel.AutoSize = true;
            this.roundPrecissionComboBoxLabel.Location = new System.Drawing.Point(8, 146);
            this.roundPrecissionComboBoxLabel.Text = "Round to decimal places:";
            this.roundPrecissionComboBoxLabel.Name = "roundPrecissionComboBoxLabel";
            // 
            // roundPrecissionComboBox
            // 
            this.roundPrecissionComboBox.Location = new System.Drawing.Point(268, 143);
            this.roundPrecissionComboBox.Size = new System.Drawing.Size(80, 21);
            this.roundPrecissionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.roundPrecissionComboBox.Items.AddRange(new object[] {"0", "1", "2", "3", "4"});
            this.roundPrecissionComboBox.Name = "roundPrecissionComboBox";
            // 
            // roundTypePrecissionComboBoxLabel
            // 
            this.roundTypePrecissionComboBoxLabel.AutoSize = true;
            this.roundTypePrecissionComboBoxLabel.Location = new System.Drawing.Point(8, 173);
            this.roundTypePrecissionComboBoxLabel.Text = "Rounding:";
            this.roundTypePrecissionComboBoxLabel.Name = "roundTypePrecissionComboBoxLabel";
            // 
            // roundTypePrecissionComboBox
            // 
            this.roundTypePrecissionComboBox.Location = new System.Drawing.Point(268, 170);
            this.roundTypePrecissionComboBox.Size = new System.Drawing.Size(160, 21);
            this.roundTypePrecissionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.roundTypePrecissionComboBox.Items.AddRange(new object[] {"Mathematical", "Banking"});
            this.roundTypePrecissionComboBox.Name = "roundTypePrecissionComboBox";
            // 
            // DefaultSpotPositionsComboBoxLabel
            // 
            this.DefaultSpotPositionsComboBoxLabel.AutoSize = true;
            this.DefaultSpotPositionsComboBoxLabel.Location = new System.Drawing.Point(8, 200);
            this.DefaultSpotPositionsComboBoxLabel.Text = "Default spot position:";
            this.DefaultSpotPositionsComboBoxLabel.Name = "DefaultSpotPositionsComboBoxLabel";
            // 
            // DefaultSpotPositionsComboBox
            // 
            this.DefaultSpotPositionsComboBox.Location = new System.Drawing.Point(268, 197);
            this.DefaultSpotPositionsComboBox.Size = new System.Drawing.Size(160, 21);
            this.DefaultSpotPositionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DefaultSpotPositionsComboBox.Name = "DefaultSpotPositionsComboBox";
            // 
            // vatEnableCheckBox
            // 
            this.vatEnableCheckBox.AutoSize = true;
            this.vatEnableCheckBox.Location = new System.Drawing.Point(8, 224);
            this.vatEnableCheckBox.Text = "Calculate VAT";
            this.vatEnableCheckBox.Name = "vatEnableCheckBox";
            this.vatEnableCheckBox.CheckedChanged += new System.EventHandler(this.OnVatEnabled);
            // 
            // vatValueTextBoxLabel
            // 
            this.vatValueTextBoxLabel.AutoSize = true;
            this.vatValueTextBoxLabel.Location = new System.Drawing.Point(8, 251);
            this.vatValueTextBoxLabel.Text = "VAT, %:";
            this.vatValueTextBoxLabel.Name = "vatValueTextBoxLabel";
            // 
            // vatValueTextBox
            // 
            this.vatValueTextBox.Location = new System.Drawing.Point(268, 248);
            this.vatValueTextBox.Size = new System.Drawing.Size(80, 21);
            this.vatValueTextBox.Name = "vatValueTextBox";
            // 
            // MpNameTemplateLabel
            // 
            this.MpNameTemplateLabel.AutoSize = true;
            this.MpNameTemplateLabel.Location = new System.Drawing.Point(8, 278);
            this.MpNameTemplateLabel.Text = "Media plan name template:";
            this.MpNameTemplateLabel.Name = "MpNameTemplateLabel";
            // 
            // MpNameTemplateTextBox
            // 
            this.MpNameTemplateTextBox.Location = new System.Drawing.Point(268, 275);
            this.MpNameTemplateTextBox.Size = new System.Drawing.Size(260, 21);
            this.MpNameTemplateTextBox.Name = "MpNameTemplateTextBox";
            // 
            // MpNameTemplateButton
            // 
            this.MpNameTemplateButton.Location = new System.Drawing.Point(532, 274);
            this.MpNameTemplateButton.Size = new System.Drawing.Size(30, 23);
            this.MpNameTemplateButton.Text = "...";
            this.MpNameTemplateButton.UseVisualStyleBackColor = true;
            this.MpNameTemplateButton.Name = "MpNameTemplateButton";
            this.MpNameTemplateButton.Click += new System.EventHandler(this.MpNameTemplateButton_Click);
            // 
            // MpTemplateCounterTextBoxLabel
            // 
            this.MpTemplateCounterTextBoxLabel.AutoSize = true;
            this.MpTemplateCounterTextBoxLabel.Location = new System.Drawing.Point(8, 305);
            this.MpTemplateCounterTextBoxLabel.Text = "Name template counter:";
            this.MpTemplateCounterTextBoxLabel.Name = "MpTemplateCounterTextBoxLabel";
            // 
            // MpTemplateCounterTextBox
            // 
            this.MpTemplateCounterTextBox.Location = new System.Drawing.Point(268, 302);
            this.MpTemplateCounterTextBox.Size = new System.Drawing.Size(80, 21);
            this.MpTemplateCounterTextBox.ReadOnly = true;
            this.MpTemplateCounterTextBox.Name = "MpTemplateCounterTextBox";
            // 
            // BillAutoNameGenerateCheckBox
            // 
            this.BillAutoNameGenerateCheckBox.AutoSize = true;
            this.BillAutoNameGenerateCheckBox.Location = new System.Drawing.Point(8, 329);
            this.BillAutoNameGenerateCheckBox.Text = "Generate bill names automatically";
            this.BillAutoNameGenerateCheckBox.Name = "BillAutoNameGenerateCheckBox";
            // 
            // HideIgniredMediaPlansCheckBox
            // 
            this.HideIgniredMediaPlansCheckBox.AutoSize = true;
            this.HideIgniredMediaPlansCheckBox.Location = new System.Drawing.Point(8, 353);
            this.HideIgniredMediaPlansCheckBox.Text = "Hide ignored media plans";
            this.HideIgniredMediaPlansCheckBox.Name = "HideIgniredMediaPlansCheckBox";
            // 
            // disableEqualsMpNameСheckBox
            // 
            this.disableEqualsMpNameСheckBox.AutoSize = true;
            this.disableEqualsMpNameСheckBox.Location = new System.Drawing.Point(8, 377);
            this.disableEqualsMpNameСheckBox.Text = "Disallow media plans with the same name";
            this.disableEqualsMpNameСheckBox.Name = "disableEqualsMpNameСheckBox";
            // 
            // simplifiedStateControlСheckBox
            // 
            this.simplifiedStateControlСheckBox.AutoSize = true;
            this.simplifiedStateControlСheckBox.Location = new System.Drawing.Point(8, 401);
            this.simplifiedStateControlСheckBox.Text = "Simplified media plan state control";
            this.simplifiedStateControlСheckBox.Name = "simplifiedStateControlСheckBox";
            // 
            // simplifiedModeControlСheckBox
            // 
            this.simplifiedModeControlСheckBox.AutoSize = true;
            this.simplifiedModeControlСheckBox.Location = new System.Drawing.Point(8, 425);
            this.simplifiedModeControlСheckBox.Text = "Simplified media plan mode control";
            this.simplifiedModeControlСheckBox.Name = "simplifiedModeControlСheckBox";
            // 
            // MediaplanPeriodBySpotsCheckBox
            // 
            this.MediaplanPeriodBySpotsCheckBox.AutoSize = true;
            this.MediaplanPeriodBySpotsCheckBox.Location = new System.Drawing.Point(8, 449);
            this.MediaplanPeriodBySpotsCheckBox.Text = "Media plan period by spot positions";
            this.MediaplanPeriodBySpotsCheckBox.Name = "MediaplanPeriodBySpotsCheckBox";
            // 
            // ExtInfoForOccupationTimeCheckBox
            // 
            this.ExtInfoForOccupationTimeCheckBox.AutoSize = true;
            this.ExtInfoForOccupationTimeCheckBox.Location = new System.Drawing.Point(8, 473);
            this.ExtInfoForOccupationTimeCheckBox.Text = "Extended occupation time information";
            this.ExtInfoForOccupationTimeCheckBox.Name = "ExtInfoForOccupationTimeCheckBox";
            // 
            // MpNameTemplateContextMenuStrip
            // 
            this.MpNameTemplateContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.templateUserTextMenuItem,
            this.templateCounterMenuItem,
            this.templateCounter2MenuItem,
            this.templateCounter3MenuItem,
            this.templateCounter4MenuItem,
            this.templateCovenanteeNameMenuItem,
            this.templateTrariffScaleMenuItem,
            this.templateNetworkMenuItem,
            this.templateDayMenuItem,
            this.templateMonthMenuItem,
            this.templateMonthNameMenuItem,
            this.templateYear2MenuItem,
            this.templateYear4MenuItem,
            this.templatePeriodMenuItem});
            // 
            // templateUserTextMenuItem
            // 
            this.templateUserTextMenuItem.Text = "User text";
            this.templateUserTextMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.USER_TEXT_TEMPLATE;
            this.templateUserTextMenuItem.Name = "templateUserTextMenuItem";
            this.templateUserTextMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateCounterMenuItem
            // 
            this.templateCounterMenuItem.Text = "Counter";
            this.templateCounterMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.COUNTER_TEMPLATE;
            this.templateCounterMenuItem.Name = "templateCounterMenuItem";
            this.templateCounterMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateCounter2MenuItem
            // 
            this.templateCounter2MenuItem.Text = "Counter, 2 digits";
            this.templateCounter2MenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.COUNTER2_TEMPLATE;
            this.templateCounter2MenuItem.Name = "templateCounter2MenuItem";
            this.templateCounter2MenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateCounter3MenuItem
            // 
            this.templateCounter3MenuItem.Text = "Counter, 3 digits";
            this.templateCounter3MenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.COUNTER3_TEMPLATE;
            this.templateCounter3MenuItem.Name = "templateCounter3MenuItem";
            this.templateCounter3MenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateCounter4MenuItem
            // 
            this.templateCounter4MenuItem.Text = "Counter, 4 digits";
            this.templateCounter4MenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.COUNTER4_TEMPLATE;
            this.templateCounter4MenuItem.Name = "templateCounter4MenuItem";
            this.templateCounter4MenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateCovenanteeNameMenuItem
            // 
            this.templateCovenanteeNameMenuItem.Text = "Contractor name";
            this.templateCovenanteeNameMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.COVENANTEE_NAME_TEMPLATE;
            this.templateCovenanteeNameMenuItem.Name = "templateCovenanteeNameMenuItem";
            this.templateCovenanteeNameMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateTrariffScaleMenuItem
            // 
            this.templateTrariffScaleMenuItem.Text = "Tariff scale name";
            this.templateTrariffScaleMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.TRARIFF_SCALE_TEMPLATE;
            this.templateTrariffScaleMenuItem.Name = "templateTrariffScaleMenuItem";
            this.templateTrariffScaleMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateNetworkMenuItem
            // 
            this.templateNetworkMenuItem.Text = "Network";
            this.templateNetworkMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.NETWORK_TEMPLATE;
            this.templateNetworkMenuItem.Name = "templateNetworkMenuItem";
            this.templateNetworkMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateDayMenuItem
            // 
            this.templateDayMenuItem.Text = "Day";
            this.templateDayMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.DAY_TEMPLATE;
            this.templateDayMenuItem.Name = "templateDayMenuItem";
            this.templateDayMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateMonthMenuItem
            // 
            this.templateMonthMenuItem.Text = "Month";
            this.templateMonthMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.MONTH_TEMPLATE;
            this.templateMonthMenuItem.Name = "templateMonthMenuItem";
            this.templateMonthMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateMonthNameMenuItem
            // 
            this.templateMonthNameMenuItem.Text = "Month name";
            this.templateMonthNameMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.MONTH_NAME_TEMPLATE;
            this.templateMonthNameMenuItem.Name = "templateMonthNameMenuItem";
            this.templateMonthNameMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateYear2MenuItem
            // 
            this.templateYear2MenuItem.Text = "Year, 2 digits";
            this.templateYear2MenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.YEAR2_TEMPLATE;
            this.templateYear2MenuItem.Name = "templateYear2MenuItem";
            this.templateYear2MenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templateYear4MenuItem
            // 
            this.templateYear4MenuItem.Text = "Year, 4 digits";
            this.templateYear4MenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.YEAR4_TEMPLATE;
            this.templateYear4MenuItem.Name = "templateYear4MenuItem";
            this.templateYear4MenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // templatePeriodMenuItem
            // 
            this.templatePeriodMenuItem.Text = "Period";
            this.templatePeriodMenuItem.Tag = MediaPlanner.ObjectModel.MediaPlan.PERIOD_TEMPLATE;
            this.templatePeriodMenuItem.Name = "templatePeriodMenuItem";
            this.templatePeriodMenuItem.Click += new System.EventHandler(this.MpNameTemplateMenuItem_Click);
            // 
            // conflictPage
            // 
            this.conflictPage.Controls.Add(this.voiceRepeatCheckBox);
            this.conflictPage.Controls.Add(this.useStaticSpotsInBlock);
            this.conflictPage.Controls.Add(this.oneClientConflictCheck);
            this.conflictPage.Controls.Add(this.disallowAddSpotToOverflowBlockCheck);
            this.conflictPage.Controls.Add(this.disallowChangeStateToReservedWithOverflowBlockCheck);
            this.conflictPage.Controls.Add(this.severalSpotsInBlockListLabel);
            this.conflictPage.Controls.Add(this.severalSpotsInBlockList);
            this.conflictPage.Controls.Add(this.emptyPhLabelsListLabel);
            this.conflictPage.Controls.Add(this.emptyPhLabelsList);
            this.conflictPage.Controls.Add(this.controlBlockPhBroadcastsListLabel);
            this.conflictPage.Controls.Add(this.controlBlockPhBroadcastsList);
            this.conflictPage.Controls.Add(this.controlBlocWithoutBroadcastListLabel);
            this.conflictPage.Controls.Add(this.controlBlocWithoutBroadcastList);
            this.conflictPage.Controls.Add(this.controlPhWithoutBroadcastListLabel);
            this.conflictPage.Controls.Add(this.controlPhWithoutBroadcastList);
            this.conflictPage.Controls.Add(this.checkSpotsPositionsListLabel);
            this.conflictPage.Controls.Add(this.checkSpotsPositionsList);
            this.conflictPage.Controls.Add(this.nonrepeatableIntervalCheckableGroupBox);
            this.conflictPage.Controls.Add(this.lengthControlOverflowCheckableGroupBox);
            this.conflictPage.Controls.Add(this.notEmptyBlockOverflowCheckableGroupBox);
            this.conflictPage.Controls.Add(this.possibleConflictsLabel);
            this.conflictPage.Controls.Add(this.dataGridPossibleConflicts);
            this.conflictPage.AutoScroll = true;
            this.conflictPage.Padding = new System.Windows.Forms.Padding(3);
            this.conflictPage.Text = "Conflicts";
            this.conflictPage.UseVisualStyleBackColor = true;
            this.conflictPage.Name = "conflictPage";
            // 
            // voiceRepeatCheckBox
            // 
            this.voiceRepeatCheckBox.AutoSize = true;
            this.voiceRepeatCheckBox.Location = new System.Drawing.Point(8, 8);
            this.voiceRepeatCheckBox.Text = "Check voice repeats";
            this.voiceRepeatCheckBox.Name = "voiceRepeatCheckBox";
            // 
            // useStaticSpotsInBlock
            // 
            this.useStaticSpotsInBlock.AutoSize = true;
            this.useStaticSpotsInBlock.Location = new System.Drawing.Point(8, 32);
            this.useStaticSpotsInBlock.Text = "Use static spots in blocks";
            this.useStaticSpotsInBlock.Name = "useStaticSpotsInBlock";
            // 
            // oneClientConflictCheck
            // 
            this.oneClientConflictCheck.AutoSize = true;
            this.oneClientConflictCheck.Location = new System.Drawing.Point(8, 56);
            this.oneClientConflictCheck.Text = "Check one client conflicts";
            this.oneClientConflictCheck.Name = "oneClientConflictCheck";
            // 
            // disallowAddSpotToOverflowBlockCheck
            // 
            this.disallowAddSpotToOverflowBlockCheck.AutoSize = true;
            this.disallowAddSpotToOverflowBlockCheck.Location = new System.Drawing.Point(8, 80);
            this.disallowAddSpotToOverflowBlockCheck.Text = "Disallow adding spots to overflowed blocks";
            this.disallowAddSpotToOverflowBlockCheck.Name = "disallowAddSpotToOverflowBlockCheck";
            // 
            // disallowChangeStateToReservedWithOverflowBlockCheck
            // 
            this.disallowChangeStateToReservedWithOverflowBlockCheck.AutoSize = true;
            this.disallowChangeStateToReservedWithOverflowBlockCheck.Location = new System.Drawing.Point(8, 104);
            this.disallowChangeStateToReservedWithOverflowBlockCheck.Text = "Disallow reserving media plans with overflowed blocks";
            this.disallowChangeStateToReservedWithOverflowBlockCheck.Name = "disallowChangeStateToReservedWithOverflowBlockCheck";
            // 
            // severalSpotsInBlockListLabel
            // 
            this.severalSpotsInBlockListLabel.AutoSize = true;
            this.severalSpotsInBlockListLabel.Location = new System.Drawing.Point(8, 131);
            this.severalSpotsInBlockListLabel.Text = "Several spots in a block:";
            this.severalSpotsInBlockListLabel.Name = "severalSpotsInBlockListLabel";
            // 
            // severalSpotsInBlockList
            // 
            this.severalSpotsInBlockList.Location = new System.Drawing.Point(268, 128);
            this.severalSpotsInBlockList.Size = new System.Drawing.Size(200, 21);
            this.severalSpotsInBlockList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.severalSpotsInBlockList.Items.AddRange(new object[] {"Disallow", "Allow with conflict", "Allow without conflict"});
            this.severalSpotsInBlockList.Name = "severalSpotsInBlockList";
            // 
            // emptyPhLabelsListLabel
            // 
            this.emptyPhLabelsListLabel.AutoSize = true;
            this.emptyPhLabelsListLabel.Location = new System.Drawing.Point(8, 158);
            this.emptyPhLabelsListLabel.Text = "Spots without tags:";
            this.emptyPhLabelsListLabel.Name = "emptyPhLabelsListLabel";
            // 
            // emptyPhLabelsList
            // 
            this.emptyPhLabelsList.Location = new System.Drawing.Point(268, 155);
            this.emptyPhLabelsList.Size = new System.Drawing.Size(200, 21);
            this.emptyPhLabelsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.emptyPhLabelsList.Name = "emptyPhLabelsList";
            // 
            // controlBlockPhBroadcastsListLabel
            // 
            this.controlBlockPhBroadcastsListLabel.AutoSize = true;
            this.controlBlockPhBroadcastsListLabel.Location = new System.Drawing.Point(8, 185);
            this.controlBlockPhBroadcastsListLabel.Text = "Spot broadcast differs from block broadcast:";
            this.controlBlockPhBroadcastsListLabel.Name = "controlBlockPhBroadcastsListLabel";
            // 
            // controlBlockPhBroadcastsList
            // 
            this.controlBlockPhBroadcastsList.Location = new System.Drawing.Point(268, 182);
            this.controlBlockPhBroadcastsList.Size = new System.Drawing.Size(200, 21);
            this.controlBlockPhBroadcastsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.controlBlockPhBroadcastsList.Items.AddRange(new object[] {"Disallow", "Allow with conflict", "Allow without conflict"});
            this.controlBlockPhBroadcastsList.Name = "controlBlockPhBroadcastsList";
            // 
            // controlBlocWithoutBroadcastListLabel
            // 
            this.controlBlocWithoutBroadcastListLabel.AutoSize = true;
            this.controlBlocWithoutBroadcastListLabel.Location = new System.Drawing.Point(8, 212);
            this.controlBlocWithoutBroadcastListLabel.Text = "Spot with broadcast in block without broadcast:";
            this.controlBlocWithoutBroadcastListLabel.Name = "controlBlocWithoutBroadcastListLabel";
            // 
            // controlBlocWithoutBroadcastList
            // 
            this.controlBlocWithoutBroadcastList.Location = new System.Drawing.Point(268, 209);
            this.controlBlocWithoutBroadcastList.Size = new System.Drawing.Size(200, 21);
            this.controlBlocWithoutBroadcastList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.controlBlocWithoutBroadcastList.Items.AddRange(new object[] {"Disallow", "Allow with conflict", "Allow without conflict"});
            this.controlBlocWithoutBroadcastList.Name = "controlBlocWithoutBroadcastList";
            // 
            // controlPhWithoutBroadcastListLabel
            // 
            this.controlPhWithoutBroadcastListLabel.AutoSize = true;
            this.controlPhWithoutBroadcastListLabel.Location = new System.Drawing.Point(8, 239);
            this.controlPhWithoutBroadcastListLabel.Text = "Spot without broadcast in block with broadcast:";
            this.controlPhWithoutBroadcastListLabel.Name = "controlPhWithoutBroadcastListLabel";
            // 
            // controlPhWithoutBroadcastList
            // 
            this.controlPhWithoutBroadcastList.Location = new System.Drawing.Point(268, 236);
            this.controlPhWithoutBroadcastList.Size = new System.Drawing.Size(200, 21);
            this.controlPhWithoutBroadcastList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.controlPhWithoutBroadcastList.Items.AddRange(new object[] {"Disallow", "Allow with conflict", "Allow without conflict"});
            this.controlPhWithoutBroadcastList.Name = "controlPhWithoutBroadcastList";
            // 
            // checkSpotsPositionsListLabel
            // 
            this.checkSpotsPositionsListLabel.AutoSize = true;
            this.checkSpotsPositionsListLabel.Location = new System.Drawing.Point(8, 266);
            this.checkSpotsPositionsListLabel.Text = "Spots with the same positions:";
            this.checkSpotsPositionsListLabel.Name = "checkSpotsPositionsListLabel";
            // 
            // checkSpotsPositionsList
            // 
            this.checkSpotsPositionsList.Location = new System.Drawing.Point(268, 263);
            this.checkSpotsPositionsList.Size = new System.Drawing.Size(200, 21);
            this.checkSpotsPositionsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.checkSpotsPositionsList.Items.AddRange(new object[] {"Disallow", "Allow with conflict", "Allow without conflict"});
            this.checkSpotsPositionsList.Name = "checkSpotsPositionsList";
            // 
            // nonrepeatableIntervalCheckableGroupBox
            // 
            this.nonrepeatableIntervalCheckableGroupBox.Controls.Add(this.nonrepeatableIntervalTextBox);
            this.nonrepeatableIntervalCheckableGroupBox.Location = new System.Drawing.Point(8, 290);
            this.nonrepeatableIntervalCheckableGroupBox.Size = new System.Drawing.Size(470, 48);
            this.nonrepeatableIntervalCheckableGroupBox.Text = "Minimal non-repeatable interval, s";
            this.nonrepeatableIntervalCheckableGroupBox.Name = "nonrepeatableIntervalCheckableGroupBox";
            // 
            // nonrepeatableIntervalTextBox
            // 
            this.nonrepeatableIntervalTextBox.Location = new System.Drawing.Point(12, 20);
            this.nonrepeatableIntervalTextBox.Size = new System.Drawing.Size(80, 21);
            this.nonrepeatableIntervalTextBox.Name = "nonrepeatableIntervalTextBox";
            // 
            // lengthControlOverflowCheckableGroupBox
            // 
            this.lengthControlOverflowCheckableGroupBox.Controls.Add(this.lengthControlOverflowTextBox);
            this.lengthControlOverflowCheckableGroupBox.Location = new System.Drawing.Point(8, 344);
            this.lengthControlOverflowCheckableGroupBox.Size = new System.Drawing.Size(470, 48);
            this.lengthControlOverflowCheckableGroupBox.Text = "Block length overflow, s";
            this.lengthControlOverflowCheckableGroupBox.Name = "lengthControlOverflowCheckableGroupBox";
            // 
            // lengthControlOverflowTextBox
            // 
            this.lengthControlOverflowTextBox.Location = new System.Drawing.Point(12, 20);
            this.lengthControlOverflowTextBox.Size = new System.Drawing.Size(80, 21);
            this.lengthControlOverflowTextBox.Name = "lengthControlOverflowTextBox";
            // 
            // notEmptyBlockOverflowCheckableGroupBox
            // 
            this.notEmptyBlockOverflowCheckableGroupBox.Controls.Add(this.notEmptyBlockOverflowLenghtTextBox);
            this.notEmptyBlockOverflowCheckableGroupBox.Location = new System.Drawing.Point(8, 398);
            this.notEmptyBlockOverflowCheckableGroupBox.Size = new System.Drawing.Size(470, 48);
            this.notEmptyBlockOverflowCheckableGroupBox.Text = "Not empty block overflow, s";
            this.notEmptyBlockOverflowCheckableGroupBox.Name = "notEmptyBlockOverflowCheckableGroupBox";
            // 
            // notEmptyBlockOverflowLenghtTextBox
            // 
            this.notEmptyBlockOverflowLenghtTextBox.Location = new System.Drawing.Point(12, 20);
            this.notEmptyBlockOverflowLenghtTextBox.Size = new System.Drawing.Size(80, 21);
            this.notEmptyBlockOverflowLenghtTextBox.Name = "notEmptyBlockOverflowLenghtTextBox";
            // 
            // possibleConflictsLabel
            // 
            this.possibleConflictsLabel.AutoSize = true;
            this.possibleConflictsLabel.Location = new System.Drawing.Point(8, 452);
            this.possibleConflictsLabel.Text = "Conflicts possible on closed days:";
            this.possibleConflictsLabel.Name = "possibleConflictsLabel";
            // 
            // dataGridPossibleConflicts
            // 
            this.dataGridPossibleConflicts.AllowUserToAddRows = false;
            this.dataGridPossibleConflicts.AllowUserToDeleteRows = false;
            this.dataGridPossibleConflicts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridPossibleConflicts.Location = new System.Drawing.Point(8, 470);
            this.dataGridPossibleConflicts.Size = new System.Drawing.Size(470, 140);
            this.dataGridPossibleConflicts.Name = "dataGridPossibleConflicts";
            // 
            // attributesPage
            // 
            this.attributesPage.Controls.Add(this.radioAttributesRadioButton);
            this.attributesPage.Controls.Add(this.jinglesAttributesRadioButton);
            this.attributesPage.Controls.Add(this.musicAttributesRadioButton);
            this.attributesPage.Controls.Add(this.programAttributesRadioButton);
            this.attributesPage.Controls.Add(this.newsAttributesRadioButton);
            this.attributesPage.Controls.Add(this.attributesDataGridView);
            this.attributesPage.AutoScroll = true;
            this.attributesPage.Padding = new System.Windows.Forms.Padding(3);
            this.attributesPage.Text = "Attributes";
            this.attributesPage.UseVisualStyleBackColor = true;
            this.attributesPage.Name = "attributesPage";
            // 
            // radioAttributesRadioButton
            // 
            this.radioAttributesRadioButton.AutoSize = true;
            this.radioAttributesRadioButton.Location = new System.Drawing.Point(8, 8);
            this.radioAttributesRadioButton.Tag = Solrovan.MediaType.RADIO;
            this.radioAttributesRadioButton.Text = "Spots";
            this.radioAttributesRadioButton.Checked = true;
            this.radioAttributesRadioButton.Name = "radioAttributesRadioButton";
            this.radioAttributesRadioButton.CheckedChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // jinglesAttributesRadioButton
            // 
            this.jinglesAttributesRadioButton.AutoSize = true;
            this.jinglesAttributesRadioButton.Location = new System.Drawing.Point(118, 8);
            this.jinglesAttributesRadioButton.Tag = Solrovan.MediaType.Jingles;
            this.jinglesAttributesRadioButton.Text = "Jingles";
            this.jinglesAttributesRadioButton.Name = "jinglesAttributesRadioButton";
            this.jinglesAttributesRadioButton.CheckedChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // musicAttributesRadioButton
            // 
            this.musicAttributesRadioButton.AutoSize = true;
            this.musicAttributesRadioButton.Location = new System.Drawing.Point(228, 8);
            this.musicAttributesRadioButton.Tag = Solrovan.MediaType.Music;
            this.musicAttributesRadioButton.Text = "Music";
            this.musicAttributesRadioButton.Name = "musicAttributesRadioButton";
            this.musicAttributesRadioButton.CheckedChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // programAttributesRadioButton
            // 
            this.programAttributesRadioButton.AutoSize = true;
            this.programAttributesRadioButton.Location = new System.Drawing.Point(338, 8);
            this.programAttributesRadioButton.Tag = Solrovan.MediaType.Program;
            this.programAttributesRadioButton.Text = "Programs";
            this.programAttributesRadioButton.Name = "programAttributesRadioButton";
            this.programAttributesRadioButton.CheckedChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // newsAttributesRadioButton
            // 
            this.newsAttributesRadioButton.AutoSize = true;
            this.newsAttributesRadioButton.Location = new System.Drawing.Point(448, 8);
            this.newsAttributesRadioButton.Tag = Solrovan.MediaType.News;
            this.newsAttributesRadioButton.Text = "News";
            this.newsAttributesRadioButton.Name = "newsAttributesRadioButton";
            this.newsAttributesRadioButton.CheckedChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // attributesDataGridView
            // 
            this.attributesDataGridView.AllowUserToAddRows = false;
            this.attributesDataGridView.AllowUserToDeleteRows = false;
            this.attributesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.attributesDataGridView.Location = new System.Drawing.Point(8, 34);
            this.attributesDataGridView.Size = new System.Drawing.Size(620, 400);
            this.attributesDataGridView.AutoGenerateColumns = true;
            this.attributesDataGridView.DataSource = this.attrSource;
            this.attributesDataGridView.Name = "attributesDataGridView";
            // 
            // presetsPage
            // 
            this.presetsPage.Controls.Add(this.NetworksLabel);
            this.presetsPage.Controls.Add(this.NetworksList);
            this.presetsPage.Controls.Add(this.RegionsLabel);
            this.presetsPage.Controls.Add(this.RegionsTreeView);
            this.presetsPage.Controls.Add(this.InsertScheduleBtn);
            this.presetsPage.Controls.Add(this.RemoveScheduleBtn);
            this.presetsPage.Controls.Add(this.AvailableSchedulesLabel);
            this.presetsPage.Controls.Add(this.AvailableSchedules);
            this.presetsPage.AutoScroll = true;
            this.presetsPage.Padding = new System.Windows.Forms.Padding(3);
            this.presetsPage.Text = "Regions";
            this.presetsPage.UseVisualStyleBackColor = true;
            this.presetsPage.Name = "presetsPage";
            // 
            // NetworksLabel
            // 
            this.NetworksLabel.AutoSize = true;
            this.NetworksLabel.Location = new System.Drawing.Point(8, 8);
            this.NetworksLabel.Text = "Networks:";
            this.NetworksLabel.Name = "NetworksLabel";
            // 
            // NetworksList
            // 
            this.NetworksList.Location = new System.Drawing.Point(8, 26);
            this.NetworksList.Size = new System.Drawing.Size(180, 380);
            this.NetworksList.Name = "NetworksList";
            this.NetworksList.SelectedIndexChanged += new System.EventHandler(this.OnNetworkChanged);
            // 
            // RegionsLabel
            // 
            this.RegionsLabel.AutoSize = true;
            this.RegionsLabel.Location = new System.Drawing.Point(196, 8);
            this.RegionsLabel.Text = "Regions:";
            this.RegionsLabel.Name = "RegionsLabel";
            // 
            // RegionsTreeView
            // 
            this.RegionsTreeView.HideSelection = false;
            this.RegionsTreeView.Location = new System.Drawing.Point(196, 26);
            this.RegionsTreeView.Size = new System.Drawing.Size(220, 380);
            this.RegionsTreeView.Name = "RegionsTreeView";
            this.RegionsTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnNodeMouseClick);
            // 
            // InsertScheduleBtn
            // 
            this.InsertScheduleBtn.Location = new System.Drawing.Point(424, 120);
            this.InsertScheduleBtn.Size = new System.Drawing.Size(32, 23);
            this.InsertScheduleBtn.Text = "<";
            this.InsertScheduleBtn.UseVisualStyleBackColor = true;
            this.InsertScheduleBtn.Enabled = false;
            this.InsertScheduleBtn.Name = "InsertScheduleBtn";
            this.InsertScheduleBtn.Click += new System.EventHandler(this.InsertScheduleBtn_Click);
            // 
            // RemoveScheduleBtn
            // 
            this.RemoveScheduleBtn.Location = new System.Drawing.Point(424, 150);
            this.RemoveScheduleBtn.Size = new System.Drawing.Size(32, 23);
            this.RemoveScheduleBtn.Text = ">";
            this.RemoveScheduleBtn.UseVisualStyleBackColor = true;
            this.RemoveScheduleBtn.Enabled = false;
            this.RemoveScheduleBtn.Name = "RemoveScheduleBtn";
            this.RemoveScheduleBtn.Click += new System.EventHandler(this.RemoveScheduleBtn_Click);
            // 
            // AvailableSchedulesLabel
            // 
            this.AvailableSchedulesLabel.AutoSize = true;
            this.AvailableSchedulesLabel.Location = new System.Drawing.Point(464, 8);
            this.AvailableSchedulesLabel.Text = "Available schedules:";
            this.AvailableSchedulesLabel.Name = "AvailableSchedulesLabel";
            // 
            // AvailableSchedules
            // 
            this.AvailableSchedules.CheckOnClick = true;
            this.AvailableSchedules.Location = new System.Drawing.Point(464, 26);
            this.AvailableSchedules.Size = new System.Drawing.Size(180, 380);
            this.AvailableSchedules.Name = "AvailableSchedules";
            this.AvailableSchedules.SelectedIndexChanged += new System.EventHandler(this.OnAvailableSchedulesChecked);
            // 
            // PresetEditContextMenu
            // 
            this.PresetEditContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddRegionMenuItem,
            this.RemoveRegionMenuItem});
            // 
            // AddRegionMenuItem
            // 
            this.AddRegionMenuItem.Text = "Add region";
            this.AddRegionMenuItem.Name = "AddRegionMenuItem";
            this.AddRegionMenuItem.Click += new System.EventHandler(this.AddRegionMenuItem_Click);
            // 
            // RemoveRegionMenuItem
            // 
            this.RemoveRegionMenuItem.Text = "Remove region";
            this.RemoveRegionMenuItem.Name = "RemoveRegionMenuItem";
            this.RemoveRegionMenuItem.Click += new System.EventHandler(this.RemoveRegionMenuItem_Click);
            // 
            // statusesPage
            // 
            this.statusesPage.Controls.Add(this.readOnlyStatusesGroupBox);
            this.statusesPage.Controls.Add(this.balanceStatusesGroupBox);
            this.statusesPage.AutoScroll = true;
            this.statusesPage.Padding = new System.Windows.Forms.Padding(3);
            this.statusesPage.Text = "Statuses";
            this.statusesPage.UseVisualStyleBackColor = true;
            this.statusesPage.Name = "statusesPage";
            // 
            // readOnlyStatusesGroupBox
            // 
            this.readOnlyStatusesGroupBox.Controls.Add(this.ApprovedForReadingCheckBox);
            this.readOnlyStatusesGroupBox.Controls.Add(this.BlockedForReadingCheckBox);
            this.readOnlyStatusesGroupBox.Controls.Add(this.ReservedForReadingCheckBox);
            this.readOnlyStatusesGroupBox.Controls.Add(this.OnAirForReadingCheckBox);
            this.readOnlyStatusesGroupBox.Location = new System.Drawing.Point(8, 8);
            this.readOnlyStatusesGroupBox.Size = new System.Drawing.Size(300, 130);
            this.readOnlyStatusesGroupBox.Text = "Read-only media plans";
            this.readOnlyStatusesGroupBox.Name = "readOnlyStatusesGroupBox";
            // 
            // ApprovedForReadingCheckBox
            // 
            this.ApprovedForReadingCheckBox.AutoSize = true;
            this.ApprovedForReadingCheckBox.Location = new System.Drawing.Point(12, 22);
            this.ApprovedForReadingCheckBox.Text = "Approved";
            this.ApprovedForReadingCheckBox.Name = "ApprovedForReadingCheckBox";
            // 
            // BlockedForReadingCheckBox
            // 
            this.BlockedForReadingCheckBox.AutoSize = true;
            this.BlockedForReadingCheckBox.Location = new System.Drawing.Point(12, 46);
            this.BlockedForReadingCheckBox.Text = "Blocked";
            this.BlockedForReadingCheckBox.Name = "BlockedForReadingCheckBox";
            // 
            // ReservedForReadingCheckBox
            // 
            this.ReservedForReadingCheckBox.AutoSize = true;
            this.ReservedForReadingCheckBox.Location = new System.Drawing.Point(12, 70);
            this.ReservedForReadingCheckBox.Text = "Reserved";
            this.ReservedForReadingCheckBox.Name = "ReservedForReadingCheckBox";
            // 
            // OnAirForReadingCheckBox
            // 
            this.OnAirForReadingCheckBox.AutoSize = true;
            this.OnAirForReadingCheckBox.Location = new System.Drawing.Point(12, 94);
            this.OnAirForReadingCheckBox.Text = "On air";
            this.OnAirForReadingCheckBox.Name = "OnAirForReadingCheckBox";
            // 
            // balanceStatusesGroupBox
            // 
            this.balanceStatusesGroupBox.Controls.Add(this.NoneForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.AgreedForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.ApprovedForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.ReservedForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.OnAirForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.BlockedForBalanceCheckBox);
            this.balanceStatusesGroupBox.Controls.Add(this.ClosedForBalanceCheckBox);
            this.balanceStatusesGroupBox.Location = new System.Drawing.Point(8, 146);
            this.balanceStatusesGroupBox.Size = new System.Drawing.Size(300, 200);
            this.balanceStatusesGroupBox.Text = "Media plans in the balance";
            this.balanceStatusesGroupBox.Name = "balanceStatusesGroupBox";
            // 
            // NoneForBalanceCheckBox
            // 
            this.NoneForBalanceCheckBox.AutoSize = true;
            this.NoneForBalanceCheckBox.Location = new System.Drawing.Point(12, 22);
            this.NoneForBalanceCheckBox.Text = "None";
            this.NoneForBalanceCheckBox.Name = "NoneForBalanceCheckBox";
            // 
            // AgreedForBalanceCheckBox
            // 
            this.AgreedForBalanceCheckBox.AutoSize = true;
            this.AgreedForBalanceCheckBox.Location = new System.Drawing.Point(12, 46);
            this.AgreedForBalanceCheckBox.Text = "Agreed";
            this.AgreedForBalanceCheckBox.Name = "AgreedForBalanceCheckBox";
            // 
            // ApprovedForBalanceCheckBox
            // 
            this.ApprovedForBalanceCheckBox.AutoSize = true;
            this.ApprovedForBalanceCheckBox.Location = new System.Drawing.Point(12, 70);
            this.ApprovedForBalanceCheckBox.Text = "Approved";
            this.ApprovedForBalanceCheckBox.Name = "ApprovedForBalanceCheckBox";
            // 
            // ReservedForBalanceCheckBox
            // 
            this.ReservedForBalanceCheckBox.AutoSize = true;
            this.ReservedForBalanceCheckBox.Location = new System.Drawing.Point(12, 94);
            this.ReservedForBalanceCheckBox.Text = "Reserved";
            this.ReservedForBalanceCheckBox.Name = "ReservedForBalanceCheckBox";
            // 
            // OnAirForBalanceCheckBox
            // 
            this.OnAirForBalanceCheckBox.AutoSize = true;
            this.OnAirForBalanceCheckBox.Location = new System.Drawing.Point(12, 118);
            this.OnAirForBalanceCheckBox.Text = "On air";
            this.OnAirForBalanceCheckBox.Name = "OnAirForBalanceCheckBox";
            // 
            // BlockedForBalanceCheckBox
            // 
            this.BlockedForBalanceCheckBox.AutoSize = true;
            this.BlockedForBalanceCheckBox.Location = new System.Drawing.Point(12, 142);
            this.BlockedForBalanceCheckBox.Text = "Blocked";
            this.BlockedForBalanceCheckBox.Name = "BlockedForBalanceCheckBox";
            // 
            // ClosedForBalanceCheckBox
            // 
            this.ClosedForBalanceCheckBox.AutoSize = true;
            this.ClosedForBalanceCheckBox.Location = new System.Drawing.Point(12, 166);
            this.ClosedForBalanceCheckBox.Text = "Closed";
            this.ClosedForBalanceCheckBox.Name = "ClosedForBalanceCheckBox";
            // 
            // staticBlocksPage
            // 
            this.staticBlocksPage.Controls.Add(this.SheduleServiceDataGrid);
            this.staticBlocksPage.AutoScroll = true;
            this.staticBlocksPage.Padding = new System.Windows.Forms.Padding(3);
            this.staticBlocksPage.Text = "Service blocks";
            this.staticBlocksPage.UseVisualStyleBackColor = true;
            this.staticBlocksPage.Name = "staticBlocksPage";
            // 
            // SheduleServiceDataGrid
            // 
            this.SheduleServiceDataGrid.AllowUserToAddRows = false;
            this.SheduleServiceDataGrid.AllowUserToDeleteRows = false;
            this.SheduleServiceDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SheduleServiceDataGrid.Location = new System.Drawing.Point(8, 8);
            this.SheduleServiceDataGrid.Size = new System.Drawing.Size(620, 420);
            this.SheduleServiceDataGrid.AutoGenerateColumns = true;
            this.SheduleServiceDataGrid.Name = "SheduleServiceDataGrid";
            // 
            // paymentTypesPage
            // 
            this.paymentTypesPage.Controls.Add(this.PaymentTypesDataGridView);
            this.paymentTypesPage.Controls.Add(this.SpotsType);
            this.paymentTypesPage.Controls.Add(this.AddSpotType);
            this.paymentTypesPage.Controls.Add(this.RemoveSpotType);
            this.paymentTypesPage.AutoScroll = true;
            this.paymentTypesPage.Padding = new System.Windows.Forms.Padding(3);
            this.paymentTypesPage.Text = "Payment types";
            this.paymentTypesPage.UseVisualStyleBackColor = true;
            this.paymentTypesPage.Name = "paymentTypesPage";
            // 
            // PaymentTypesDataGridView
            // 
            this.PaymentTypesDataGridView.AllowUserToAddRows = false;
            this.PaymentTypesDataGridView.AllowUserToDeleteRows = false;
            this.PaymentTypesDataGridView.AutoGenerateColumns = false;
            this.PaymentTypesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PaymentTypesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PaymentTypeColumn,
            this.PaymentTypeColorButtonColumn,
            this.ColorTypeColumn});
            this.PaymentTypesDataGridView.DataSource = this.PaymentTypesBindingSource;
            this.PaymentTypesDataGridView.MultiSelect = false;
            this.PaymentTypesDataGridView.Location = new System.Drawing.Point(8, 8);
            this.PaymentTypesDataGridView.ReadOnly = true;
            this.PaymentTypesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PaymentTypesDataGridView.Size = new System.Drawing.Size(420, 380);
            this.PaymentTypesDataGridView.Name = "PaymentTypesDataGridView";
            this.PaymentTypesDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSpotTypesGridCellClick);
            // 
            // PaymentTypeColumn
            // 
            this.PaymentTypeColumn.DataPropertyName = "Name";
            this.PaymentTypeColumn.HeaderText = "Payment type";
            this.PaymentTypeColumn.Width = 260;
            this.PaymentTypeColumn.Name = "PaymentTypeColumn";
            // 
            // PaymentTypeColorButtonColumn
            // 
            this.PaymentTypeColorButtonColumn.HeaderText = "Color";
            this.PaymentTypeColorButtonColumn.Text = "...";
            this.PaymentTypeColorButtonColumn.UseColumnTextForButtonValue = true;
            this.PaymentTypeColorButtonColumn.Width = 60;
            this.PaymentTypeColorButtonColumn.Name = "PaymentTypeColorButtonColumn";
            // 
            // ColorTypeColumn
            // 
            this.ColorTypeColumn.DataPropertyName = "Color";
            this.ColorTypeColumn.Visible = false;
            this.ColorTypeColumn.Name = "ColorTypeColumn";
            // 
            // SpotsType
            // 
            this.SpotsType.Location = new System.Drawing.Point(8, 396);
            this.SpotsType.Size = new System.Drawing.Size(250, 21);
            this.SpotsType.Name = "SpotsType";
            // 
            // AddSpotType
            // 
            this.AddSpotType.Location = new System.Drawing.Point(264, 395);
            this.AddSpotType.Size = new System.Drawing.Size(80, 23);
            this.AddSpotType.Text = "Add";
            this.AddSpotType.UseVisualStyleBackColor = true;
            this.AddSpotType.Name = "AddSpotType";
            this.AddSpotType.Click += new System.EventHandler(this.AddSpotType_Click);
            // 
            // RemoveSpotType
            // 
            this.RemoveSpotType.Location = new System.Drawing.Point(348, 395);
            this.RemoveSpotType.Size = new System.Drawing.Size(80, 23);
            this.RemoveSpotType.Text = "Remove";
            this.RemoveSpotType.UseVisualStyleBackColor = true;
            this.RemoveSpotType.Name = "RemoveSpotType";
            this.RemoveSpotType.Click += new System.EventHandler(this.RemoveSpotType_Click);
            // 
            // spotTypesPage
            // 
            this.spotTypesPage.Controls.Add(this.SpotTypesDataGridView);
            this.spotTypesPage.Controls.Add(this.addSpotTypeButton);
            this.spotTypesPage.Controls.Add(this.editSpotTypeButton);
            this.spotTypesPage.Controls.Add(this.removeSpotTypeButton);
            this.spotTypesPage.AutoScroll = true;
            this.spotTypesPage.Padding = new System.Windows.Forms.Padding(3);
            this.spotTypesPage.Text = "Spot types";
            this.spotTypesPage.UseVisualStyleBackColor = true;
            this.spotTypesPage.Name = "spotTypesPage";
            // 
            // SpotTypesDataGridView
            // 
            this.SpotTypesDataGridView.AllowUserToAddRows = false;
            this.SpotTypesDataGridView.AllowUserToDeleteRows = false;
            this.SpotTypesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SpotTypesDataGridView.Location = new System.Drawing.Point(8, 8);
            this.SpotTypesDataGridView.Size = new System.Drawing.Size(520, 400);
            this.SpotTypesDataGridView.MultiSelect = false;
            this.SpotTypesDataGridView.ReadOnly = true;
            this.SpotTypesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SpotTypesDataGridView.Name = "SpotTypesDataGridView";
            this.SpotTypesDataGridView.SelectionChanged += new System.EventHandler(this.OnSpotTypeSelectionChanged);
            // 
            // addSpotTypeButton
            // 
            this.addSpotTypeButton.Location = new System.Drawing.Point(536, 8);
            this.addSpotTypeButton.Size = new System.Drawing.Size(100, 23);
            this.addSpotTypeButton.Text = "Add";
            this.addSpotTypeButton.UseVisualStyleBackColor = true;
            this.addSpotTypeButton.Name = "addSpotTypeButton";
            this.addSpotTypeButton.Click += new System.EventHandler(this.addSpotTypeButton_Click);
            // 
            // editSpotTypeButton
            // 
            this.editSpotTypeButton.Location = new System.Drawing.Point(536, 38);
            this.editSpotTypeButton.Size = new System.Drawing.Size(100, 23);
            this.editSpotTypeButton.Text = "Edit";
            this.editSpotTypeButton.UseVisualStyleBackColor = true;
            this.editSpotTypeButton.Enabled = false;
            this.editSpotTypeButton.Name = "editSpotTypeButton";
            this.editSpotTypeButton.Click += new System.EventHandler(this.editSpotTypeButton_Click);
            // 
            // removeSpotTypeButton
            // 
            this.removeSpotTypeButton.Location = new System.Drawing.Point(536, 68);
            this.removeSpotTypeButton.Size = new System.Drawing.Size(100, 23);
            this.removeSpotTypeButton.Text = "Remove";
            this.removeSpotTypeButton.UseVisualStyleBackColor = true;
            this.removeSpotTypeButton.Enabled = false;
            this.removeSpotTypeButton.Name = "removeSpotTypeButton";
            this.removeSpotTypeButton.Click += new System.EventHandler(this.removeSpotTypeButton_Click);
            // 
            // reportsPage
            // 
            this.reportsPage.Controls.Add(this.reportTemplatesGrid);
            this.reportsPage.Controls.Add(this.AddNewReport);
            this.reportsPage.Controls.Add(this.EditReportButton);
            this.reportsPage.Controls.Add(this.RemoveReport);
            this.reportsPage.Controls.Add(this.reportProcessorTypeLabel);
            this.reportsPage.Controls.Add(this.reportProcessorTypeComboBox);
            this.reportsPage.Controls.Add(this.xsltTemplatePanel);
            this.reportsPage.Controls.Add(this.externalProcessorPanel);
            this.reportsPage.AutoScroll = true;
            this.reportsPage.Padding = new System.Windows.Forms.Padding(3);
            this.reportsPage.Text = "Report templates";
            this.reportsPage.UseVisualStyleBackColor = true;
            this.reportsPage.Name = "reportsPage";
            // 
            // reportTemplatesGrid
            // 
            this.reportTemplatesGrid.AllowUserToAddRows = false;
            this.reportTemplatesGrid.AllowUserToDeleteRows = false;
            this.reportTemplatesGrid.AutoGenerateColumns = false;
            this.reportTemplatesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.reportTemplatesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.reportTemplateActiveColumn,
            this.reportTemplateApplicationColumn,
            this.reportTemplateNameColumn});
            this.reportTemplatesGrid.MultiSelect = false;
            this.reportTemplatesGrid.Location = new System.Drawing.Point(8, 8);
            this.reportTemplatesGrid.Size = new System.Drawing.Size(520, 160);
            this.reportTemplatesGrid.Name = "reportTemplatesGrid";
            this.reportTemplatesGrid.CurrentCellChanged += new System.EventHandler(this.reportTemplatesGrid_CurrentCellChanged);
            this.reportTemplatesGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.reportTemplatesGrid_CellValueChanged);
            this.reportTemplatesGrid.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.reportTemplatesGrid_RowValidating);
            // 
            // reportTemplateActiveColumn
            // 
            this.reportTemplateActiveColumn.DataPropertyName = "IsActive";
            this.reportTemplateActiveColumn.HeaderText = "Active";
            this.reportTemplateActiveColumn.Width = 50;
            this.reportTemplateActiveColumn.Name = "reportTemplateActiveColumn";
            // 
            // reportTemplateApplicationColumn
            // 
            this.reportTemplateApplicationColumn.DataPropertyName = "ActiveApplicationName";
            this.reportTemplateApplicationColumn.HeaderText = "Application";
            this.reportTemplateApplicationColumn.Width = 150;
            this.reportTemplateApplicationColumn.Name = "reportTemplateApplicationColumn";
            // 
            // reportTemplateNameColumn
            // 
            this.reportTemplateNameColumn.DataPropertyName = "Name";
            this.reportTemplateNameColumn.HeaderText = "Report";
            this.reportTemplateNameColumn.ReadOnly = true;
            this.reportTemplateNameColumn.Width = 260;
            this.reportTemplateNameColumn.Name = "reportTemplateNameColumn";
            // 
            // AddNewReport
            // 
            this.AddNewReport.Location = new System.Drawing.Point(536, 8);
            this.AddNewReport.Size = new System.Drawing.Size(100, 23);
            this.AddNewReport.Text = "Add";
            this.AddNewReport.UseVisualStyleBackColor = true;
            this.AddNewReport.Name = "AddNewReport";
            this.AddNewReport.Click += new System.EventHandler(this.AddNewReport_Click);
            // 
            // EditReportButton
            // 
            this.EditReportButton.Location = new System.Drawing.Point(536, 38);
            this.EditReportButton.Size = new System.Drawing.Size(100, 23);
            this.EditReportButton.Text = "Rename";
            this.EditReportButton.UseVisualStyleBackColor = true;
            this.EditReportButton.Name = "EditReportButton";
            this.EditReportButton.Click += new System.EventHandler(this.EditReportButton_Click);
            // 
            // RemoveReport
            // 
            this.RemoveReport.Location = new System.Drawing.Point(536, 68);
            this.RemoveReport.Size = new System.Drawing.Size(100, 23);
            this.RemoveReport.Text = "Remove";
            this.RemoveReport.UseVisualStyleBackColor = true;
            this.RemoveReport.Name = "RemoveReport";
            this.RemoveReport.Click += new System.EventHandler(this.RemoveReport_Click);
            // 
            // reportProcessorTypeLabel
            // 
            this.reportProcessorTypeLabel.AutoSize = true;
            this.reportProcessorTypeLabel.Location = new System.Drawing.Point(8, 179);
            this.reportProcessorTypeLabel.Text = "Report processor:";
            this.reportProcessorTypeLabel.Name = "reportProcessorTypeLabel";
            // 
            // reportProcessorTypeComboBox
            // 
            this.reportProcessorTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.reportProcessorTypeComboBox.Location = new System.Drawing.Point(130, 176);
            this.reportProcessorTypeComboBox.Size = new System.Drawing.Size(160, 21);
            this.reportProcessorTypeComboBox.Name = "reportProcessorTypeComboBox";
            this.reportProcessorTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.reportProcessorTypeComboBox_SelectionChangeCommitted);
            // 
            // xsltTemplatePanel
            // 
            this.xsltTemplatePanel.Controls.Add(this.pasteClipboardButton);
            this.xsltTemplatePanel.Controls.Add(this.pasteFileButton);
            this.xsltTemplatePanel.Controls.Add(this.xsltTemplateTextBox);
            this.xsltTemplatePanel.Location = new System.Drawing.Point(8, 204);
            this.xsltTemplatePanel.Size = new System.Drawing.Size(620, 240);
            this.xsltTemplatePanel.Name = "xsltTemplatePanel";
            // 
            // pasteClipboardButton
            // 
            this.pasteClipboardButton.Location = new System.Drawing.Point(0, 0);
            this.pasteClipboardButton.Size = new System.Drawing.Size(150, 23);
            this.pasteClipboardButton.Text = "Paste from clipboard";
            this.pasteClipboardButton.UseVisualStyleBackColor = true;
            this.pasteClipboardButton.Name = "pasteClipboardButton";
            this.pasteClipboardButton.Click += new System.EventHandler(this.pasteClipboardButton_Click);
            // 
            // pasteFileButton
            // 
            this.pasteFileButton.Location = new System.Drawing.Point(156, 0);
            this.pasteFileButton.Size = new System.Drawing.Size(150, 23);
            this.pasteFileButton.Text = "Load from file...";
            this.pasteFileButton.UseVisualStyleBackColor = true;
            this.pasteFileButton.Name = "pasteFileButton";
            this.pasteFileButton.Click += new System.EventHandler(this.pasteFileButton_Click);
            // 
            // xsltTemplateTextBox
            // 
            this.xsltTemplateTextBox.Multiline = true;
            this.xsltTemplateTextBox.Location = new System.Drawing.Point(0, 28);
            this.xsltTemplateTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.xsltTemplateTextBox.Size = new System.Drawing.Size(620, 210);
            this.xsltTemplateTextBox.WordWrap = false;
            this.xsltTemplateTextBox.Name = "xsltTemplateTextBox";
            // 
            // externalProcessorPanel
            // 
            this.externalProcessorPanel.Controls.Add(this.selectedExternalProcessorLabel);
            this.externalProcessorPanel.Controls.Add(this.selectedExternalProcessorComboBox);
            this.externalProcessorPanel.Location = new System.Drawing.Point(8, 204);
            this.externalProcessorPanel.Size = new System.Drawing.Size(620, 30);
            this.externalProcessorPanel.Visible = false;
            this.externalProcessorPanel.Name = "externalProcessorPanel";
            // 
            // selectedExternalProcessorLabel
            // 
            this.selectedExternalProcessorLabel.AutoSize = true;
            this.selectedExternalProcessorLabel.Location = new System.Drawing.Point(0, 3);
            this.selectedExternalProcessorLabel.Text = "External processor:";
            this.selectedExternalProcessorLabel.Name = "selectedExternalProcessorLabel";
            // 
            // selectedExternalProcessorComboBox
            // 
            this.selectedExternalProcessorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedExternalProcessorComboBox.Location = new System.Drawing.Point(122, 0);
            this.selectedExternalProcessorComboBox.Size = new System.Drawing.Size(220, 21);
            this.selectedExternalProcessorComboBox.Name = "selectedExternalProcessorComboBox";
            this.selectedExternalProcessorComboBox.SelectionChangeCommitted += new System.EventHandler(this.selectedExternalProcessorComboBox_SelectionChangeCommitted);
            // 
            // reportSaveParamsPage
            // 
            this.reportSaveParamsPage.Controls.Add(this.ReportCatalogLabel);
            this.reportSaveParamsPage.Controls.Add(this.ReportCatalogTextBox);
            this.reportSaveParamsPage.Controls.Add(this.SelectCatalogButton);
            this.reportSaveParamsPage.Controls.Add(this.openReportCheckBox);
            this.reportSaveParamsPage.Controls.Add(this.reportSaveTypeGroupBox);
            this.reportSaveParamsPage.AutoScroll = true;
            this.reportSaveParamsPage.Padding = new System.Windows.Forms.Padding(3);
            this.reportSaveParamsPage.Text = "Report saving";
            this.reportSaveParamsPage.UseVisualStyleBackColor = true;
            this.reportSaveParamsPage.Name = "reportSaveParamsPage";
            // 
            // ReportCatalogLabel
            // 
            this.ReportCatalogLabel.AutoSize = true;
            this.ReportCatalogLabel.Location = new System.Drawing.Point(8, 11);
            this.ReportCatalogLabel.Text = "Report folder:";
            this.ReportCatalogLabel.Name = "ReportCatalogLabel";
            // 
            // ReportCatalogTextBox
            // 
            this.ReportCatalogTextBox.Location = new System.Drawing.Point(120, 8);
            this.ReportCatalogTextBox.Size = new System.Drawing.Size(380, 21);
            this.ReportCatalogTextBox.Name = "ReportCatalogTextBox";
            // 
            // SelectCatalogButton
            // 
            this.SelectCatalogButton.Location = new System.Drawing.Point(504, 7);
            this.SelectCatalogButton.Size = new System.Drawing.Size(30, 23);
            this.SelectCatalogButton.Text = "...";
            this.SelectCatalogButton.UseVisualStyleBackColor = true;
            this.SelectCatalogButton.Name = "SelectCatalogButton";
            this.SelectCatalogButton.Click += new System.EventHandler(this.SelectCatalogButton_Click);
            // 
            // openReportCheckBox
            // 
            this.openReportCheckBox.AutoSize = true;
            this.openReportCheckBox.Location = new System.Drawing.Point(8, 38);
            this.openReportCheckBox.Text = "Open the report when it is made";
            this.openReportCheckBox.Name = "openReportCheckBox";
            // 
            // reportSaveTypeGroupBox
            // 
            this.reportSaveTypeGroupBox.Controls.Add(this.createNewReportRadioButton);
            this.reportSaveTypeGroupBox.Controls.Add(this.overrideReportRadioButton);
            this.reportSaveTypeGroupBox.Controls.Add(this.askReportRadioButton);
            this.reportSaveTypeGroupBox.Location = new System.Drawing.Point(8, 66);
            this.reportSaveTypeGroupBox.Size = new System.Drawing.Size(380, 100);
            this.reportSaveTypeGroupBox.Text = "When the report file exists";
            this.reportSaveTypeGroupBox.Name = "reportSaveTypeGroupBox";
            // 
            // createNewReportRadioButton
            // 
            this.createNewReportRadioButton.AutoSize = true;
            this.createNewReportRadioButton.Location = new System.Drawing.Point(12, 22);
            this.createNewReportRadioButton.Text = "Create a new file";
            this.createNewReportRadioButton.Name = "createNewReportRadioButton";
            // 
            // overrideReportRadioButton
            // 
            this.overrideReportRadioButton.AutoSize = true;
            this.overrideReportRadioButton.Location = new System.Drawing.Point(12, 46);
            this.overrideReportRadioButton.Text = "Overwrite the file";
            this.overrideReportRadioButton.Name = "overrideReportRadioButton";
            // 
            // askReportRadioButton
            // 
            this.askReportRadioButton.AutoSize = true;
            this.askReportRadioButton.Location = new System.Drawing.Point(12, 70);
            this.askReportRadioButton.Text = "Ask";
            this.askReportRadioButton.Name = "askReportRadioButton";
            // 
            // colorsPage
            // 
            this.colorsPage.Controls.Add(this.elementsListBox);
            this.colorsPage.Controls.Add(this.foreColorLabel);
            this.colorsPage.Controls.Add(this.foreColorComboBox);
            this.colorsPage.Controls.Add(this.customForeColorButton);
            this.colorsPage.Controls.Add(this.backColorLabel);
            this.colorsPage.Controls.Add(this.backColorComboBox);
            this.colorsPage.Controls.Add(this.customBackColorButton);
            this.colorsPage.Controls.Add(this.fontGroupBox);
            this.colorsPage.Controls.Add(this.useDefaultsButton);
            this.colorsPage.AutoScroll = true;
            this.colorsPage.Padding = new System.Windows.Forms.Padding(3);
            this.colorsPage.Text = "Colors";
            this.colorsPage.UseVisualStyleBackColor = true;
            this.colorsPage.Name = "colorsPage";
            // 
            // elementsListBox
            // 
            this.elementsListBox.Location = new System.Drawing.Point(8, 8);
            this.elementsListBox.Size = new System.Drawing.Size(260, 380);
            this.elementsListBox.Name = "elementsListBox";
            this.elementsListBox.SelectedIndexChanged += new System.EventHandler(this.elementsListBox_SelectedIndexChanged);
            // 
            // foreColorLabel
            // 
            this.foreColorLabel.AutoSize = true;
            this.foreColorLabel.Location = new System.Drawing.Point(280, 11);
            this.foreColorLabel.Text = "Foreground:";
            this.foreColorLabel.Name = "foreColorLabel";
            // 
            // foreColorComboBox
            // 
            this.foreColorComboBox.Location = new System.Drawing.Point(360, 8);
            this.foreColorComboBox.Size = new System.Drawing.Size(160, 21);
            this.foreColorComboBox.Name = "foreColorComboBox";
            // 
            // customForeColorButton
            // 
            this.customForeColorButton.Location = new System.Drawing.Point(526, 7);
            this.customForeColorButton.Size = new System.Drawing.Size(30, 23);
            this.customForeColorButton.Text = "...";
            this.customForeColorButton.UseVisualStyleBackColor = true;
            this.customForeColorButton.Name = "customForeColorButton";
            this.customForeColorButton.Click += new System.EventHandler(this.customForeColorButton_Click);
            // 
            // backColorLabel
            // 
            this.backColorLabel.AutoSize = true;
            this.backColorLabel.Location = new System.Drawing.Point(280, 41);
            this.backColorLabel.Text = "Background:";
            this.backColorLabel.Name = "backColorLabel";
            // 
            // backColorComboBox
            // 
            this.backColorComboBox.Location = new System.Drawing.Point(360, 38);
            this.backColorComboBox.Size = new System.Drawing.Size(160, 21);
            this.backColorComboBox.Name = "backColorComboBox";
            // 
            // customBackColorButton
            // 
            this.customBackColorButton.Location = new System.Drawing.Point(526, 37);
            this.customBackColorButton.Size = new System.Drawing.Size(30, 23);
            this.customBackColorButton.Text = "...";
            this.customBackColorButton.UseVisualStyleBackColor = true;
            this.customBackColorButton.Name = "customBackColorButton";
            this.customBackColorButton.Click += new System.EventHandler(this.customBackColorButton_Click);
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Controls.Add(this.boldCheckBox);
            this.fontGroupBox.Controls.Add(this.italicCheckBox);
            this.fontGroupBox.Controls.Add(this.underlineCheckBox);
            this.fontGroupBox.Location = new System.Drawing.Point(280, 70);
            this.fontGroupBox.Size = new System.Drawing.Size(276, 96);
            this.fontGroupBox.Text = "Font";
            this.fontGroupBox.Name = "fontGroupBox";
            // 
            // boldCheckBox
            // 
            this.boldCheckBox.AutoSize = true;
            this.boldCheckBox.Location = new System.Drawing.Point(12, 20);
            this.boldCheckBox.Text = "Bold";
            this.boldCheckBox.ThreeState = true;
            this.boldCheckBox.Name = "boldCheckBox";
            // 
            // italicCheckBox
            // 
            this.italicCheckBox.AutoSize = true;
            this.italicCheckBox.Location = new System.Drawing.Point(12, 44);
            this.italicCheckBox.Text = "Italic";
            this.italicCheckBox.ThreeState = true;
            this.italicCheckBox.Name = "italicCheckBox";
            // 
            // underlineCheckBox
            // 
            this.underlineCheckBox.AutoSize = true;
            this.underlineCheckBox.Location = new System.Drawing.Point(12, 68);
            this.underlineCheckBox.Text = "Underline";
            this.underlineCheckBox.ThreeState = true;
            this.underlineCheckBox.Name = "underlineCheckBox";
            // 
            // useDefaultsButton
            // 
            this.useDefaultsButton.Location = new System.Drawing.Point(280, 176);
            this.useDefaultsButton.Size = new System.Drawing.Size(100, 23);
            this.useDefaultsButton.Text = "Defaults";
            this.useDefaultsButton.UseVisualStyleBackColor = true;
            this.useDefaultsButton.Name = "useDefaultsButton";
            this.useDefaultsButton.Click += new System.EventHandler(this.useDefaultsButton_Click);
            // 
            // mousePage
            // 
            this.mousePage.Controls.Add(this.mouseActionsListBox);
            this.mousePage.Controls.Add(this.mouseClicksListBox);
            this.mousePage.Controls.Add(this.removeMouseClickButton);
            this.mousePage.Controls.Add(this.clickSensorLabel);
            this.mousePage.AutoScroll = true;
            this.mousePage.Padding = new System.Windows.Forms.Padding(3);
            this.mousePage.Text = "Mouse";
            this.mousePage.UseVisualStyleBackColor = true;
            this.mousePage.Name = "mousePage";
            // 
            // mouseActionsListBox
            // 
            this.mouseActionsListBox.Location = new System.Drawing.Point(8, 8);
            this.mouseActionsListBox.Size = new System.Drawing.Size(260, 300);
            this.mouseActionsListBox.Name = "mouseActionsListBox";
            this.mouseActionsListBox.SelectedIndexChanged += new System.EventHandler(this.mouseActionsListBox_SelectedIndexChanged);
            // 
            // mouseClicksListBox
            // 
            this.mouseClicksListBox.Location = new System.Drawing.Point(280, 8);
            this.mouseClicksListBox.Size = new System.Drawing.Size(260, 200);
            this.mouseClicksListBox.Name = "mouseClicksListBox";
            this.mouseClicksListBox.SelectedIndexChanged += new System.EventHandler(this.mouseClicksListBox_SelectedIndexChanged);
            // 
            // removeMouseClickButton
            // 
            this.removeMouseClickButton.Location = new System.Drawing.Point(546, 8);
            this.removeMouseClickButton.Size = new System.Drawing.Size(100, 23);
            this.removeMouseClickButton.Text = "Remove";
            this.removeMouseClickButton.UseVisualStyleBackColor = true;
            this.removeMouseClickButton.Enabled = false;
            this.removeMouseClickButton.Name = "removeMouseClickButton";
            this.removeMouseClickButton.Click += new System.EventHandler(this.removeMouseClickButton_Click);
            // 
            // clickSensorLabel
            // 
            this.clickSensorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clickSensorLabel.Location = new System.Drawing.Point(280, 216);
            this.clickSensorLabel.Size = new System.Drawing.Size(260, 92);
            this.clickSensorLabel.Text = "Click here to add a click";
            this.clickSensorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clickSensorLabel.Name = "clickSensorLabel";
            this.clickSensorLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.clickSensorLabel_MouseClick);
            this.clickSensorLabel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.clickSensorLabel_MouseDoubleClick);
            // 
            // keyboardPage
            // 
            this.keyboardPage.Controls.Add(this.ShortcutsDataGrid);
            this.keyboardPage.AutoScroll = true;
            this.keyboardPage.Padding = new System.Windows.Forms.Padding(3);
            this.keyboardPage.Text = "Keyboard";
            this.keyboardPage.UseVisualStyleBackColor = true;
            this.keyboardPage.Name = "keyboardPage";
            // 
            // ShortcutsDataGrid
            // 
            this.ShortcutsDataGrid.AllowUserToAddRows = false;
            this.ShortcutsDataGrid.AllowUserToDeleteRows = false;
            this.ShortcutsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ShortcutsDataGrid.Location = new System.Drawing.Point(8, 8);
            this.ShortcutsDataGrid.Size = new System.Drawing.Size(620, 420);
            this.ShortcutsDataGrid.MultiSelect = false;
            this.ShortcutsDataGrid.ReadOnly = true;
            this.ShortcutsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ShortcutsDataGrid.Name = "ShortcutsDataGrid";
            this.ShortcutsDataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyboardEdit_OnKeyDown);
            // 
            // logbookPage
            // 
            this.logbookPage.Controls.Add(this.EnableLogWriter);
            this.logbookPage.Controls.Add(this.CacheBookPathLabel);
            this.logbookPage.Controls.Add(this.CacheBookPath);
            this.logbookPage.Controls.Add(this.SetLogPathBtn);
            this.logbookPage.Controls.Add(this.ActionsDataGrid);
            this.logbookPage.AutoScroll = true;
            this.logbookPage.Padding = new System.Windows.Forms.Padding(3);
            this.logbookPage.Text = "Logbook";
            this.logbookPage.UseVisualStyleBackColor = true;
            this.logbookPage.Name = "logbookPage";
            // 
            // EnableLogWriter
            // 
            this.EnableLogWriter.AutoSize = true;
            this.EnableLogWriter.Location = new System.Drawing.Point(8, 8);
            this.EnableLogWriter.Text = "Write the logbook";
            this.EnableLogWriter.Name = "EnableLogWriter";
            // 
            // CacheBookPathLabel
            // 
            this.CacheBookPathLabel.AutoSize = true;
            this.CacheBookPathLabel.Location = new System.Drawing.Point(8, 35);
            this.CacheBookPathLabel.Text = "Logbook folder:";
            this.CacheBookPathLabel.Name = "CacheBookPathLabel";
            // 
            // CacheBookPath
            // 
            this.CacheBookPath.Location = new System.Drawing.Point(120, 32);
            this.CacheBookPath.Size = new System.Drawing.Size(380, 21);
            this.CacheBookPath.Name = "CacheBookPath";
            // 
            // SetLogPathBtn
            // 
            this.SetLogPathBtn.Location = new System.Drawing.Point(504, 31);
            this.SetLogPathBtn.Size = new System.Drawing.Size(30, 23);
            this.SetLogPathBtn.Text = "...";
            this.SetLogPathBtn.UseVisualStyleBackColor = true;
            this.SetLogPathBtn.Name = "SetLogPathBtn";
            this.SetLogPathBtn.Click += new System.EventHandler(this.SetLogPathBtn_Click);
            // 
            // ActionsDataGrid
            // 
            this.ActionsDataGrid.AllowUserToAddRows = false;
            this.ActionsDataGrid.AllowUserToDeleteRows = false;
            this.ActionsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ActionsDataGrid.Location = new System.Drawing.Point(8, 62);
            this.ActionsDataGrid.Size = new System.Drawing.Size(620, 360);
            this.ActionsDataGrid.Name = "ActionsDataGrid";
            // 
            // viewPage
            // 
            this.viewPage.Controls.Add(this.SpotsViewStyleListLabel);
            this.viewPage.Controls.Add(this.SpotsViewStyleList);
            this.viewPage.Controls.Add(this.HorizontalGridScaleLabel);
            this.viewPage.Controls.Add(this.HorizontalGridScale);
            this.viewPage.Controls.Add(this.FillingProgressEnabled);
            this.viewPage.Controls.Add(this.FillingProgressScaleLabel);
            this.viewPage.Controls.Add(this.FillingProgressScale);
            this.viewPage.AutoScroll = true;
            this.viewPage.Padding = new System.Windows.Forms.Padding(3);
            this.viewPage.Text = "View";
            this.viewPage.UseVisualStyleBackColor = true;
            this.viewPage.Name = "viewPage";
            // 
            // SpotsViewStyleListLabel
            // 
            this.SpotsViewStyleListLabel.AutoSize = true;
            this.SpotsViewStyleListLabel.Location = new System.Drawing.Point(8, 11);
            this.SpotsViewStyleListLabel.Text = "Spots are shown:";
            this.SpotsViewStyleListLabel.Name = "SpotsViewStyleListLabel";
            // 
            // SpotsViewStyleList
            // 
            this.SpotsViewStyleList.Location = new System.Drawing.Point(268, 8);
            this.SpotsViewStyleList.Size = new System.Drawing.Size(200, 21);
            this.SpotsViewStyleList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpotsViewStyleList.Items.AddRange(new object[] {"By name", "By alpha identifier"});
            this.SpotsViewStyleList.Name = "SpotsViewStyleList";
            // 
            // HorizontalGridScaleLabel
            // 
            this.HorizontalGridScaleLabel.AutoSize = true;
            this.HorizontalGridScaleLabel.Location = new System.Drawing.Point(8, 38);
            this.HorizontalGridScaleLabel.Text = "Horizontal grid scale:";
            this.HorizontalGridScaleLabel.Name = "HorizontalGridScaleLabel";
            // 
            // HorizontalGridScale
            // 
            this.HorizontalGridScale.Location = new System.Drawing.Point(268, 35);
            this.HorizontalGridScale.Size = new System.Drawing.Size(80, 21);
            this.HorizontalGridScale.DecimalPlaces = 2;
            this.HorizontalGridScale.Increment = new decimal(new int[] {1, 0, 0, 65536});
            this.HorizontalGridScale.Maximum = new decimal(new int[] {10, 0, 0, 0});
            this.HorizontalGridScale.Name = "HorizontalGridScale";
            // 
            // FillingProgressEnabled
            // 
            this.FillingProgressEnabled.AutoSize = true;
            this.FillingProgressEnabled.Location = new System.Drawing.Point(8, 62);
            this.FillingProgressEnabled.Text = "Show block filling progress";
            this.FillingProgressEnabled.Name = "FillingProgressEnabled";
            this.FillingProgressEnabled.CheckedChanged += new System.EventHandler(this.FillingProgressEnabled_CheckedChanged);
            // 
            // FillingProgressScaleLabel
            // 
            this.FillingProgressScaleLabel.AutoSize = true;
            this.FillingProgressScaleLabel.Location = new System.Drawing.Point(8, 89);
            this.FillingProgressScaleLabel.Text = "Filling progress scale:";
            this.FillingProgressScaleLabel.Name = "FillingProgressScaleLabel";
            // 
            // FillingProgressScale
            // 
            this.FillingProgressScale.Location = new System.Drawing.Point(268, 86);
            this.FillingProgressScale.Size = new System.Drawing.Size(80, 21);
            this.FillingProgressScale.DecimalPlaces = 2;
            this.FillingProgressScale.Increment = new decimal(new int[] {1, 0, 0, 65536});
            this.FillingProgressScale.Maximum = new decimal(new int[] {10, 0, 0, 0});
            this.FillingProgressScale.Name = "FillingProgressScale";
            // 
            // importExcelTabPage
            // 
            this.importExcelTabPage.Controls.Add(this.startCellAddressTextBoxLabel);
            this.importExcelTabPage.Controls.Add(this.startCellAddressTextBox);
            this.importExcelTabPage.Controls.Add(this.selectSheetToImportCheckBox);
            this.importExcelTabPage.AutoScroll = true;
            this.importExcelTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.importExcelTabPage.Text = "Excel import";
            this.importExcelTabPage.UseVisualStyleBackColor = true;
            this.importExcelTabPage.Name = "importExcelTabPage";
            // 
            // startCellAddressTextBoxLabel
            // 
            this.startCellAddressTextBoxLabel.AutoSize = true;
            this.startCellAddressTextBoxLabel.Location = new System.Drawing.Point(8, 11);
            this.startCellAddressTextBoxLabel.Text = "Start cell address:";
            this.startCellAddressTextBoxLabel.Name = "startCellAddressTextBoxLabel";
            // 
            // startCellAddressTextBox
            // 
            this.startCellAddressTextBox.Location = new System.Drawing.Point(268, 8);
            this.startCellAddressTextBox.Size = new System.Drawing.Size(80, 21);
            this.startCellAddressTextBox.Name = "startCellAddressTextBox";
            // 
            // selectSheetToImportCheckBox
            // 
            this.selectSheetToImportCheckBox.AutoSize = true;
            this.selectSheetToImportCheckBox.Location = new System.Drawing.Point(8, 35);
            this.selectSheetToImportCheckBox.Text = "Select the sheet to import";
            this.selectSheetToImportCheckBox.Name = "selectSheetToImportCheckBox";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(860, 540);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.Controls.Add(this.optionsTabControl);
            this.Controls.Add(this.optionsListView);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "OptionsForm";
            this.importExcelTabPage.ResumeLayout(false);
            this.importExcelTabPage.PerformLayout();
            this.viewPage.ResumeLayout(false);
            this.viewPage.PerformLayout();
            this.logbookPage.ResumeLayout(false);
            this.logbookPage.PerformLayout();
            this.keyboardPage.ResumeLayout(false);
            this.keyboardPage.PerformLayout();
            this.mousePage.ResumeLayout(false);
            this.mousePage.PerformLayout();
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            this.colorsPage.ResumeLayout(false);
            this.colorsPage.PerformLayout();
            this.reportSaveTypeGroupBox.ResumeLayout(false);
            this.reportSaveTypeGroupBox.PerformLayout();
            this.reportSaveParamsPage.ResumeLayout(false);
            this.reportSaveParamsPage.PerformLayout();
            this.externalProcessorPanel.ResumeLayout(false);
            this.externalProcessorPanel.PerformLayout();
            this.xsltTemplatePanel.ResumeLayout(false);
            this.xsltTemplatePanel.PerformLayout();
            this.reportsPage.ResumeLayout(false);
            this.reportsPage.PerformLayout();
            this.spotTypesPage.ResumeLayout(false);
            this.spotTypesPage.PerformLayout();
            this.paymentTypesPage.ResumeLayout(false);
            this.paymentTypesPage.PerformLayout();
            this.staticBlocksPage.ResumeLayout(false);
            this.staticBlocksPage.PerformLayout();
            this.balanceStatusesGroupBox.ResumeLayout(false);
            this.balanceStatusesGroupBox.PerformLayout();
            this.readOnlyStatusesGroupBox.ResumeLayout(false);
            this.readOnlyStatusesGroupBox.PerformLayout();
            this.statusesPage.ResumeLayout(false);
            this.statusesPage.PerformLayout();
            this.presetsPage.ResumeLayout(false);
            this.presetsPage.PerformLayout();
            this.attributesPage.ResumeLayout(false);
            this.attributesPage.PerformLayout();
            this.notEmptyBlockOverflowCheckableGroupBox.ResumeLayout(false);
            this.notEmptyBlockOverflowCheckableGroupBox.PerformLayout();
            this.lengthControlOverflowCheckableGroupBox.ResumeLayout(false);
            this.lengthControlOverflowCheckableGroupBox.PerformLayout();
            this.nonrepeatableIntervalCheckableGroupBox.ResumeLayout(false);
            this.nonrepeatableIntervalCheckableGroupBox.PerformLayout();
            this.conflictPage.ResumeLayout(false);
            this.conflictPage.PerformLayout();
            this.generalOptionsTabPage.ResumeLayout(false);
            this.generalOptionsTabPage.PerformLayout();
            this.buttonsPanel.ResumeLayout(false);
            this.buttonsPanel.PerformLayout();
            this.optionsTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Timer doubleClickTimer;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowser;
        private System.Windows.Forms.BindingSource attrSource;
        private System.Windows.Forms.BindingSource PaymentTypesBindingSource;
        private System.Windows.Forms.TabControl optionsTabControl;
        private System.Windows.Forms.ListView optionsListView;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabPage generalOptionsTabPage;
        private System.Windows.Forms.Label currencyNameTextBoxLabel;
        private System.Windows.Forms.TextBox currencyNameTextBox;
        private System.Windows.Forms.Label defaultPhonogramDurationLabel;
        private System.Windows.Forms.TextBox defaultPhonogramDuration;
        private System.Windows.Forms.Label defaultDirectInclusionDurationTextBoxLabel;
        private System.Windows.Forms.TextBox defaultDirectInclusionDurationTextBox;
        private System.Windows.Forms.Label defaultDurationInnerPhonogramTextBoxLabel;
        private System.Windows.Forms.TextBox defaultDurationInnerPhonogramTextBox;
        private System.Windows.Forms.Label defaultPeridDelayForBillTextBoxLabel;
        private System.Windows.Forms.TextBox defaultPeridDelayForBillTextBox;
        private System.Windows.Forms.Label roundPrecissionComboBoxLabel;
        private System.Windows.Forms.ComboBox roundPrecissionComboBox;
        private System.Windows.Forms.Label roundTypePrecissionComboBoxLabel;
        private System.Windows.Forms.ComboBox roundTypePrecissionComboBox;
        private System.Windows.Forms.Label DefaultSpotPositionsComboBoxLabel;
        private System.Windows.Forms.ComboBox DefaultSpotPositionsComboBox;
        private System.Windows.Forms.CheckBox vatEnableCheckBox;
        private System.Windows.Forms.Label vatValueTextBoxLabel;
        private System.Windows.Forms.TextBox vatValueTextBox;
        private System.Windows.Forms.Label MpNameTemplateLabel;
        private System.Windows.Forms.TextBox MpNameTemplateTextBox;
        private System.Windows.Forms.Button MpNameTemplateButton;
        private System.Windows.Forms.Label MpTemplateCounterTextBoxLabel;
        private System.Windows.Forms.TextBox MpTemplateCounterTextBox;
        private System.Windows.Forms.CheckBox BillAutoNameGenerateCheckBox;
        private System.Windows.Forms.CheckBox HideIgniredMediaPlansCheckBox;
        private System.Windows.Forms.CheckBox disableEqualsMpNameСheckBox;
        private System.Windows.Forms.CheckBox simplifiedStateControlСheckBox;
        private System.Windows.Forms.CheckBox simplifiedModeControlСheckBox;
        private System.Windows.Forms.CheckBox MediaplanPeriodBySpotsCheckBox;
        private System.Windows.Forms.CheckBox ExtInfoForOccupationTimeCheckBox;
        private System.Windows.Forms.ContextMenuStrip MpNameTemplateContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem templateUserTextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateCounterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateCounter2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateCounter3MenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateCounter4MenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateCovenanteeNameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateTrariffScaleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateNetworkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateDayMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateMonthMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateMonthNameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateYear2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateYear4MenuItem;
        private System.Windows.Forms.ToolStripMenuItem templatePeriodMenuItem;
        private System.Windows.Forms.TabPage conflictPage;
        private System.Windows.Forms.CheckBox voiceRepeatCheckBox;
        private System.Windows.Forms.CheckBox useStaticSpotsInBlock;
        private System.Windows.Forms.CheckBox oneClientConflictCheck;
        private System.Windows.Forms.CheckBox disallowAddSpotToOverflowBlockCheck;
        private System.Windows.Forms.CheckBox disallowChangeStateToReservedWithOverflowBlockCheck;
        private System.Windows.Forms.Label severalSpotsInBlockListLabel;
        private System.Windows.Forms.ComboBox severalSpotsInBlockList;
        private System.Windows.Forms.Label emptyPhLabelsListLabel;
        private System.Windows.Forms.ComboBox emptyPhLabelsList;
        private System.Windows.Forms.Label controlBlockPhBroadcastsListLabel;
        private System.Windows.Forms.ComboBox controlBlockPhBroadcastsList;
        private System.Windows.Forms.Label controlBlocWithoutBroadcastListLabel;
        private System.Windows.Forms.ComboBox controlBlocWithoutBroadcastList;
        private System.Windows.Forms.Label controlPhWithoutBroadcastListLabel;
        private System.Windows.Forms.ComboBox controlPhWithoutBroadcastList;
        private System.Windows.Forms.Label checkSpotsPositionsListLabel;
        private System.Windows.Forms.ComboBox checkSpotsPositionsList;
        private storm.controls.CheckableGroupBox nonrepeatableIntervalCheckableGroupBox;
        private System.Windows.Forms.TextBox nonrepeatableIntervalTextBox;
        private storm.controls.CheckableGroupBox lengthControlOverflowCheckableGroupBox;
        private System.Windows.Forms.TextBox lengthControlOverflowTextBox;
        private storm.controls.CheckableGroupBox notEmptyBlockOverflowCheckableGroupBox;
        private System.Windows.Forms.TextBox notEmptyBlockOverflowLenghtTextBox;
        private System.Windows.Forms.Label possibleConflictsLabel;
        private System.Windows.Forms.DataGridView dataGridPossibleConflicts;
        private System.Windows.Forms.TabPage attributesPage;
        private System.Windows.Forms.RadioButton radioAttributesRadioButton;
        private System.Windows.Forms.RadioButton jinglesAttributesRadioButton;
        private System.Windows.Forms.RadioButton musicAttributesRadioButton;
        private System.Windows.Forms.RadioButton programAttributesRadioButton;
        private System.Windows.Forms.RadioButton newsAttributesRadioButton;
        private System.Windows.Forms.DataGridView attributesDataGridView;
        private System.Windows.Forms.TabPage presetsPage;
        private System.Windows.Forms.Label NetworksLabel;
        private System.Windows.Forms.ListBox NetworksList;
        private System.Windows.Forms.Label RegionsLabel;
        private System.Windows.Forms.TreeView RegionsTreeView;
        private System.Windows.Forms.Button InsertScheduleBtn;
        private System.Windows.Forms.Button RemoveScheduleBtn;
        private System.Windows.Forms.Label AvailableSchedulesLabel;
        private System.Windows.Forms.CheckedListBox AvailableSchedules;
        private System.Windows.Forms.ContextMenuStrip PresetEditContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AddRegionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveRegionMenuItem;
        private System.Windows.Forms.TabPage statusesPage;
        private System.Windows.Forms.GroupBox readOnlyStatusesGroupBox;
        private System.Windows.Forms.CheckBox ApprovedForReadingCheckBox;
        private System.Windows.Forms.CheckBox BlockedForReadingCheckBox;
        private System.Windows.Forms.CheckBox ReservedForReadingCheckBox;
        private System.Windows.Forms.CheckBox OnAirForReadingCheckBox;
        private System.Windows.Forms.GroupBox balanceStatusesGroupBox;
        private System.Windows.Forms.CheckBox NoneForBalanceCheckBox;
        private System.Windows.Forms.CheckBox AgreedForBalanceCheckBox;
        private System.Windows.Forms.CheckBox ApprovedForBalanceCheckBox;
        private System.Windows.Forms.CheckBox ReservedForBalanceCheckBox;
        private System.Windows.Forms.CheckBox OnAirForBalanceCheckBox;
        private System.Windows.Forms.CheckBox BlockedForBalanceCheckBox;
        private System.Windows.Forms.CheckBox ClosedForBalanceCheckBox;
        private System.Windows.Forms.TabPage staticBlocksPage;
        private System.Windows.Forms.DataGridView SheduleServiceDataGrid;
        private System.Windows.Forms.TabPage paymentTypesPage;
        private System.Windows.Forms.DataGridView PaymentTypesDataGridView;
        private storm.controls.DataGridViewColoredColumn PaymentTypeColumn;
        private System.Windows.Forms.DataGridViewButtonColumn PaymentTypeColorButtonColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColorTypeColumn;
        private System.Windows.Forms.TextBox SpotsType;
        private System.Windows.Forms.Button AddSpotType;
        private System.Windows.Forms.Button RemoveSpotType;
        private System.Windows.Forms.TabPage spotTypesPage;
        private System.Windows.Forms.DataGridView SpotTypesDataGridView;
        private System.Windows.Forms.Button addSpotTypeButton;
        private System.Windows.Forms.Button editSpotTypeButton;
        private System.Windows.Forms.Button removeSpotTypeButton;
        private System.Windows.Forms.TabPage reportsPage;
        private System.Windows.Forms.DataGridView reportTemplatesGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn reportTemplateActiveColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportTemplateApplicationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportTemplateNameColumn;
        private System.Windows.Forms.Button AddNewReport;
        private System.Windows.Forms.Button EditReportButton;
        private System.Windows.Forms.Button RemoveReport;
        private System.Windows.Forms.Label reportProcessorTypeLabel;
        private System.Windows.Forms.ComboBox reportProcessorTypeComboBox;
        private System.Windows.Forms.Panel xsltTemplatePanel;
        private System.Windows.Forms.Button pasteClipboardButton;
        private System.Windows.Forms.Button pasteFileButton;
        private System.Windows.Forms.TextBox xsltTemplateTextBox;
        private System.Windows.Forms.Panel externalProcessorPanel;
        private System.Windows.Forms.Label selectedExternalProcessorLabel;
        private System.Windows.Forms.ComboBox selectedExternalProcessorComboBox;
        private System.Windows.Forms.TabPage reportSaveParamsPage;
        private System.Windows.Forms.Label ReportCatalogLabel;
        private System.Windows.Forms.TextBox ReportCatalogTextBox;
        private System.Windows.Forms.Button SelectCatalogButton;
        private System.Windows.Forms.CheckBox openReportCheckBox;
        private System.Windows.Forms.GroupBox reportSaveTypeGroupBox;
        private System.Windows.Forms.RadioButton createNewReportRadioButton;
        private System.Windows.Forms.RadioButton overrideReportRadioButton;
        private System.Windows.Forms.RadioButton askReportRadioButton;
        private System.Windows.Forms.TabPage colorsPage;
        private System.Windows.Forms.ListBox elementsListBox;
        private System.Windows.Forms.Label foreColorLabel;
        private storm.controls.ColorComboBox foreColorComboBox;
        private System.Windows.Forms.Button customForeColorButton;
        private System.Windows.Forms.Label backColorLabel;
        private storm.controls.ColorComboBox backColorComboBox;
        private System.Windows.Forms.Button customBackColorButton;
        private System.Windows.Forms.GroupBox fontGroupBox;
        private System.Windows.Forms.CheckBox boldCheckBox;
        private System.Windows.Forms.CheckBox italicCheckBox;
        private System.Windows.Forms.CheckBox underlineCheckBox;
        private System.Windows.Forms.Button useDefaultsButton;
        private System.Windows.Forms.TabPage mousePage;
        private System.Windows.Forms.ListBox mouseActionsListBox;
        private System.Windows.Forms.ListBox mouseClicksListBox;
        private System.Windows.Forms.Button removeMouseClickButton;
        private System.Windows.Forms.Label clickSensorLabel;
        private System.Windows.Forms.TabPage keyboardPage;
        private System.Windows.Forms.DataGridView ShortcutsDataGrid;
        private System.Windows.Forms.TabPage logbookPage;
        private System.Windows.Forms.CheckBox EnableLogWriter;
        private System.Windows.Forms.Label CacheBookPathLabel;
        private System.Windows.Forms.TextBox CacheBookPath;
        private System.Windows.Forms.Button SetLogPathBtn;
        private System.Windows.Forms.DataGridView ActionsDataGrid;
        private System.Windows.Forms.TabPage viewPage;
        private System.Windows.Forms.Label SpotsViewStyleListLabel;
        private System.Windows.Forms.ComboBox SpotsViewStyleList;
        private System.Windows.Forms.Label HorizontalGridScaleLabel;
        private System.Windows.Forms.NumericUpDown HorizontalGridScale;
        private System.Windows.Forms.CheckBox FillingProgressEnabled;
        private System.Windows.Forms.Label FillingProgressScaleLabel;
        private System.Windows.Forms.NumericUpDown FillingProgressScale;
        private System.Windows.Forms.TabPage importExcelTabPage;
        private System.Windows.Forms.Label startCellAddressTextBoxLabel;
        private System.Windows.Forms.TextBox startCellAddressTextBox;
        private System.Windows.Forms.CheckBox selectSheetToImportCheckBox;
    }
}
