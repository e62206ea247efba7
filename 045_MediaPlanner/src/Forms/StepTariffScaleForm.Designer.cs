namespace MediaPlanner.Forms
{
    partial class StepTariffScaleForm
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
            this.stepsGrid = new System.Windows.Forms.DataGridView();
            this.minDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ratioColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.stepsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // stepsGrid
            // 
            this.stepsGrid.AutoGenerateColumns = false;
            this.stepsGrid.RowHeadersWidth = 24;
            this.stepsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.stepsGrid.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.stepsGrid.Location = new System.Drawing.Point(12, 12);
            this.stepsGrid.Name = "stepsGrid";
            this.stepsGrid.Size = new System.Drawing.Size(368, 208);
            this.stepsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.minDurationColumn, this.maxDurationColumn, this.ratioColumn });
            // 
            // minDurationColumn
            // 
            this.minDurationColumn.DataPropertyName = "MinDuration";
            this.minDurationColumn.HeaderText = "Duration from, s";
            // 
            // maxDurationColumn
            // 
            this.maxDurationColumn.DataPropertyName = "MaxDuration";
            this.maxDurationColumn.HeaderText = "Duration to, s";
            // 
            // ratioColumn
            // 
            this.ratioColumn.DataPropertyName = "Ratio";
            this.ratioColumn.HeaderText = "Ratio";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(224, 226);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cancelButton.Location = new System.Drawing.Point(305, 226);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // StepTariffScaleForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(392, 261);
            this.Controls.Add(this.stepsGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "StepTariffScaleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Step tariffing";
            ((System.ComponentModel.ISupportInitialize)(this.stepsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView stepsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn minDurationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxDurationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ratioColumn;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
