namespace MediaPlanner.Forms
{
    partial class MoveMediaPlanForm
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
            this.covenanteeLabel = new System.Windows.Forms.Label();
            this.covenanteeComboBox = new System.Windows.Forms.ComboBox();
            this.networkLabel = new System.Windows.Forms.Label();
            this.networkComboBox = new System.Windows.Forms.ComboBox();
            this.scheduleLabel = new System.Windows.Forms.Label();
            this.scheduleComboBox = new System.Windows.Forms.ComboBox();
            this.dateLabel = new System.Windows.Forms.Label();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // covenanteeLabel
            // 
            this.covenanteeLabel.AutoSize = true;
            this.covenanteeLabel.Location = new System.Drawing.Point(12, 15);
            this.covenanteeLabel.Name = "covenanteeLabel";
            this.covenanteeLabel.Text = "Contractor:";
            // 
            // covenanteeComboBox
            // 
            this.covenanteeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.covenanteeComboBox.Location = new System.Drawing.Point(100, 12);
            this.covenanteeComboBox.Name = "covenanteeComboBox";
            this.covenanteeComboBox.Size = new System.Drawing.Size(240, 21);
            // 
            // networkLabel
            // 
            this.networkLabel.AutoSize = true;
            this.networkLabel.Location = new System.Drawing.Point(12, 42);
            this.networkLabel.Name = "networkLabel";
            this.networkLabel.Text = "Network:";
            // 
            // networkComboBox
            // 
            this.networkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.networkComboBox.Location = new System.Drawing.Point(100, 39);
            this.networkComboBox.Name = "networkComboBox";
            this.networkComboBox.Size = new System.Drawing.Size(240, 21);
            this.networkComboBox.SelectedIndexChanged += new System.EventHandler(this.networkComboBox_SelectedIndexChanged);
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.AutoSize = true;
            this.scheduleLabel.Location = new System.Drawing.Point(12, 69);
            this.scheduleLabel.Name = "scheduleLabel";
            this.scheduleLabel.Text = "Schedule:";
            // 
            // scheduleComboBox
            // 
            this.scheduleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scheduleComboBox.Location = new System.Drawing.Point(100, 66);
            this.scheduleComboBox.Name = "scheduleComboBox";
            this.scheduleComboBox.Size = new System.Drawing.Size(240, 21);
            // 
            // dateLabel
            // 
            this.dateLabel.AutoSize = true;
            this.dateLabel.Location = new System.Drawing.Point(12, 96);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Text = "Begins on:";
            // 
            // datePicker
            // 
            this.datePicker.Location = new System.Drawing.Point(100, 93);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(240, 20);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(184, 124);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(265, 124);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // MoveMediaPlanForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(352, 159);
            this.Controls.Add(this.covenanteeLabel);
            this.Controls.Add(this.covenanteeComboBox);
            this.Controls.Add(this.networkLabel);
            this.Controls.Add(this.networkComboBox);
            this.Controls.Add(this.scheduleLabel);
            this.Controls.Add(this.scheduleComboBox);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.datePicker);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MoveMediaPlanForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move media plan";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label covenanteeLabel;
        private System.Windows.Forms.ComboBox covenanteeComboBox;
        private System.Windows.Forms.Label networkLabel;
        private System.Windows.Forms.ComboBox networkComboBox;
        private System.Windows.Forms.Label scheduleLabel;
        private System.Windows.Forms.ComboBox scheduleComboBox;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
