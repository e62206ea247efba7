namespace MediaPlanner.Forms
{
    partial class AlertForm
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
            this.alertsGrid = new System.Windows.Forms.DataGridView();
            this.timeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.alertsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // alertsGrid
            // 
            this.alertsGrid.AutoGenerateColumns = false;
            this.alertsGrid.ReadOnly = true;
            this.alertsGrid.AllowUserToAddRows = false;
            this.alertsGrid.AllowUserToDeleteRows = false;
            this.alertsGrid.RowHeadersVisible = false;
            this.alertsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.alertsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertsGrid.Location = new System.Drawing.Point(0, 0);
            this.alertsGrid.Name = "alertsGrid";
            this.alertsGrid.Size = new System.Drawing.Size(592, 241);
            this.alertsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.timeColumn, this.textColumn });
            // 
            // timeColumn
            // 
            this.timeColumn.DataPropertyName = "Time";
            this.timeColumn.Width = 140;
            this.timeColumn.HeaderText = "Time";
            // 
            // textColumn
            // 
            this.textColumn.DataPropertyName = "Text";
            this.textColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.textColumn.HeaderText = "Alert";
            // 
            // AlertForm
            // 
            this.ClientSize = new System.Drawing.Size(592, 241);
            this.Controls.Add(this.alertsGrid);
            this.Name = "AlertForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Media Planner alerts";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AlertForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.alertsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView alertsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn textColumn;
    }
}
