namespace MediaPlanner.Forms
{
    partial class TariffScaleSelectForm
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
            this.scalesListBox = new System.Windows.Forms.ListBox();
            this.addButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.networkLabel = new System.Windows.Forms.Label();
            this.networkComboBox = new System.Windows.Forms.ComboBox();
            this.beginDateLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDateCheckBox = new System.Windows.Forms.CheckBox();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.paymentTypeLabel = new System.Windows.Forms.Label();
            this.paymentTypeComboBox = new System.Windows.Forms.ComboBox();
            this.maxDiscountLabel = new System.Windows.Forms.Label();
            this.maxDiscountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxBonusLabel = new System.Windows.Forms.Label();
            this.maxBonusTextBox = new System.Windows.Forms.TextBox();
            this.exchangeRateLabel = new System.Windows.Forms.Label();
            this.exchangeRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.defaultScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.hiddenCheckBox = new System.Windows.Forms.CheckBox();
            this.spotTypesTabControl = new System.Windows.Forms.TabControl();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.maxDiscountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exchangeRateNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // scalesListBox
            // 
            this.scalesListBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.scalesListBox.Location = new System.Drawing.Point(12, 12);
            this.scalesListBox.Name = "scalesListBox";
            this.scalesListBox.Size = new System.Drawing.Size(220, 518);
            this.scalesListBox.SelectedIndexChanged += new System.EventHandler(this.scalesListBox_SelectedIndexChanged);
            // 
            // addButton
            // 
            this.addButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.addButton.Location = new System.Drawing.Point(12, 536);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(70, 23);
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.copyButton.Location = new System.Drawing.Point(87, 536);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(70, 23);
            this.copyButton.Text = "Copy";
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.deleteButton.Location = new System.Drawing.Point(162, 536);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(70, 23);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(244, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(370, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(200, 20);
            // 
            // networkLabel
            // 
            this.networkLabel.AutoSize = true;
            this.networkLabel.Location = new System.Drawing.Point(244, 41);
            this.networkLabel.Name = "networkLabel";
            this.networkLabel.Text = "Network:";
            // 
            // networkComboBox
            // 
            this.networkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.networkComboBox.Location = new System.Drawing.Point(370, 38);
            this.networkComboBox.Name = "networkComboBox";
            this.networkComboBox.Size = new System.Drawing.Size(200, 21);
            // 
            // beginDateLabel
            // 
            this.beginDateLabel.AutoSize = true;
            this.beginDateLabel.Location = new System.Drawing.Point(244, 67);
            this.beginDateLabel.Name = "beginDateLabel";
            this.beginDateLabel.Text = "Begins:";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Location = new System.Drawing.Point(370, 64);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(200, 20);
            // 
            // endDateCheckBox
            // 
            this.endDateCheckBox.AutoSize = true;
            this.endDateCheckBox.Location = new System.Drawing.Point(244, 92);
            this.endDateCheckBox.Name = "endDateCheckBox";
            this.endDateCheckBox.Text = "Ends:";
            this.endDateCheckBox.CheckedChanged += new System.EventHandler(this.endDateCheckBox_CheckedChanged);
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(370, 90);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(200, 20);
            // 
            // paymentTypeLabel
            // 
            this.paymentTypeLabel.AutoSize = true;
            this.paymentTypeLabel.Location = new System.Drawing.Point(244, 119);
            this.paymentTypeLabel.Name = "paymentTypeLabel";
            this.paymentTypeLabel.Text = "Payment type:";
            // 
            // paymentTypeComboBox
            // 
            this.paymentTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paymentTypeComboBox.Location = new System.Drawing.Point(370, 116);
            this.paymentTypeComboBox.Name = "paymentTypeComboBox";
            this.paymentTypeComboBox.Size = new System.Drawing.Size(200, 21);
            // 
            // maxDiscountLabel
            // 
            this.maxDiscountLabel.AutoSize = true;
            this.maxDiscountLabel.Location = new System.Drawing.Point(590, 15);
            this.maxDiscountLabel.Name = "maxDiscountLabel";
            this.maxDiscountLabel.Text = "Max. discount, %:";
            // 
            // maxDiscountNumericUpDown
            // 
            this.maxDiscountNumericUpDown.Maximum = 100;
            this.maxDiscountNumericUpDown.Location = new System.Drawing.Point(720, 12);
            this.maxDiscountNumericUpDown.Name = "maxDiscountNumericUpDown";
            this.maxDiscountNumericUpDown.Size = new System.Drawing.Size(168, 20);
            // 
            // maxBonusLabel
            // 
            this.maxBonusLabel.AutoSize = true;
            this.maxBonusLabel.Location = new System.Drawing.Point(590, 41);
            this.maxBonusLabel.Name = "maxBonusLabel";
            this.maxBonusLabel.Text = "Max. bonus spots:";
            // 
            // maxBonusTextBox
            // 
            this.maxBonusTextBox.Location = new System.Drawing.Point(720, 38);
            this.maxBonusTextBox.Name = "maxBonusTextBox";
            this.maxBonusTextBox.Size = new System.Drawing.Size(168, 20);
            // 
            // exchangeRateLabel
            // 
            this.exchangeRateLabel.AutoSize = true;
            this.exchangeRateLabel.Location = new System.Drawing.Point(590, 67);
            this.exchangeRateLabel.Name = "exchangeRateLabel";
            this.exchangeRateLabel.Text = "Exchange rate:";
            // 
            // exchangeRateNumericUpDown
            // 
            this.exchangeRateNumericUpDown.DecimalPlaces = 2;
            this.exchangeRateNumericUpDown.Maximum = 100000;
            this.exchangeRateNumericUpDown.Location = new System.Drawing.Point(720, 64);
            this.exchangeRateNumericUpDown.Name = "exchangeRateNumericUpDown";
            this.exchangeRateNumericUpDown.Size = new System.Drawing.Size(168, 20);
            // 
            // defaultScaleCheckBox
            // 
            this.defaultScaleCheckBox.AutoSize = true;
            this.defaultScaleCheckBox.Location = new System.Drawing.Point(590, 92);
            this.defaultScaleCheckBox.Name = "defaultScaleCheckBox";
            this.defaultScaleCheckBox.Text = "Default scale";
            // 
            // hiddenCheckBox
            // 
            this.hiddenCheckBox.AutoSize = true;
            this.hiddenCheckBox.Location = new System.Drawing.Point(720, 92);
            this.hiddenCheckBox.Name = "hiddenCheckBox";
            this.hiddenCheckBox.Text = "Hidden";
            // 
            // spotTypesTabControl
            // 
            this.spotTypesTabControl.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.spotTypesTabControl.Location = new System.Drawing.Point(244, 145);
            this.spotTypesTabControl.Name = "spotTypesTabControl";
            this.spotTypesTabControl.Size = new System.Drawing.Size(644, 385);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.saveButton.Location = new System.Drawing.Point(732, 536);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.closeButton.Location = new System.Drawing.Point(813, 536);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // TariffScaleSelectForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.scalesListBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.networkLabel);
            this.Controls.Add(this.networkComboBox);
            this.Controls.Add(this.beginDateLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDateCheckBox);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.paymentTypeLabel);
            this.Controls.Add(this.paymentTypeComboBox);
            this.Controls.Add(this.maxDiscountLabel);
            this.Controls.Add(this.maxDiscountNumericUpDown);
            this.Controls.Add(this.maxBonusLabel);
            this.Controls.Add(this.maxBonusTextBox);
            this.Controls.Add(this.exchangeRateLabel);
            this.Controls.Add(this.exchangeRateNumericUpDown);
            this.Controls.Add(this.defaultScaleCheckBox);
            this.Controls.Add(this.hiddenCheckBox);
            this.Controls.Add(this.spotTypesTabControl);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.closeButton);
            this.Name = "TariffScaleSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tariff scales";
            ((System.ComponentModel.ISupportInitialize)(this.exchangeRateNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDiscountNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox scalesListBox;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.ComboBox networkComboBox;
        private System.Windows.Forms.Label beginDateLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.CheckBox endDateCheckBox;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Label paymentTypeLabel;
        private System.Windows.Forms.ComboBox paymentTypeComboBox;
        private System.Windows.Forms.Label maxDiscountLabel;
        private System.Windows.Forms.NumericUpDown maxDiscountNumericUpDown;
        private System.Windows.Forms.Label maxBonusLabel;
        private System.Windows.Forms.TextBox maxBonusTextBox;
        private System.Windows.Forms.Label exchangeRateLabel;
        private System.Windows.Forms.NumericUpDown exchangeRateNumericUpDown;
        private System.Windows.Forms.CheckBox defaultScaleCheckBox;
        private System.Windows.Forms.CheckBox hiddenCheckBox;
        private System.Windows.Forms.TabControl spotTypesTabControl;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeButton;
    }
}
