namespace RouterManualControl
{
  partial class MacrosEdit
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacrosEdit));
      this.ApplyBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.MacrosNameEditBox = new System.Windows.Forms.TextBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.PresetDataGridView = new System.Windows.Forms.DataGridView();
      this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ItemState = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DeletedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PresetContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.RemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CommetationControlToolStrip = new System.Windows.Forms.ToolStrip();
      this.AddToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.EditToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PresetDataGridView)).BeginInit();
      this.PresetContextMenuStrip.SuspendLayout();
      this.CommetationControlToolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // ApplyBtn
      // 
      resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
      this.ApplyBtn.Name = "ApplyBtn";
      this.ApplyBtn.UseVisualStyleBackColor = true;
      this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
      // 
      // CancelBtn
      // 
      resources.ApplyResources(this.CancelBtn, "CancelBtn");
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.MacrosNameEditBox);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // MacrosNameEditBox
      // 
      resources.ApplyResources(this.MacrosNameEditBox, "MacrosNameEditBox");
      this.MacrosNameEditBox.Name = "MacrosNameEditBox";
      // 
      // groupBox2
      // 
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Controls.Add(this.PresetDataGridView);
      this.groupBox2.Controls.Add(this.CommetationControlToolStrip);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // PresetDataGridView
      // 
      this.PresetDataGridView.AllowUserToAddRows = false;
      this.PresetDataGridView.AllowUserToDeleteRows = false;
      this.PresetDataGridView.AllowUserToResizeColumns = false;
      resources.ApplyResources(this.PresetDataGridView, "PresetDataGridView");
      this.PresetDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.PresetDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.PresetDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.UserName,
            this.ItemState,
            this.DeletedColumn});
      this.PresetDataGridView.ContextMenuStrip = this.PresetContextMenuStrip;
      this.PresetDataGridView.Name = "PresetDataGridView";
      this.PresetDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.PresetDataGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
      this.PresetDataGridView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
      this.PresetDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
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
      // ItemState
      // 
      this.ItemState.DataPropertyName = "State";
      resources.ApplyResources(this.ItemState, "ItemState");
      this.ItemState.Name = "ItemState";
      // 
      // DeletedColumn
      // 
      this.DeletedColumn.DataPropertyName = "Deleted";
      resources.ApplyResources(this.DeletedColumn, "DeletedColumn");
      this.DeletedColumn.Name = "DeletedColumn";
      // 
      // PresetContextMenuStrip
      // 
      this.PresetContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.RemoveToolStripMenuItem});
      this.PresetContextMenuStrip.Name = "PresetContextMenuStrip";
      resources.ApplyResources(this.PresetContextMenuStrip, "PresetContextMenuStrip");
      // 
      // AddToolStripMenuItem
      // 
      this.AddToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.add_mp;
      this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
      resources.ApplyResources(this.AddToolStripMenuItem, "AddToolStripMenuItem");
      this.AddToolStripMenuItem.Click += new System.EventHandler(this.AddToolStripButton_Click);
      // 
      // EditToolStripMenuItem
      // 
      resources.ApplyResources(this.EditToolStripMenuItem, "EditToolStripMenuItem");
      this.EditToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.edit_mp;
      this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
      this.EditToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripButton_Click);
      // 
      // RemoveToolStripMenuItem
      // 
      resources.ApplyResources(this.RemoveToolStripMenuItem, "RemoveToolStripMenuItem");
      this.RemoveToolStripMenuItem.Image = global::RouterManualControl.Properties.Resources.delete_mp;
      this.RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
      this.RemoveToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripButton_Click);
      // 
      // CommetationControlToolStrip
      // 
      resources.ApplyResources(this.CommetationControlToolStrip, "CommetationControlToolStrip");
      this.CommetationControlToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolStripButton,
            this.EditToolStripButton,
            this.DeleteToolStripButton,
            this.toolStripSeparator1});
      this.CommetationControlToolStrip.Name = "CommetationControlToolStrip";
      // 
      // AddToolStripButton
      // 
      this.AddToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.AddToolStripButton.Image = global::RouterManualControl.Properties.Resources.add_mp;
      resources.ApplyResources(this.AddToolStripButton, "AddToolStripButton");
      this.AddToolStripButton.Name = "AddToolStripButton";
      this.AddToolStripButton.Click += new System.EventHandler(this.AddToolStripButton_Click);
      // 
      // EditToolStripButton
      // 
      this.EditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.EditToolStripButton.Image = global::RouterManualControl.Properties.Resources.edit_mp;
      resources.ApplyResources(this.EditToolStripButton, "EditToolStripButton");
      this.EditToolStripButton.Name = "EditToolStripButton";
      this.EditToolStripButton.Click += new System.EventHandler(this.EditToolStripButton_Click);
      // 
      // DeleteToolStripButton
      // 
      this.DeleteToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.DeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.DeleteToolStripButton.Image = global::RouterManualControl.Properties.Resources.delete_mp;
      resources.ApplyResources(this.DeleteToolStripButton, "DeleteToolStripButton");
      this.DeleteToolStripButton.Name = "DeleteToolStripButton";
      this.DeleteToolStripButton.Click += new System.EventHandler(this.DeleteToolStripButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // MacrosEdit
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.ApplyBtn);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MacrosEdit";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.PresetDataGridView)).EndInit();
      this.PresetContextMenuStrip.ResumeLayout(false);
      this.CommetationControlToolStrip.ResumeLayout(false);
      this.CommetationControlToolStrip.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button ApplyBtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox MacrosNameEditBox;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.DataGridView PresetDataGridView;
    private System.Windows.Forms.ToolStrip CommetationControlToolStrip;
    private System.Windows.Forms.ToolStripButton AddToolStripButton;
    private System.Windows.Forms.ToolStripButton EditToolStripButton;
    private System.Windows.Forms.ToolStripButton DeleteToolStripButton;
    private System.Windows.Forms.DataGridViewTextBoxColumn Id;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ItemState;
    private System.Windows.Forms.DataGridViewTextBoxColumn DeletedColumn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ContextMenuStrip PresetContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem RemoveToolStripMenuItem;
  }
}
