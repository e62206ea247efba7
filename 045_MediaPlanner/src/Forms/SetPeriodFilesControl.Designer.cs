namespace MediaPlanner.Forms
{
    partial class SetPeriodFilesControl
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
            this.checkButton = new System.Windows.Forms.Button();
            this.missingOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.filesGrid = new System.Windows.Forms.DataGridView();
            this.covenanteeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scheduleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.existsColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.filesGrid)).BeginInit();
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
            // checkButton
            // 
            this.checkButton.Location = new System.Drawing.Point(342, 10);
            this.checkButton.Name = "checkButton";
            this.checkButton.Size = new System.Drawing.Size(90, 23);
            this.checkButton.Text = "Check";
            this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
            // 
            // missingOnlyCheckBox
            // 
            this.missingOnlyCheckBox.AutoSize = true;
            this.missingOnlyCheckBox.Location = new System.Drawing.Point(444, 14);
            this.missingOnlyCheckBox.Name = "missingOnlyCheckBox";
            this.missingOnlyCheckBox.Text = "Missing files only";
            this.missingOnlyCheckBox.CheckedChanged += new System.EventHandler(this.missingOnlyCheckBox_CheckedChanged);
            // 
            // filesGrid
            // 
            this.filesGrid.AutoGenerateColumns = false;
            this.filesGrid.ReadOnly = true;
            this.filesGrid.AllowUserToAddRows = false;
            this.filesGrid.AllowUserToDeleteRows = false;
            this.filesGrid.RowHeadersVisible = false;
            this.filesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.filesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.filesGrid.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.filesGrid.Location = new System.Drawing.Point(12, 39);
            this.filesGrid.Name = "filesGrid";
            this.filesGrid.Size = new System.Drawing.Size(688, 321);
            this.filesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.covenanteeColumn, this.mediaPlanColumn, this.scheduleColumn, this.spotColumn, this.fileColumn, this.existsColumn });
            // 
            // covenanteeColumn
            // 
            this.covenanteeColumn.DataPropertyName = "covenantees_name";
            this.covenanteeColumn.HeaderText = "Contractor";
            // 
            // mediaPlanColumn
            // 
            this.mediaPlanColumn.DataPropertyName = "mp_name";
            this.mediaPlanColumn.HeaderText = "Media plan";
            // 
            // scheduleColumn
            // 
            this.scheduleColumn.DataPropertyName = "sch_name";
            this.scheduleColumn.HeaderText = "Schedule";
            // 
            // spotColumn
            // 
            this.spotColumn.DataPropertyName = "ph_name";
            this.spotColumn.HeaderText = "Spot";
            // 
            // fileColumn
            // 
            this.fileColumn.DataPropertyName = "ph_filename";
            this.fileColumn.HeaderText = "File";
            // 
            // existsColumn
            // 
            this.existsColumn.DataPropertyName = "file_exists";
            this.existsColumn.HeaderText = "Exists";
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
            // SetPeriodFilesControl
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(712, 401);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.checkButton);
            this.Controls.Add(this.missingOnlyCheckBox);
            this.Controls.Add(this.filesGrid);
            this.Controls.Add(this.closeButton);
            this.Name = "SetPeriodFilesControl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Spot files";
            ((System.ComponentModel.ISupportInitialize)(this.filesGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Button checkButton;
        private System.Windows.Forms.CheckBox missingOnlyCheckBox;
        private System.Windows.Forms.DataGridView filesGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn covenanteeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn scheduleColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn existsColumn;
        private System.Windows.Forms.Button closeButton;
    }
}
