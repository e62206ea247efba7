namespace MediaPlanner.Forms
{
    partial class MediaplanSettings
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
            this.daysLabel = new System.Windows.Forms.Label();
            this.daysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.splitGridByHourCheckBox = new System.Windows.Forms.CheckBox();
            this.cascadeSelectionCheckBox = new System.Windows.Forms.CheckBox();
            this.backgroundFromAttributeCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // daysLabel
            // 
            this.daysLabel.AutoSize = true;
            this.daysLabel.Location = new System.Drawing.Point(12, 15);
            this.daysLabel.Name = "daysLabel";
            this.daysLabel.Text = "Days shown:";
            // 
            // daysNumericUpDown
            // 
            this.daysNumericUpDown.Minimum = 1;
            this.daysNumericUpDown.Maximum = 31;
            this.daysNumericUpDown.Location = new System.Drawing.Point(200, 12);
            this.daysNumericUpDown.Name = "daysNumericUpDown";
            this.daysNumericUpDown.Size = new System.Drawing.Size(100, 20);
            // 
            // splitGridByHourCheckBox
            // 
            this.splitGridByHourCheckBox.AutoSize = true;
            this.splitGridByHourCheckBox.Location = new System.Drawing.Point(12, 41);
            this.splitGridByHourCheckBox.Name = "splitGridByHourCheckBox";
            this.splitGridByHourCheckBox.Text = "Split the grid by hour";
            // 
            // cascadeSelectionCheckBox
            // 
            this.cascadeSelectionCheckBox.AutoSize = true;
            this.cascadeSelectionCheckBox.Location = new System.Drawing.Point(12, 65);
            this.cascadeSelectionCheckBox.Name = "cascadeSelectionCheckBox";
            this.cascadeSelectionCheckBox.Text = "Cascade media plan selection";
            // 
            // backgroundFromAttributeCheckBox
            // 
            this.backgroundFromAttributeCheckBox.AutoSize = true;
            this.backgroundFromAttributeCheckBox.Location = new System.Drawing.Point(12, 89);
            this.backgroundFromAttributeCheckBox.Name = "backgroundFromAttributeCheckBox";
            this.backgroundFromAttributeCheckBox.Text = "Background colour from the spot attribute";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(144, 126);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(225, 126);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // MediaplanSettings
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(312, 161);
            this.Controls.Add(this.daysLabel);
            this.Controls.Add(this.daysNumericUpDown);
            this.Controls.Add(this.splitGridByHourCheckBox);
            this.Controls.Add(this.cascadeSelectionCheckBox);
            this.Controls.Add(this.backgroundFromAttributeCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaplanSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Viewing grid settings";
            ((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label daysLabel;
        private System.Windows.Forms.NumericUpDown daysNumericUpDown;
        private System.Windows.Forms.CheckBox splitGridByHourCheckBox;
        private System.Windows.Forms.CheckBox cascadeSelectionCheckBox;
        private System.Windows.Forms.CheckBox backgroundFromAttributeCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
