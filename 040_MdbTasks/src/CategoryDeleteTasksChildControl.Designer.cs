namespace MdbTasks
{
    partial class CategoryDeleteTasksChildControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryDeleteTasksChildControl));
            this.categoryDeleteTasksGridView = new System.Windows.Forms.DataGridView();
            this.addTask = new System.Windows.Forms.Button();
            this.deleteTask = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.editTask = new System.Windows.Forms.Button();
            this.MediaTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CategoryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeToExpireColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeToDeleteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.categoryDeleteTasksGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // categoryDeleteTasksGridView
            // 
            this.categoryDeleteTasksGridView.AllowUserToAddRows = false;
            this.categoryDeleteTasksGridView.AllowUserToDeleteRows = false;
            this.categoryDeleteTasksGridView.AllowUserToResizeRows = false;
            this.categoryDeleteTasksGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.categoryDeleteTasksGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.categoryDeleteTasksGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MediaTypeColumn,
            this.CategoryColumn,
            this.TimeToExpireColumn,
            this.TimeToDeleteColumn,
            this.ActionColumn});
            resources.ApplyResources(this.categoryDeleteTasksGridView, "categoryDeleteTasksGridView");
            this.categoryDeleteTasksGridView.MultiSelect = false;
            this.categoryDeleteTasksGridView.Name = "categoryDeleteTasksGridView";
            this.categoryDeleteTasksGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.categoryDeleteTasksGridView.DoubleClick += new System.EventHandler(this.categoryDeleteTasksGridView_DoubleClick);
            // 
            // addTask
            // 
            resources.ApplyResources(this.addTask, "addTask");
            this.addTask.Name = "addTask";
            this.addTask.UseVisualStyleBackColor = true;
            this.addTask.Click += new System.EventHandler(this.addTask_Click);
            // 
            // deleteTask
            // 
            resources.ApplyResources(this.deleteTask, "deleteTask");
            this.deleteTask.Name = "deleteTask";
            this.deleteTask.UseVisualStyleBackColor = true;
            this.deleteTask.Click += new System.EventHandler(this.deleteTask_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.categoryDeleteTasksGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.editTask);
            this.panel1.Controls.Add(this.addTask);
            this.panel1.Controls.Add(this.deleteTask);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // editTask
            // 
            resources.ApplyResources(this.editTask, "editTask");
            this.editTask.Name = "editTask";
            this.editTask.UseVisualStyleBackColor = true;
            this.editTask.Click += new System.EventHandler(this.editTask_Click);
            // 
            // MediaTypeColumn
            // 
            this.MediaTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MediaTypeColumn.DataPropertyName = "MediaType";
            this.MediaTypeColumn.FillWeight = 76.14212F;
            resources.ApplyResources(this.MediaTypeColumn, "MediaTypeColumn");
            this.MediaTypeColumn.Name = "MediaTypeColumn";
            this.MediaTypeColumn.ReadOnly = true;
            this.MediaTypeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // CategoryColumn
            // 
            this.CategoryColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CategoryColumn.DataPropertyName = "Category";
            this.CategoryColumn.FillWeight = 190.4909F;
            resources.ApplyResources(this.CategoryColumn, "CategoryColumn");
            this.CategoryColumn.Name = "CategoryColumn";
            this.CategoryColumn.ReadOnly = true;
            // 
            // TimeToExpireColumn
            // 
            this.TimeToExpireColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TimeToExpireColumn.DataPropertyName = "TimeToExpire";
            this.TimeToExpireColumn.FillWeight = 77.78896F;
            resources.ApplyResources(this.TimeToExpireColumn, "TimeToExpireColumn");
            this.TimeToExpireColumn.Name = "TimeToExpireColumn";
            this.TimeToExpireColumn.ReadOnly = true;
            this.TimeToExpireColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // TimeToDeleteColumn
            // 
            this.TimeToDeleteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TimeToDeleteColumn.DataPropertyName = "TimeToDelete";
            this.TimeToDeleteColumn.FillWeight = 77.78896F;
            resources.ApplyResources(this.TimeToDeleteColumn, "TimeToDeleteColumn");
            this.TimeToDeleteColumn.Name = "TimeToDeleteColumn";
            this.TimeToDeleteColumn.ReadOnly = true;
            this.TimeToDeleteColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ActionColumn
            // 
            this.ActionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ActionColumn.DataPropertyName = "ActionType";
            this.ActionColumn.FillWeight = 77.78896F;
            resources.ApplyResources(this.ActionColumn, "ActionColumn");
            this.ActionColumn.Name = "ActionColumn";
            this.ActionColumn.ReadOnly = true;
            this.ActionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // CategoryDeleteTasksChildControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CategoryDeleteTasksChildControl";
            ((System.ComponentModel.ISupportInitialize)(this.categoryDeleteTasksGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView categoryDeleteTasksGridView;
        private System.Windows.Forms.Button addTask;
        private System.Windows.Forms.Button deleteTask;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button editTask;
        private System.Windows.Forms.DataGridViewTextBoxColumn MediaTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CategoryColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeToExpireColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeToDeleteColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActionColumn;
    }
}
