namespace MediaPlanner.Forms
{
    partial class CloseDayForm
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
            this.networkLabel = new System.Windows.Forms.Label();
            this.networkComboBox = new System.Windows.Forms.ComboBox();
            this.closedDaysListBox = new System.Windows.Forms.ListBox();
            this.dayPicker = new System.Windows.Forms.DateTimePicker();
            this.closeDayButton = new System.Windows.Forms.Button();
            this.openDayButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // networkLabel
            // 
            this.networkLabel.AutoSize = true;
            this.networkLabel.Location = new System.Drawing.Point(12, 15);
            this.networkLabel.Name = "networkLabel";
            this.networkLabel.Text = "Network:";
            // 
            // networkComboBox
            // 
            this.networkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.networkComboBox.Location = new System.Drawing.Point(80, 12);
            this.networkComboBox.Name = "networkComboBox";
            this.networkComboBox.Size = new System.Drawing.Size(260, 21);
            this.networkComboBox.SelectedIndexChanged += new System.EventHandler(this.networkComboBox_SelectedIndexChanged);
            // 
            // closedDaysListBox
            // 
            this.closedDaysListBox.Location = new System.Drawing.Point(12, 39);
            this.closedDaysListBox.Name = "closedDaysListBox";
            this.closedDaysListBox.Size = new System.Drawing.Size(180, 240);
            // 
            // dayPicker
            // 
            this.dayPicker.Location = new System.Drawing.Point(200, 39);
            this.dayPicker.Name = "dayPicker";
            this.dayPicker.Size = new System.Drawing.Size(140, 20);
            // 
            // closeDayButton
            // 
            this.closeDayButton.Location = new System.Drawing.Point(200, 65);
            this.closeDayButton.Name = "closeDayButton";
            this.closeDayButton.Size = new System.Drawing.Size(140, 23);
            this.closeDayButton.Text = "Close the day";
            this.closeDayButton.Click += new System.EventHandler(this.closeDayButton_Click);
            // 
            // openDayButton
            // 
            this.openDayButton.Location = new System.Drawing.Point(200, 94);
            this.openDayButton.Name = "openDayButton";
            this.openDayButton.Size = new System.Drawing.Size(140, 23);
            this.openDayButton.Text = "Open the selected day";
            this.openDayButton.Click += new System.EventHandler(this.openDayButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(265, 286);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // CloseDayForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(352, 321);
            this.Controls.Add(this.networkLabel);
            this.Controls.Add(this.networkComboBox);
            this.Controls.Add(this.closedDaysListBox);
            this.Controls.Add(this.dayPicker);
            this.Controls.Add(this.closeDayButton);
            this.Controls.Add(this.openDayButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloseDayForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Closed days";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.ComboBox networkComboBox;
        private System.Windows.Forms.ListBox closedDaysListBox;
        private System.Windows.Forms.DateTimePicker dayPicker;
        private System.Windows.Forms.Button closeDayButton;
        private System.Windows.Forms.Button openDayButton;
        private System.Windows.Forms.Button closeButton;
    }
}
