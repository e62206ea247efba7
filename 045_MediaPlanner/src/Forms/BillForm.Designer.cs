namespace MediaPlanner.Forms
{
    partial class BillForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.numberLabel = new System.Windows.Forms.Label();
            this.numberTextBox = new System.Windows.Forms.TextBox();
            this.dateCheckBox = new System.Windows.Forms.CheckBox();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.covenanteeLabel = new System.Windows.Forms.Label();
            this.covenanteeComboBox = new System.Windows.Forms.ComboBox();
            this.organizationLabel = new System.Windows.Forms.Label();
            this.organizationComboBox = new System.Windows.Forms.ComboBox();
            this.mediaPlansLabel = new System.Windows.Forms.Label();
            this.mediaPlansListBox = new System.Windows.Forms.CheckedListBox();
            this.servicesLabel = new System.Windows.Forms.Label();
            this.servicesGrid = new System.Windows.Forms.DataGridView();
            this.serviceNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serviceCostColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.editTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.autoRadioButton = new System.Windows.Forms.RadioButton();
            this.manualRadioButton = new System.Windows.Forms.RadioButton();
            this.priceLabel = new System.Windows.Forms.Label();
            this.priceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spotsCountLabel = new System.Windows.Forms.Label();
            this.spotsCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.barterCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.servicesGrid)).BeginInit();
            this.editTypeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.priceNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spotsCountNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // numberLabel
            // 
            this.numberLabel.AutoSize = true;
            this.numberLabel.Location = new System.Drawing.Point(12, 15);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Text = "Number:";
            // 
            // numberTextBox
            // 
            this.numberTextBox.Location = new System.Drawing.Point(120, 12);
            this.numberTextBox.Name = "numberTextBox";
            this.numberTextBox.Size = new System.Drawing.Size(150, 20);
            // 
            // dateCheckBox
            // 
            this.dateCheckBox.AutoSize = true;
            this.dateCheckBox.Location = new System.Drawing.Point(290, 14);
            this.dateCheckBox.Name = "dateCheckBox";
            this.dateCheckBox.Text = "Date:";
            this.dateCheckBox.CheckedChanged += new System.EventHandler(this.dateCheckBox_CheckedChanged);
            // 
            // datePicker
            // 
            this.datePicker.Location = new System.Drawing.Point(360, 12);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(140, 20);
            // 
            // covenanteeLabel
            // 
            this.covenanteeLabel.AutoSize = true;
            this.covenanteeLabel.Location = new System.Drawing.Point(12, 41);
            this.covenanteeLabel.Name = "covenanteeLabel";
            this.covenanteeLabel.Text = "Contractor:";
            // 
            // covenanteeComboBox
            // 
            this.covenanteeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.covenanteeComboBox.Location = new System.Drawing.Point(120, 38);
            this.covenanteeComboBox.Name = "covenanteeComboBox";
            this.covenanteeComboBox.Size = new System.Drawing.Size(380, 21);
            this.covenanteeComboBox.SelectedIndexChanged += new System.EventHandler(this.covenanteeComboBox_SelectedIndexChanged);
            // 
            // organizationLabel
            // 
            this.organizationLabel.AutoSize = true;
            this.organizationLabel.Location = new System.Drawing.Point(12, 68);
            this.organizationLabel.Name = "organizationLabel";
            this.organizationLabel.Text = "Payer:";
            // 
            // organizationComboBox
            // 
            this.organizationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.organizationComboBox.Location = new System.Drawing.Point(120, 65);
            this.organizationComboBox.Name = "organizationComboBox";
            this.organizationComboBox.Size = new System.Drawing.Size(380, 21);
            // 
            // mediaPlansLabel
            // 
            this.mediaPlansLabel.AutoSize = true;
            this.mediaPlansLabel.Location = new System.Drawing.Point(12, 95);
            this.mediaPlansLabel.Name = "mediaPlansLabel";
            this.mediaPlansLabel.Text = "Media plans:";
            // 
            // mediaPlansListBox
            // 
            this.mediaPlansListBox.CheckOnClick = true;
            this.mediaPlansListBox.Location = new System.Drawing.Point(120, 92);
            this.mediaPlansListBox.Name = "mediaPlansListBox";
            this.mediaPlansListBox.Size = new System.Drawing.Size(380, 124);
            this.mediaPlansListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.mediaPlansListBox_ItemCheck);
            // 
            // servicesLabel
            // 
            this.servicesLabel.AutoSize = true;
            this.servicesLabel.Location = new System.Drawing.Point(12, 225);
            this.servicesLabel.Name = "servicesLabel";
            this.servicesLabel.Text = "Services:";
            // 
            // servicesGrid
            // 
            this.servicesGrid.AutoGenerateColumns = false;
            this.servicesGrid.RowHeadersWidth = 24;
            this.servicesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.servicesGrid.Location = new System.Drawing.Point(120, 222);
            this.servicesGrid.Name = "servicesGrid";
            this.servicesGrid.Size = new System.Drawing.Size(380, 124);
            this.servicesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.serviceNameColumn, this.serviceCostColumn });
            this.servicesGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.servicesGrid_UserDeletingRow);
            this.servicesGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.servicesGrid_CellValueChanged);
            // 
            // serviceNameColumn
            // 
            this.serviceNameColumn.DataPropertyName = "ServiceName";
            this.serviceNameColumn.HeaderText = "Service";
            // 
            // serviceCostColumn
            // 
            this.serviceCostColumn.DataPropertyName = "ServiceCost";
            this.serviceCostColumn.HeaderText = "Cost";
            // 
            // editTypeGroupBox
            // 
            this.editTypeGroupBox.Controls.Add(this.autoRadioButton);
            this.editTypeGroupBox.Controls.Add(this.manualRadioButton);
            this.editTypeGroupBox.Location = new System.Drawing.Point(12, 354);
            this.editTypeGroupBox.Name = "editTypeGroupBox";
            this.editTypeGroupBox.Size = new System.Drawing.Size(488, 46);
            this.editTypeGroupBox.Text = "Cost and spots";
            // 
            // autoRadioButton
            // 
            this.autoRadioButton.AutoSize = true;
            this.autoRadioButton.Location = new System.Drawing.Point(12, 18);
            this.autoRadioButton.Name = "autoRadioButton";
            this.autoRadioButton.Text = "From the media plans and services";
            this.autoRadioButton.CheckedChanged += new System.EventHandler(this.autoRadioButton_CheckedChanged);
            // 
            // manualRadioButton
            // 
            this.manualRadioButton.AutoSize = true;
            this.manualRadioButton.Location = new System.Drawing.Point(260, 18);
            this.manualRadioButton.Name = "manualRadioButton";
            this.manualRadioButton.Text = "Entered";
            // 
            // priceLabel
            // 
            this.priceLabel.AutoSize = true;
            this.priceLabel.Location = new System.Drawing.Point(12, 413);
            this.priceLabel.Name = "priceLabel";
            this.priceLabel.Text = "Cost:";
            // 
            // priceNumericUpDown
            // 
            this.priceNumericUpDown.DecimalPlaces = 2;
            this.priceNumericUpDown.Maximum = 1000000000;
            this.priceNumericUpDown.Location = new System.Drawing.Point(120, 410);
            this.priceNumericUpDown.Name = "priceNumericUpDown";
            this.priceNumericUpDown.Size = new System.Drawing.Size(150, 20);
            // 
            // spotsCountLabel
            // 
            this.spotsCountLabel.AutoSize = true;
            this.spotsCountLabel.Location = new System.Drawing.Point(290, 413);
            this.spotsCountLabel.Name = "spotsCountLabel";
            this.spotsCountLabel.Text = "Spots:";
            // 
            // spotsCountNumericUpDown
            // 
            this.spotsCountNumericUpDown.Maximum = 1000000;
            this.spotsCountNumericUpDown.Location = new System.Drawing.Point(360, 410);
            this.spotsCountNumericUpDown.Name = "spotsCountNumericUpDown";
            this.spotsCountNumericUpDown.Size = new System.Drawing.Size(140, 20);
            // 
            // barterCheckBox
            // 
            this.barterCheckBox.AutoSize = true;
            this.barterCheckBox.Location = new System.Drawing.Point(120, 438);
            this.barterCheckBox.Name = "barterCheckBox";
            this.barterCheckBox.Text = "Barter";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(344, 476);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(425, 476);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // BillForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(512, 511);
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.numberTextBox);
            this.Controls.Add(this.dateCheckBox);
            this.Controls.Add(this.datePicker);
            this.Controls.Add(this.covenanteeLabel);
            this.Controls.Add(this.covenanteeComboBox);
            this.Controls.Add(this.organizationLabel);
            this.Controls.Add(this.organizationComboBox);
            this.Controls.Add(this.mediaPlansLabel);
            this.Controls.Add(this.mediaPlansListBox);
            this.Controls.Add(this.servicesLabel);
            this.Controls.Add(this.servicesGrid);
            this.Controls.Add(this.editTypeGroupBox);
            this.Controls.Add(this.priceLabel);
            this.Controls.Add(this.priceNumericUpDown);
            this.Controls.Add(this.spotsCountLabel);
            this.Controls.Add(this.spotsCountNumericUpDown);
            this.Controls.Add(this.barterCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bill";
            ((System.ComponentModel.ISupportInitialize)(this.spotsCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceNumericUpDown)).EndInit();
            this.editTypeGroupBox.ResumeLayout(false);
            this.editTypeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.servicesGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.TextBox numberTextBox;
        private System.Windows.Forms.CheckBox dateCheckBox;
        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.Label covenanteeLabel;
        private System.Windows.Forms.ComboBox covenanteeComboBox;
        private System.Windows.Forms.Label organizationLabel;
        private System.Windows.Forms.ComboBox organizationComboBox;
        private System.Windows.Forms.Label mediaPlansLabel;
        private System.Windows.Forms.CheckedListBox mediaPlansListBox;
        private System.Windows.Forms.Label servicesLabel;
        private System.Windows.Forms.DataGridView servicesGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn serviceNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serviceCostColumn;
        private System.Windows.Forms.GroupBox editTypeGroupBox;
        private System.Windows.Forms.RadioButton autoRadioButton;
        private System.Windows.Forms.RadioButton manualRadioButton;
        private System.Windows.Forms.Label priceLabel;
        private System.Windows.Forms.NumericUpDown priceNumericUpDown;
        private System.Windows.Forms.Label spotsCountLabel;
        private System.Windows.Forms.NumericUpDown spotsCountNumericUpDown;
        private System.Windows.Forms.CheckBox barterCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
