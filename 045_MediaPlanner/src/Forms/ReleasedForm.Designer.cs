namespace MediaPlanner.Forms
{
    partial class ReleasedForm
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
            this.periodLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.showButton = new System.Windows.Forms.Button();
            this.positionsGrid = new System.Windows.Forms.DataGridView();
            this.mediaPlanColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plannedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.releasedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.releaseDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.playsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.positionsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // periodLabel
            // 
            this.periodLabel.AutoSize = true;
            this.periodLabel.Location = new System.Drawing.Point(12, 15);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Text = "Period:";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Location = new System.Drawing.Point(70, 12);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(130, 20);
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(206, 12);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(130, 20);
            // 
            // showButton
            // 
            this.showButton.Location = new System.Drawing.Point(342, 10);
            this.showButton.Name = "showButton";
            this.showButton.Size = new System.Drawing.Size(90, 23);
            this.showButton.Text = "Show";
            this.showButton.Click += new System.EventHandler(this.showButton_Click);
            // 
            // positionsGrid
            // 
            this.positionsGrid.AutoGenerateColumns = false;
            this.positionsGrid.ReadOnly = true;
            this.positionsGrid.AllowUserToAddRows = false;
            this.positionsGrid.AllowUserToDeleteRows = false;
            this.positionsGrid.RowHeadersVisible = false;
            this.positionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.positionsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.positionsGrid.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.positionsGrid.Location = new System.Drawing.Point(12, 39);
            this.positionsGrid.Name = "positionsGrid";
            this.positionsGrid.Size = new System.Drawing.Size(688, 321);
            this.positionsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.mediaPlanColumn, this.spotColumn, this.plannedColumn, this.releasedColumn, this.releaseDateColumn, this.playsColumn });
            // 
            // mediaPlanColumn
            // 
            this.mediaPlanColumn.DataPropertyName = "media_plan";
            this.mediaPlanColumn.HeaderText = "Media plan";
            // 
            // spotColumn
            // 
            this.spotColumn.DataPropertyName = "spot";
            this.spotColumn.HeaderText = "Spot";
            // 
            // plannedColumn
            // 
            this.plannedColumn.DataPropertyName = "planned";
            this.plannedColumn.HeaderText = "Planned";
            // 
            // releasedColumn
            // 
            this.releasedColumn.DataPropertyName = "released";
            this.releasedColumn.HeaderText = "Released";
            // 
            // releaseDateColumn
            // 
            this.releaseDateColumn.DataPropertyName = "release_date";
            this.releaseDateColumn.HeaderText = "Release date";
            // 
            // playsColumn
            // 
            this.playsColumn.DataPropertyName = "plays";
            this.playsColumn.HeaderText = "Plays";
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.closeButton.Location = new System.Drawing.Point(625, 366);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // ReleasedForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(712, 401);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.showButton);
            this.Controls.Add(this.positionsGrid);
            this.Controls.Add(this.closeButton);
            this.Name = "ReleasedForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Play history control";
            ((System.ComponentModel.ISupportInitialize)(this.positionsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Button showButton;
        private System.Windows.Forms.DataGridView positionsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn plannedColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn releasedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn releaseDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn playsColumn;
        private System.Windows.Forms.Button closeButton;
    }
}
