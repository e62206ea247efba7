namespace MediaPlanner.Forms
{
    partial class ArrangeLostPhonogramsForm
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
            this.arrangeGroupBox = new System.Windows.Forms.GroupBox();
            this.doNothingRadioButton = new System.Windows.Forms.RadioButton();
            this.deleteRadioButton = new System.Windows.Forms.RadioButton();
            this.moveNearestRadioButton = new System.Windows.Forms.RadioButton();
            this.moveForwardRadioButton = new System.Windows.Forms.RadioButton();
            this.networkLabel = new System.Windows.Forms.Label();
            this.networkComboBox = new System.Windows.Forms.ComboBox();
            this.scheduleLabel = new System.Windows.Forms.Label();
            this.scheduleComboBox = new System.Windows.Forms.ComboBox();
            this.periodLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.arrangeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // arrangeGroupBox
            // 
            this.arrangeGroupBox.Controls.Add(this.doNothingRadioButton);
            this.arrangeGroupBox.Controls.Add(this.deleteRadioButton);
            this.arrangeGroupBox.Controls.Add(this.moveNearestRadioButton);
            this.arrangeGroupBox.Controls.Add(this.moveForwardRadioButton);
            this.arrangeGroupBox.Location = new System.Drawing.Point(12, 12);
            this.arrangeGroupBox.Name = "arrangeGroupBox";
            this.arrangeGroupBox.Size = new System.Drawing.Size(328, 124);
            this.arrangeGroupBox.Text = "Spots whose block is gone";
            // 
            // doNothingRadioButton
            // 
            this.doNothingRadioButton.AutoSize = true;
            this.doNothingRadioButton.Location = new System.Drawing.Point(12, 22);
            this.doNothingRadioButton.Name = "doNothingRadioButton";
            this.doNothingRadioButton.Text = "Leave them";
            // 
            // deleteRadioButton
            // 
            this.deleteRadioButton.AutoSize = true;
            this.deleteRadioButton.Location = new System.Drawing.Point(12, 46);
            this.deleteRadioButton.Name = "deleteRadioButton";
            this.deleteRadioButton.Text = "Delete them";
            // 
            // moveNearestRadioButton
            // 
            this.moveNearestRadioButton.AutoSize = true;
            this.moveNearestRadioButton.Location = new System.Drawing.Point(12, 70);
            this.moveNearestRadioButton.Name = "moveNearestRadioButton";
            this.moveNearestRadioButton.Text = "Move to the nearest block";
            // 
            // moveForwardRadioButton
            // 
            this.moveForwardRadioButton.AutoSize = true;
            this.moveForwardRadioButton.Location = new System.Drawing.Point(12, 94);
            this.moveForwardRadioButton.Name = "moveForwardRadioButton";
            this.moveForwardRadioButton.Text = "Move to the next block";
            // 
            // networkLabel
            // 
            this.networkLabel.AutoSize = true;
            this.networkLabel.Location = new System.Drawing.Point(12, 147);
            this.networkLabel.Name = "networkLabel";
            this.networkLabel.Text = "Network:";
            // 
            // networkComboBox
            // 
            this.networkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.networkComboBox.Location = new System.Drawing.Point(100, 144);
            this.networkComboBox.Name = "networkComboBox";
            this.networkComboBox.Size = new System.Drawing.Size(240, 21);
            this.networkComboBox.SelectedIndexChanged += new System.EventHandler(this.networkComboBox_SelectedIndexChanged);
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.AutoSize = true;
            this.scheduleLabel.Location = new System.Drawing.Point(12, 174);
            this.scheduleLabel.Name = "scheduleLabel";
            this.scheduleLabel.Text = "Schedule:";
            // 
            // scheduleComboBox
            // 
            this.scheduleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scheduleComboBox.Location = new System.Drawing.Point(100, 171);
            this.scheduleComboBox.Name = "scheduleComboBox";
            this.scheduleComboBox.Size = new System.Drawing.Size(240, 21);
            // 
            // periodLabel
            // 
            this.periodLabel.AutoSize = true;
            this.periodLabel.Location = new System.Drawing.Point(12, 201);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Text = "Period:";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Location = new System.Drawing.Point(100, 198);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(115, 20);
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(225, 198);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(115, 20);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(184, 236);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(265, 236);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // ArrangeLostPhonogramsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(352, 271);
            this.Controls.Add(this.arrangeGroupBox);
            this.Controls.Add(this.networkLabel);
            this.Controls.Add(this.networkComboBox);
            this.Controls.Add(this.scheduleLabel);
            this.Controls.Add(this.scheduleComboBox);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArrangeLostPhonogramsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Relocating spots";
            this.arrangeGroupBox.ResumeLayout(false);
            this.arrangeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox arrangeGroupBox;
        private System.Windows.Forms.RadioButton doNothingRadioButton;
        private System.Windows.Forms.RadioButton deleteRadioButton;
        private System.Windows.Forms.RadioButton moveNearestRadioButton;
        private System.Windows.Forms.RadioButton moveForwardRadioButton;
        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.ComboBox networkComboBox;
        private System.Windows.Forms.Label scheduleLabel;
        private System.Windows.Forms.ComboBox scheduleComboBox;
        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
