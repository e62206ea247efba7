namespace MediaPlanner.Forms
{
    partial class DaypartSelectionForm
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
            this.daypartsListBox = new System.Windows.Forms.ListBox();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.timeStartCheckBox = new System.Windows.Forms.CheckBox();
            this.timeStartPicker = new System.Windows.Forms.DateTimePicker();
            this.timeEndCheckBox = new System.Windows.Forms.CheckBox();
            this.timeEndPicker = new System.Windows.Forms.DateTimePicker();
            this.weekDaysListBox = new System.Windows.Forms.CheckedListBox();
            this.blockTypesListBox = new System.Windows.Forms.CheckedListBox();
            this.hideEmptyRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.hideEmptyColumnsCheckBox = new System.Windows.Forms.CheckBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // daypartsListBox
            // 
            this.daypartsListBox.Location = new System.Drawing.Point(12, 12);
            this.daypartsListBox.Name = "daypartsListBox";
            this.daypartsListBox.Size = new System.Drawing.Size(180, 248);
            this.daypartsListBox.SelectedIndexChanged += new System.EventHandler(this.daypartsListBox_SelectedIndexChanged);
            this.daypartsListBox.DoubleClick += new System.EventHandler(this.okButton_Click);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(12, 266);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(87, 23);
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(105, 266);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(87, 23);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(204, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(280, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(220, 20);
            // 
            // timeStartCheckBox
            // 
            this.timeStartCheckBox.AutoSize = true;
            this.timeStartCheckBox.Location = new System.Drawing.Point(204, 40);
            this.timeStartCheckBox.Name = "timeStartCheckBox";
            this.timeStartCheckBox.Text = "From:";
            // 
            // timeStartPicker
            // 
            this.timeStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timeStartPicker.ShowUpDown = true;
            this.timeStartPicker.Location = new System.Drawing.Point(280, 38);
            this.timeStartPicker.Name = "timeStartPicker";
            this.timeStartPicker.Size = new System.Drawing.Size(100, 20);
            // 
            // timeEndCheckBox
            // 
            this.timeEndCheckBox.AutoSize = true;
            this.timeEndCheckBox.Location = new System.Drawing.Point(204, 66);
            this.timeEndCheckBox.Name = "timeEndCheckBox";
            this.timeEndCheckBox.Text = "To:";
            // 
            // timeEndPicker
            // 
            this.timeEndPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timeEndPicker.ShowUpDown = true;
            this.timeEndPicker.Location = new System.Drawing.Point(280, 64);
            this.timeEndPicker.Name = "timeEndPicker";
            this.timeEndPicker.Size = new System.Drawing.Size(100, 20);
            // 
            // weekDaysListBox
            // 
            this.weekDaysListBox.CheckOnClick = true;
            this.weekDaysListBox.Location = new System.Drawing.Point(204, 92);
            this.weekDaysListBox.Name = "weekDaysListBox";
            this.weekDaysListBox.Size = new System.Drawing.Size(145, 109);
            // 
            // blockTypesListBox
            // 
            this.blockTypesListBox.CheckOnClick = true;
            this.blockTypesListBox.Location = new System.Drawing.Point(355, 92);
            this.blockTypesListBox.Name = "blockTypesListBox";
            this.blockTypesListBox.Size = new System.Drawing.Size(145, 109);
            // 
            // hideEmptyRowsCheckBox
            // 
            this.hideEmptyRowsCheckBox.AutoSize = true;
            this.hideEmptyRowsCheckBox.Location = new System.Drawing.Point(204, 210);
            this.hideEmptyRowsCheckBox.Name = "hideEmptyRowsCheckBox";
            this.hideEmptyRowsCheckBox.Text = "Hide empty rows";
            // 
            // hideEmptyColumnsCheckBox
            // 
            this.hideEmptyColumnsCheckBox.AutoSize = true;
            this.hideEmptyColumnsCheckBox.Location = new System.Drawing.Point(204, 236);
            this.hideEmptyColumnsCheckBox.Name = "hideEmptyColumnsCheckBox";
            this.hideEmptyColumnsCheckBox.Text = "Hide empty columns";
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(425, 237);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(344, 296);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(425, 296);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // DaypartSelectionForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(512, 331);
            this.Controls.Add(this.daypartsListBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.timeStartCheckBox);
            this.Controls.Add(this.timeStartPicker);
            this.Controls.Add(this.timeEndCheckBox);
            this.Controls.Add(this.timeEndPicker);
            this.Controls.Add(this.weekDaysListBox);
            this.Controls.Add(this.blockTypesListBox);
            this.Controls.Add(this.hideEmptyRowsCheckBox);
            this.Controls.Add(this.hideEmptyColumnsCheckBox);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DaypartSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dayparts";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox daypartsListBox;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.CheckBox timeStartCheckBox;
        private System.Windows.Forms.DateTimePicker timeStartPicker;
        private System.Windows.Forms.CheckBox timeEndCheckBox;
        private System.Windows.Forms.DateTimePicker timeEndPicker;
        private System.Windows.Forms.CheckedListBox weekDaysListBox;
        private System.Windows.Forms.CheckedListBox blockTypesListBox;
        private System.Windows.Forms.CheckBox hideEmptyRowsCheckBox;
        private System.Windows.Forms.CheckBox hideEmptyColumnsCheckBox;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
