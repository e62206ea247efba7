namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    partial class PresetsEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing){
            if (disposing && components != null){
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetsEditor));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddPresetToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.addPresetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addGroupPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.RemovePresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CamerasFilterToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ResetFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PresetsDataGridView = new System.Windows.Forms.DataGridView();
            this.PresetViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemovePresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.PlayPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.PresetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CameraName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevicePreset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PresetsDataGridView)).BeginInit();
            this.PresetViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddPresetToolStripButton,
            this.EditPresetToolStripButton,
            this.RemovePresetToolStripButton,
            this.toolStripSeparator1,
            this.CamerasFilterToolStripDropDownButton,
            this.SelectPresetToolStripButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // AddPresetToolStripButton
            // 
            resources.ApplyResources(this.AddPresetToolStripButton, "AddPresetToolStripButton");
            this.AddPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddPresetToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addPresetToolStripMenuItem1,
            this.addGroupPresetToolStripMenuItem});
            this.AddPresetToolStripButton.Image = global::Solrovan.ManCamSystem.Properties.Resources.add_mp;
            this.AddPresetToolStripButton.Name = "AddPresetToolStripButton";
            // 
            // addPresetToolStripMenuItem1
            // 
            resources.ApplyResources(this.addPresetToolStripMenuItem1, "addPresetToolStripMenuItem1");
            this.addPresetToolStripMenuItem1.Name = "addPresetToolStripMenuItem1";
            this.addPresetToolStripMenuItem1.Click += new System.EventHandler(this.AddPresetToolStripButton_Click);
            // 
            // addGroupPresetToolStripMenuItem
            // 
            resources.ApplyResources(this.addGroupPresetToolStripMenuItem, "addGroupPresetToolStripMenuItem");
            this.addGroupPresetToolStripMenuItem.Name = "addGroupPresetToolStripMenuItem";
            this.addGroupPresetToolStripMenuItem.Click += new System.EventHandler(this.AddGroupPresetToolStripButton_Click);
            // 
            // EditPresetToolStripButton
            // 
            resources.ApplyResources(this.EditPresetToolStripButton, "EditPresetToolStripButton");
            this.EditPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditPresetToolStripButton.Image = global::Solrovan.ManCamSystem.Properties.Resources.edit_mp;
            this.EditPresetToolStripButton.Name = "EditPresetToolStripButton";
            this.EditPresetToolStripButton.Click += new System.EventHandler(this.EditPresetToolStripButton_Click);
            // 
            // RemovePresetToolStripButton
            // 
            resources.ApplyResources(this.RemovePresetToolStripButton, "RemovePresetToolStripButton");
            this.RemovePresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemovePresetToolStripButton.Image = global::Solrovan.ManCamSystem.Properties.Resources.delete_mp;
            this.RemovePresetToolStripButton.Name = "RemovePresetToolStripButton";
            this.RemovePresetToolStripButton.Click += new System.EventHandler(this.RemovePresetToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // CamerasFilterToolStripDropDownButton
            // 
            resources.ApplyResources(this.CamerasFilterToolStripDropDownButton, "CamerasFilterToolStripDropDownButton");
            this.CamerasFilterToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CamerasFilterToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ResetFilterToolStripMenuItem});
            this.CamerasFilterToolStripDropDownButton.Image = global::Solrovan.ManCamSystem.Properties.Resources.copy;
            this.CamerasFilterToolStripDropDownButton.Name = "CamerasFilterToolStripDropDownButton";
            // 
            // ResetFilterToolStripMenuItem
            // 
            resources.ApplyResources(this.ResetFilterToolStripMenuItem, "ResetFilterToolStripMenuItem");
            this.ResetFilterToolStripMenuItem.Name = "ResetFilterToolStripMenuItem";
            this.ResetFilterToolStripMenuItem.Click += new System.EventHandler(this.ResetFilterToolStripMenuItem_Click);
            // 
            // SelectPresetToolStripButton
            // 
            resources.ApplyResources(this.SelectPresetToolStripButton, "SelectPresetToolStripButton");
            this.SelectPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SelectPresetToolStripButton.Image = global::Solrovan.ManCamSystem.Properties.Resources.play;
            this.SelectPresetToolStripButton.Name = "SelectPresetToolStripButton";
            this.SelectPresetToolStripButton.Click += new System.EventHandler(this.SelectPresetToolStripButton_Click);
            // 
            // PresetsDataGridView
            // 
            resources.ApplyResources(this.PresetsDataGridView, "PresetsDataGridView");
            this.PresetsDataGridView.AllowUserToAddRows = false;
            this.PresetsDataGridView.AllowUserToDeleteRows = false;
            this.PresetsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PresetsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PresetsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PresetName,
            this.CameraName,
            this.GroupName,
            this.DevicePreset});
            this.PresetsDataGridView.ContextMenuStrip = this.PresetViewContextMenu;
            this.PresetsDataGridView.Name = "PresetsDataGridView";
            this.PresetsDataGridView.ReadOnly = true;
            this.PresetsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PresetsDataGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            this.PresetsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseDown);
            // 
            // PresetViewContextMenu
            // 
            resources.ApplyResources(this.PresetViewContextMenu, "PresetViewContextMenu");
            this.PresetViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddPresetToolStripMenuItem,
            this.EditPresetToolStripMenuItem,
            this.RemovePresetToolStripMenuItem,
            this.toolStripSeparator2,
            this.PlayPresetToolStripMenuItem});
            this.PresetViewContextMenu.Name = "PresetViewContextMenu";
            // 
            // AddPresetToolStripMenuItem
            // 
            this.AddPresetToolStripMenuItem.Image = global::Solrovan.ManCamSystem.Properties.Resources.add_mp;
            resources.ApplyResources(this.AddPresetToolStripMenuItem, "AddPresetToolStripMenuItem");
            this.AddPresetToolStripMenuItem.Name = "AddPresetToolStripMenuItem";
            this.AddPresetToolStripMenuItem.Click += new System.EventHandler(this.AddPresetToolStripButton_Click);
            // 
            // EditPresetToolStripMenuItem
            // 
            this.EditPresetToolStripMenuItem.Image = global::Solrovan.ManCamSystem.Properties.Resources.edit_mp;
            resources.ApplyResources(this.EditPresetToolStripMenuItem, "EditPresetToolStripMenuItem");
            this.EditPresetToolStripMenuItem.Name = "EditPresetToolStripMenuItem";
            this.EditPresetToolStripMenuItem.Click += new System.EventHandler(this.EditPresetToolStripButton_Click);
            // 
            // RemovePresetToolStripMenuItem
            // 
            this.RemovePresetToolStripMenuItem.Image = global::Solrovan.ManCamSystem.Properties.Resources.delete_mp;
            resources.ApplyResources(this.RemovePresetToolStripMenuItem, "RemovePresetToolStripMenuItem");
            this.RemovePresetToolStripMenuItem.Name = "RemovePresetToolStripMenuItem";
            this.RemovePresetToolStripMenuItem.Click += new System.EventHandler(this.RemovePresetToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // PlayPresetToolStripMenuItem
            // 
            this.PlayPresetToolStripMenuItem.Image = global::Solrovan.ManCamSystem.Properties.Resources.play;
            resources.ApplyResources(this.PlayPresetToolStripMenuItem, "PlayPresetToolStripMenuItem");
            this.PlayPresetToolStripMenuItem.Name = "PlayPresetToolStripMenuItem";
            this.PlayPresetToolStripMenuItem.Click += new System.EventHandler(this.SelectPresetToolStripButton_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.CloseBtn, "CloseBtn");
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.UseVisualStyleBackColor = true;
            // 
            // PresetName
            // 
            this.PresetName.DataPropertyName = "PresetName";
            resources.ApplyResources(this.PresetName, "PresetName");
            this.PresetName.Name = "PresetName";
            this.PresetName.ReadOnly = true;
            // 
            // CameraName
            // 
            this.CameraName.DataPropertyName = "CameraName";
            resources.ApplyResources(this.CameraName, "CameraName");
            this.CameraName.Name = "CameraName";
            this.CameraName.ReadOnly = true;
            // 
            // GroupName
            // 
            this.GroupName.DataPropertyName = "GroupName";
            resources.ApplyResources(this.GroupName, "GroupName");
            this.GroupName.Name = "GroupName";
            this.GroupName.ReadOnly = true;
            // 
            // DevicePreset
            // 
            this.DevicePreset.DataPropertyName = "DevicePreset";
            resources.ApplyResources(this.DevicePreset, "DevicePreset");
            this.DevicePreset.Name = "DevicePreset";
            this.DevicePreset.ReadOnly = true;
            // 
            // PresetsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.PresetsDataGridView);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetsEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PresetsDataGridView)).EndInit();
            this.PresetViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton EditPresetToolStripButton;
        private System.Windows.Forms.ToolStripButton RemovePresetToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton CamerasFilterToolStripDropDownButton;
        private System.Windows.Forms.DataGridView PresetsDataGridView;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.ToolStripMenuItem ResetFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton SelectPresetToolStripButton;
        private System.Windows.Forms.ContextMenuStrip PresetViewContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AddPresetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditPresetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemovePresetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem PlayPresetToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton AddPresetToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem addPresetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addGroupPresetToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn PresetName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CameraName;
        private System.Windows.Forms.DataGridViewTextBoxColumn GroupName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevicePreset;
    }
}
