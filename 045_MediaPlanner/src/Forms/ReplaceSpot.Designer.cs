namespace MediaPlanner.Forms
{
    partial class ReplaceSpot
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
            this.spotLabel = new System.Windows.Forms.Label();
            this.scheduleLabel = new System.Windows.Forms.Label();
            this.federalRadioButton = new System.Windows.Forms.RadioButton();
            this.localRadioButton = new System.Windows.Forms.RadioButton();
            this.editLocalButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // spotLabel
            // 
            this.spotLabel.Location = new System.Drawing.Point(12, 12);
            this.spotLabel.Name = "spotLabel";
            this.spotLabel.Size = new System.Drawing.Size(368, 20);
            this.spotLabel.Text = "";
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.Location = new System.Drawing.Point(12, 34);
            this.scheduleLabel.Name = "scheduleLabel";
            this.scheduleLabel.Size = new System.Drawing.Size(368, 20);
            this.scheduleLabel.Text = "";
            // 
            // federalRadioButton
            // 
            this.federalRadioButton.AutoSize = true;
            this.federalRadioButton.Checked = true;
            this.federalRadioButton.Location = new System.Drawing.Point(12, 60);
            this.federalRadioButton.Name = "federalRadioButton";
            this.federalRadioButton.Text = "Play the federal spot in this schedule";
            // 
            // localRadioButton
            // 
            this.localRadioButton.AutoSize = true;
            this.localRadioButton.Location = new System.Drawing.Point(12, 84);
            this.localRadioButton.Name = "localRadioButton";
            this.localRadioButton.Text = "Play a local spot in this schedule";
            this.localRadioButton.CheckedChanged += new System.EventHandler(this.localRadioButton_CheckedChanged);
            // 
            // editLocalButton
            // 
            this.editLocalButton.Location = new System.Drawing.Point(285, 80);
            this.editLocalButton.Name = "editLocalButton";
            this.editLocalButton.Size = new System.Drawing.Size(95, 23);
            this.editLocalButton.Text = "Local spot...";
            this.editLocalButton.Click += new System.EventHandler(this.editLocalButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(224, 126);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(305, 126);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // ReplaceSpot
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(392, 161);
            this.Controls.Add(this.spotLabel);
            this.Controls.Add(this.scheduleLabel);
            this.Controls.Add(this.federalRadioButton);
            this.Controls.Add(this.localRadioButton);
            this.Controls.Add(this.editLocalButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplaceSpot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Local spot";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label spotLabel;
        private System.Windows.Forms.Label scheduleLabel;
        private System.Windows.Forms.RadioButton federalRadioButton;
        private System.Windows.Forms.RadioButton localRadioButton;
        private System.Windows.Forms.Button editLocalButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
