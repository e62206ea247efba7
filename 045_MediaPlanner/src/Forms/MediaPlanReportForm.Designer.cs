namespace MediaPlanner.Forms
{
    partial class MediaPlanReportForm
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
            this.mediaPlanLabel = new System.Windows.Forms.Label();
            this.mediaPlanComboBox = new System.Windows.Forms.ComboBox();
            this.periodLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.versionLabel = new System.Windows.Forms.Label();
            this.versionComboBox = new System.Windows.Forms.ComboBox();
            this.hideEmptyCellsCheckBox = new System.Windows.Forms.CheckBox();
            this.hideEmptyRowsCheckBox = new System.Windows.Forms.CheckBox();
            this.showDiscountsCheckBox = new System.Windows.Forms.CheckBox();
            this.showOneMonthOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.showRollInfoCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mediaPlanLabel
            // 
            this.mediaPlanLabel.AutoSize = true;
            this.mediaPlanLabel.Location = new System.Drawing.Point(12, 15);
            this.mediaPlanLabel.Name = "mediaPlanLabel";
            this.mediaPlanLabel.Text = "Media plan:";
            // 
            // mediaPlanComboBox
            // 
            this.mediaPlanComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mediaPlanComboBox.Location = new System.Drawing.Point(110, 12);
            this.mediaPlanComboBox.Name = "mediaPlanComboBox";
            this.mediaPlanComboBox.Size = new System.Drawing.Size(270, 21);
            this.mediaPlanComboBox.SelectedIndexChanged += new System.EventHandler(this.mediaPlanComboBox_SelectedIndexChanged);
            // 
            // periodLabel
            // 
            this.periodLabel.AutoSize = true;
            this.periodLabel.Location = new System.Drawing.Point(12, 42);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Text = "Period:";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Location = new System.Drawing.Point(110, 39);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(130, 20);
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(250, 39);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(130, 20);
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(12, 68);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Text = "Version:";
            // 
            // versionComboBox
            // 
            this.versionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.versionComboBox.Location = new System.Drawing.Point(110, 65);
            this.versionComboBox.Name = "versionComboBox";
            this.versionComboBox.Size = new System.Drawing.Size(270, 21);
            // 
            // hideEmptyCellsCheckBox
            // 
            this.hideEmptyCellsCheckBox.AutoSize = true;
            this.hideEmptyCellsCheckBox.Location = new System.Drawing.Point(12, 96);
            this.hideEmptyCellsCheckBox.Name = "hideEmptyCellsCheckBox";
            this.hideEmptyCellsCheckBox.Text = "Hide empty rows of the grid";
            // 
            // hideEmptyRowsCheckBox
            // 
            this.hideEmptyRowsCheckBox.AutoSize = true;
            this.hideEmptyRowsCheckBox.Location = new System.Drawing.Point(12, 120);
            this.hideEmptyRowsCheckBox.Name = "hideEmptyRowsCheckBox";
            this.hideEmptyRowsCheckBox.Text = "Hide empty columns of the grid";
            // 
            // showDiscountsCheckBox
            // 
            this.showDiscountsCheckBox.AutoSize = true;
            this.showDiscountsCheckBox.Location = new System.Drawing.Point(12, 144);
            this.showDiscountsCheckBox.Name = "showDiscountsCheckBox";
            this.showDiscountsCheckBox.Text = "Show the discounts";
            // 
            // showOneMonthOnlyCheckBox
            // 
            this.showOneMonthOnlyCheckBox.AutoSize = true;
            this.showOneMonthOnlyCheckBox.Location = new System.Drawing.Point(12, 168);
            this.showOneMonthOnlyCheckBox.Name = "showOneMonthOnlyCheckBox";
            this.showOneMonthOnlyCheckBox.Text = "One month only";
            // 
            // showRollInfoCheckBox
            // 
            this.showRollInfoCheckBox.AutoSize = true;
            this.showRollInfoCheckBox.Location = new System.Drawing.Point(12, 192);
            this.showRollInfoCheckBox.Name = "showRollInfoCheckBox";
            this.showRollInfoCheckBox.Text = "Show the broadcast order";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(224, 232);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(305, 232);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // MediaPlanReportForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(392, 267);
            this.Controls.Add(this.mediaPlanLabel);
            this.Controls.Add(this.mediaPlanComboBox);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.versionComboBox);
            this.Controls.Add(this.hideEmptyCellsCheckBox);
            this.Controls.Add(this.hideEmptyRowsCheckBox);
            this.Controls.Add(this.showDiscountsCheckBox);
            this.Controls.Add(this.showOneMonthOnlyCheckBox);
            this.Controls.Add(this.showRollInfoCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaPlanReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Media plan report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mediaPlanLabel;
        private System.Windows.Forms.ComboBox mediaPlanComboBox;
        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.ComboBox versionComboBox;
        private System.Windows.Forms.CheckBox hideEmptyCellsCheckBox;
        private System.Windows.Forms.CheckBox hideEmptyRowsCheckBox;
        private System.Windows.Forms.CheckBox showDiscountsCheckBox;
        private System.Windows.Forms.CheckBox showOneMonthOnlyCheckBox;
        private System.Windows.Forms.CheckBox showRollInfoCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
