namespace ScheduleHandler
{
  partial class BlockHandlersListControl
  {
    private System.ComponentModel.IContainer components;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockHandlersListControl));
      this.HandlersListView = new System.Windows.Forms.ListView();
      this.HandlerId = new System.Windows.Forms.ColumnHeader();
      this.HandlerName = new System.Windows.Forms.ColumnHeader();
      this.HandlersListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.AddHandlerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.EditHandlerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.RemoveHandlerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.CreateHandlerToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.EditHandlerToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.RemoveHandlerToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.SaveAsPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.SelectPresetToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.HandlerDescr = new System.Windows.Forms.ColumnHeader();
      this.HandlersListContextMenuStrip.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // HandlersListView
      // 
      resources.ApplyResources(this.HandlersListView, "HandlersListView");
      this.HandlersListView.CheckBoxes = true;
      this.HandlersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.HandlerId,
            this.HandlerName,
            this.HandlerDescr});
      this.HandlersListView.ContextMenuStrip = this.HandlersListContextMenuStrip;
      this.HandlersListView.FullRowSelect = true;
      this.HandlersListView.GridLines = true;
      this.HandlersListView.MultiSelect = false;
      this.HandlersListView.Name = "HandlersListView";
      this.HandlersListView.UseCompatibleStateImageBehavior = false;
      this.HandlersListView.View = System.Windows.Forms.View.Details;
      this.HandlersListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnHandlersListItemCheck);
      this.HandlersListView.SelectedIndexChanged += new System.EventHandler(this.OnHandlersListSelectedIndexChanged);
      this.HandlersListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HandlersListView_MouseDoubleClick);
      this.HandlersListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandlersListView_MouseDown);
      this.HandlersListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandlersListView_MouseUp);
      // 
      // HandlerId
      // 
      resources.ApplyResources(this.HandlerId, "HandlerId");
      // 
      // HandlerName
      // 
      resources.ApplyResources(this.HandlerName, "HandlerName");
      // 
      // HandlersListContextMenuStrip
      // 
      this.HandlersListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddHandlerToolStripMenuItem,
            this.EditHandlerToolStripMenuItem,
            this.RemoveHandlerToolStripMenuItem});
      this.HandlersListContextMenuStrip.Name = "contextMenuStrip1";
      resources.ApplyResources(this.HandlersListContextMenuStrip, "HandlersListContextMenuStrip");
      // 
      // AddHandlerToolStripMenuItem
      // 
      this.AddHandlerToolStripMenuItem.Image = global::ScheduleHandler.Properties.Resources.add;
      this.AddHandlerToolStripMenuItem.Name = "AddHandlerToolStripMenuItem";
      resources.ApplyResources(this.AddHandlerToolStripMenuItem, "AddHandlerToolStripMenuItem");
      this.AddHandlerToolStripMenuItem.Click += new System.EventHandler(this.CreateHandlerToolStripButton_Click);
      // 
      // EditHandlerToolStripMenuItem
      // 
      resources.ApplyResources(this.EditHandlerToolStripMenuItem, "EditHandlerToolStripMenuItem");
      this.EditHandlerToolStripMenuItem.Image = global::ScheduleHandler.Properties.Resources.change;
      this.EditHandlerToolStripMenuItem.Name = "EditHandlerToolStripMenuItem";
      this.EditHandlerToolStripMenuItem.Click += new System.EventHandler(this.EditHandlerToolStripButton_Click);
      // 
      // RemoveHandlerToolStripMenuItem
      // 
      resources.ApplyResources(this.RemoveHandlerToolStripMenuItem, "RemoveHandlerToolStripMenuItem");
      this.RemoveHandlerToolStripMenuItem.Image = global::ScheduleHandler.Properties.Resources.remove;
      this.RemoveHandlerToolStripMenuItem.Name = "RemoveHandlerToolStripMenuItem";
      this.RemoveHandlerToolStripMenuItem.Click += new System.EventHandler(this.RemoveHandlerToolStripButton_Click);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateHandlerToolStripButton,
            this.EditHandlerToolStripButton,
            this.RemoveHandlerToolStripButton,
            this.SaveAsPresetToolStripButton,
            this.SelectPresetToolStripButton});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      // 
      // CreateHandlerToolStripButton
      // 
      this.CreateHandlerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.CreateHandlerToolStripButton, "CreateHandlerToolStripButton");
      this.CreateHandlerToolStripButton.Name = "CreateHandlerToolStripButton";
      this.CreateHandlerToolStripButton.Click += new System.EventHandler(this.CreateHandlerToolStripButton_Click);
      // 
      // EditHandlerToolStripButton
      // 
      this.EditHandlerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.EditHandlerToolStripButton, "EditHandlerToolStripButton");
      this.EditHandlerToolStripButton.Name = "EditHandlerToolStripButton";
      this.EditHandlerToolStripButton.Click += new System.EventHandler(this.EditHandlerToolStripButton_Click);
      // 
      // RemoveHandlerToolStripButton
      // 
      this.RemoveHandlerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.RemoveHandlerToolStripButton, "RemoveHandlerToolStripButton");
      this.RemoveHandlerToolStripButton.Name = "RemoveHandlerToolStripButton";
      this.RemoveHandlerToolStripButton.Click += new System.EventHandler(this.RemoveHandlerToolStripButton_Click);
      // 
      // SaveAsPresetToolStripButton
      // 
      this.SaveAsPresetToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.SaveAsPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.SaveAsPresetToolStripButton, "SaveAsPresetToolStripButton");
      this.SaveAsPresetToolStripButton.Image = global::ScheduleHandler.Properties.Resources.save_preset;
      this.SaveAsPresetToolStripButton.Name = "SaveAsPresetToolStripButton";
      this.SaveAsPresetToolStripButton.Click += new System.EventHandler(this.SaveAsPresetToolStripButton_Click);
      // 
      // SelectPresetToolStripButton
      // 
      this.SelectPresetToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.SelectPresetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.SelectPresetToolStripButton.Image = global::ScheduleHandler.Properties.Resources.select_preset;
      resources.ApplyResources(this.SelectPresetToolStripButton, "SelectPresetToolStripButton");
      this.SelectPresetToolStripButton.Name = "SelectPresetToolStripButton";
      this.SelectPresetToolStripButton.Click += new System.EventHandler(this.SelectPresetToolStripButton_Click);
      // 
      // HandlerDescr
      // 
      resources.ApplyResources(this.HandlerDescr, "HandlerDescr");
      // 
      // BlockHandlersListControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.HandlersListView);
      this.Name = "BlockHandlersListControl";
      this.HandlersListContextMenuStrip.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ListView HandlersListView;
    private System.Windows.Forms.ColumnHeader HandlerId;
    private System.Windows.Forms.ColumnHeader HandlerName;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton CreateHandlerToolStripButton;
    private System.Windows.Forms.ToolStripButton EditHandlerToolStripButton;
    private System.Windows.Forms.ToolStripButton RemoveHandlerToolStripButton;
    private System.Windows.Forms.ContextMenuStrip HandlersListContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem AddHandlerToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem EditHandlerToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem RemoveHandlerToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton SaveAsPresetToolStripButton;
    private System.Windows.Forms.ToolStripButton SelectPresetToolStripButton;
    private System.Windows.Forms.ColumnHeader HandlerDescr;
  }
}
