namespace RouterManualControl
{
    partial class PresetSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetSettings));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.EditPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.RemovePresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CopyPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PresetGridView = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemStateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PresetEditContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PresetGridView)).BeginInit();
            this.PresetEditContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddPresetToolStripButton,
            this.EditPresetToolStripButton,
            this.RemovePresetToolStripButton,
            this.CopyPresetToolStripButton,
            this.toolStripSeparator1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // AddPresetToolStripButton
            // 
            this.AddPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddPresetToolStripButton.Image = global::RouterManualControl.Properties.Resources.add_mp;
            resources.ApplyResources(this.AddPresetToolStripButton, "AddPresetToolStripButton");
            this.AddPresetToolStripButton.Name = "AddPresetToolStripButton";
            this.AddPresetToolStripButton.Click += new System.EventHandler(this.AddPresetToolStripButton_Click);
            // 
            // EditPresetToolStripButton
            // 
            this.EditPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditPresetToolStripButton.Image = global::RouterManualControl.Properties.Resources.edit_mp;
            resources.ApplyResources(this.EditPresetToolStripButton, "EditPresetToolStripButton");
            this.EditPresetToolStripButton.Name = "EditPresetToolStripButton";
            this.EditPresetToolStripButton.Click += new System.EventHandler(this.EditPresetToolStripButton_Click);
            // 
            // RemovePresetToolStripButton
            // 
            this.RemovePresetToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.RemovePresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemovePresetToolStripButton.Image = global::RouterManualControl.Properties.Resources.delete_mp;
            resources.ApplyResources(this.RemovePresetToolStripButton, "RemovePresetToolStripButton");
            this.RemovePresetToolStripButton.Name = "RemovePresetToolStripButton";
            this.RemovePresetToolStripButton.Click += new System.EventHandler(this.RemovePresetToolStripButton_Click);
            // 
            // CopyPresetToolStripButton
            // 
            this.CopyPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyPresetToolStripButton.Image = global::RouterManualControl.Properties.Resources.copy;
            resources.ApplyResources(this.CopyPresetToolStripButton, "CopyPresetToolStripButton");
            this.CopyPresetToolStripButton.Name = "CopyPresetToolStripButton";
            this.CopyPresetToolStripButton.Click += new System.EventHandler(this.CopyPresetToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // PresetGridView
            // 
            this.PresetGridView.AllowUserToAddRows = false;
            this.PresetGridView.AllowUserToDeleteRows = false;
            this.PresetGridView.AllowUserToResizeColumns = false;
            this.PresetGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.PresetGridView, "PresetGridView");
            this.PresetGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PresetGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.UserName,
            this.ItemStateColumn});
            this.PresetGridView.ContextMenuStrip = this.PresetEditContextMenu;
            this.PresetGridView.Name = "PresetGridView";
            this.PresetGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PresetGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            this.PresetGridView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this.PresetGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // Id
            // 
            this.Id.DataPropertyName = "Id";
            resources.ApplyResources(this.Id, "Id");
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "UserName";
            resources.ApplyResources(this.UserName, "UserName");
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            // 
            // ItemStateColumn
            // 
            this.ItemStateColumn.DataPropertyName = "State";
            resources.ApplyResources(this.ItemStateColumn, "ItemStateColumn");
            this.ItemStateColumn.Name = "ItemStateColumn";
            // 
            // PresetEditContextMenu
            // 
            this.PresetEditContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.CopyToolStripMenuItem,
            this.RemoveToolStripMenuItem});
            this.PresetEditContextMenu.Name = "PresetEditContextMenu";
            resources.ApplyResources(this.PresetEditContextMenu, "PresetEditContextMenu");
            // 
            // AddToolStripMenuItem
            // 
            this.AddToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.add_mp;
            this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            resources.ApplyResources(this.AddToolStripMenuItem, "AddToolStripMenuItem");
            this.AddToolStripMenuItem.Click += new System.EventHandler(this.AddPresetToolStripButton_Click);
            // 
            // EditToolStripMenuItem
            // 
            resources.ApplyResources(this.EditToolStripMenuItem, "EditToolStripMenuItem");
            this.EditToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.edit_mp;
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Click += new System.EventHandler(this.EditPresetToolStripButton_Click);
            // 
            // CopyToolStripMenuItem
            // 
            resources.ApplyResources(this.CopyToolStripMenuItem, "CopyToolStripMenuItem");
            this.CopyToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.copy;
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyPresetToolStripButton_Click);
            // 
            // RemoveToolStripMenuItem
            // 
            resources.ApplyResources(this.RemoveToolStripMenuItem, "RemoveToolStripMenuItem");
            this.RemoveToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.delete_mp;
            this.RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            this.RemoveToolStripMenuItem.Click += new System.EventHandler(this.RemovePresetToolStripButton_Click);
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // PresetSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PresetGridView);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.CancelBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PresetGridView)).EndInit();
            this.PresetEditContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView PresetGridView;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.ToolStripButton AddPresetToolStripButton;
        private System.Windows.Forms.ToolStripButton EditPresetToolStripButton;
        private System.Windows.Forms.ToolStripButton RemovePresetToolStripButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemStateColumn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip PresetEditContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton CopyPresetToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
    }
}
