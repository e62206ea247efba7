namespace MediaPlanner.Forms
{
    partial class SelectVersion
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
            this.managerVersionRadioButton = new System.Windows.Forms.RadioButton();
            this.trafficManagerVersionRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // managerVersionRadioButton
            // 
            this.managerVersionRadioButton.AutoSize = true;
            this.managerVersionRadioButton.Checked = true;
            this.managerVersionRadioButton.Location = new System.Drawing.Point(12, 12);
            this.managerVersionRadioButton.Name = "managerVersionRadioButton";
            this.managerVersionRadioButton.Text = "Manager version";
            // 
            // trafficManagerVersionRadioButton
            // 
            this.trafficManagerVersionRadioButton.AutoSize = true;
            this.trafficManagerVersionRadioButton.Location = new System.Drawing.Point(12, 38);
            this.trafficManagerVersionRadioButton.Name = "trafficManagerVersionRadioButton";
            this.trafficManagerVersionRadioButton.Text = "Traffic manager version";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(84, 72);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(165, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // SelectVersion
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(252, 107);
            this.Controls.Add(this.managerVersionRadioButton);
            this.Controls.Add(this.trafficManagerVersionRadioButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectVersion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Version";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton managerVersionRadioButton;
        private System.Windows.Forms.RadioButton trafficManagerVersionRadioButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
