namespace MediaPlanner.Forms
{
    partial class ManagersForm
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
            this.managersGrid = new System.Windows.Forms.DataGridView();
            this.loginColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.salesManagerColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.chiefManagerColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.trafficManagerColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.managersGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // managersGrid
            // 
            this.managersGrid.AutoGenerateColumns = false;
            this.managersGrid.ReadOnly = true;
            this.managersGrid.AllowUserToAddRows = false;
            this.managersGrid.AllowUserToDeleteRows = false;
            this.managersGrid.RowHeadersVisible = false;
            this.managersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.managersGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.managersGrid.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.managersGrid.Location = new System.Drawing.Point(12, 12);
            this.managersGrid.Name = "managersGrid";
            this.managersGrid.Size = new System.Drawing.Size(568, 288);
            this.managersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.loginColumn, this.fullNameColumn, this.salesManagerColumn, this.chiefManagerColumn, this.trafficManagerColumn, this.descriptionColumn });
            // 
            // loginColumn
            // 
            this.loginColumn.DataPropertyName = "Login";
            this.loginColumn.HeaderText = "Login";
            // 
            // fullNameColumn
            // 
            this.fullNameColumn.DataPropertyName = "FullName";
            this.fullNameColumn.HeaderText = "Name";
            // 
            // salesManagerColumn
            // 
            this.salesManagerColumn.DataPropertyName = "IsSalesManager";
            this.salesManagerColumn.HeaderText = "Sales manager";
            // 
            // chiefManagerColumn
            // 
            this.chiefManagerColumn.DataPropertyName = "IsChiefManager";
            this.chiefManagerColumn.HeaderText = "Chief manager";
            // 
            // trafficManagerColumn
            // 
            this.trafficManagerColumn.DataPropertyName = "IsTrafficManager";
            this.trafficManagerColumn.HeaderText = "Traffic manager";
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Description";
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.closeButton.Location = new System.Drawing.Point(505, 306);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // ManagersForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(592, 341);
            this.Controls.Add(this.managersGrid);
            this.Controls.Add(this.closeButton);
            this.Name = "ManagersForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Managers";
            ((System.ComponentModel.ISupportInitialize)(this.managersGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView managersGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn loginColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fullNameColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn salesManagerColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chiefManagerColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn trafficManagerColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
        private System.Windows.Forms.Button closeButton;
    }
}
