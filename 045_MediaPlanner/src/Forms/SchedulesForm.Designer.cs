namespace MediaPlanner.Forms
{
    partial class SchedulesForm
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
            this.schedulesListBox = new System.Windows.Forms.ListBox();
            this.tariffScaleLabel = new System.Windows.Forms.Label();
            this.tariffScaleComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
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
            this.networkComboBox.Size = new System.Drawing.Size(380, 21);
            this.networkComboBox.SelectedIndexChanged += new System.EventHandler(this.networkComboBox_SelectedIndexChanged);
            // 
            // schedulesListBox
            // 
            this.schedulesListBox.Location = new System.Drawing.Point(12, 39);
            this.schedulesListBox.Name = "schedulesListBox";
            this.schedulesListBox.Size = new System.Drawing.Size(220, 250);
            this.schedulesListBox.SelectedIndexChanged += new System.EventHandler(this.schedulesListBox_SelectedIndexChanged);
            // 
            // tariffScaleLabel
            // 
            this.tariffScaleLabel.AutoSize = true;
            this.tariffScaleLabel.Location = new System.Drawing.Point(240, 42);
            this.tariffScaleLabel.Name = "tariffScaleLabel";
            this.tariffScaleLabel.Text = "Default tariff scale:";
            // 
            // tariffScaleComboBox
            // 
            this.tariffScaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tariffScaleComboBox.Location = new System.Drawing.Point(240, 60);
            this.tariffScaleComboBox.Name = "tariffScaleComboBox";
            this.tariffScaleComboBox.Size = new System.Drawing.Size(220, 21);
            this.tariffScaleComboBox.SelectedIndexChanged += new System.EventHandler(this.tariffScaleComboBox_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(304, 296);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(385, 296);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // SchedulesForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(472, 331);
            this.Controls.Add(this.networkLabel);
            this.Controls.Add(this.networkComboBox);
            this.Controls.Add(this.schedulesListBox);
            this.Controls.Add(this.tariffScaleLabel);
            this.Controls.Add(this.tariffScaleComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SchedulesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frequencies";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.ComboBox networkComboBox;
        private System.Windows.Forms.ListBox schedulesListBox;
        private System.Windows.Forms.Label tariffScaleLabel;
        private System.Windows.Forms.ComboBox tariffScaleComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
