namespace MediaPlanner.Forms
{
    partial class Reservation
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
            this.termLabel = new System.Windows.Forms.Label();
            this.termNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.unlimitedCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.termNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // termLabel
            // 
            this.termLabel.AutoSize = true;
            this.termLabel.Location = new System.Drawing.Point(12, 15);
            this.termLabel.Name = "termLabel";
            this.termLabel.Text = "Term, hours:";
            // 
            // termNumericUpDown
            // 
            this.termNumericUpDown.Minimum = 1;
            this.termNumericUpDown.Maximum = 8760;
            this.termNumericUpDown.Value = 24;
            this.termNumericUpDown.Location = new System.Drawing.Point(100, 12);
            this.termNumericUpDown.Name = "termNumericUpDown";
            this.termNumericUpDown.Size = new System.Drawing.Size(160, 20);
            // 
            // unlimitedCheckBox
            // 
            this.unlimitedCheckBox.AutoSize = true;
            this.unlimitedCheckBox.Location = new System.Drawing.Point(12, 41);
            this.unlimitedCheckBox.Name = "unlimitedCheckBox";
            this.unlimitedCheckBox.Text = "Without a term";
            this.unlimitedCheckBox.CheckedChanged += new System.EventHandler(this.unlimitedCheckBox_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(104, 72);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(185, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // Reservation
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(272, 107);
            this.Controls.Add(this.termLabel);
            this.Controls.Add(this.termNumericUpDown);
            this.Controls.Add(this.unlimitedCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Reservation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reservation";
            ((System.ComponentModel.ISupportInitialize)(this.termNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label termLabel;
        private System.Windows.Forms.NumericUpDown termNumericUpDown;
        private System.Windows.Forms.CheckBox unlimitedCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
