namespace RouterManualControl
{
    partial class RouterMeterControlPlugin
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouterMeterControlPlugin));
            this.StatusBarStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.MatrixToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.GroupEditMenuItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.IndicatorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.LayoutNameToolStripItem = new System.Windows.Forms.ToolStripLabel();
            this.ControlsPanel = new System.Windows.Forms.Panel();
            this.UpdateUITimer = new System.Windows.Forms.Timer(this.components);
            this.StatusBarStrip.SuspendLayout();
            this.MainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusBarStrip
            // 
            this.StatusBarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.MatrixToolStripStatusLabel});
            resources.ApplyResources(this.StatusBarStrip, "StatusBarStrip");
            this.StatusBarStrip.Name = "StatusBarStrip";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // MatrixToolStripStatusLabel
            // 
            this.MatrixToolStripStatusLabel.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.MatrixToolStripStatusLabel, "MatrixToolStripStatusLabel");
            this.MatrixToolStripStatusLabel.ForeColor = System.Drawing.Color.White;
            this.MatrixToolStripStatusLabel.Name = "MatrixToolStripStatusLabel";
            // 
            // MainToolStrip
            // 
            this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GroupEditMenuItem,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripButton1,
            this.LayoutNameToolStripItem});
            resources.ApplyResources(this.MainToolStrip, "MainToolStrip");
            this.MainToolStrip.Name = "MainToolStrip";
            // 
            // GroupEditMenuItem
            // 
            this.GroupEditMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.GroupEditMenuItem, "GroupEditMenuItem");
            this.GroupEditMenuItem.Name = "GroupEditMenuItem";
            this.GroupEditMenuItem.Click += new System.EventHandler(this.GroupEditMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.IndicatorsToolStripMenuItem,
            this.ToolBarToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // IndicatorsToolStripMenuItem
            // 
            this.IndicatorsToolStripMenuItem.Name = "IndicatorsToolStripMenuItem";
            resources.ApplyResources(this.IndicatorsToolStripMenuItem, "IndicatorsToolStripMenuItem");
            this.IndicatorsToolStripMenuItem.Click += new System.EventHandler(this.IndicatorMenuItem_ButtonClick);
            // 
            // ToolBarToolStripMenuItem
            // 
            this.ToolBarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusBarToolStripMenuItem});
            this.ToolBarToolStripMenuItem.Name = "ToolBarToolStripMenuItem";
            resources.ApplyResources(this.ToolBarToolStripMenuItem, "ToolBarToolStripMenuItem");
            // 
            // StatusBarToolStripMenuItem
            // 
            this.StatusBarToolStripMenuItem.Checked = true;
            this.StatusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.StatusBarToolStripMenuItem.Name = "StatusBarToolStripMenuItem";
            resources.ApplyResources(this.StatusBarToolStripMenuItem, "StatusBarToolStripMenuItem");
            this.StatusBarToolStripMenuItem.Click += new System.EventHandler(this.StatusBarToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.Name = "toolStripButton1";
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            // 
            // LayoutNameToolStripItem
            // 
            this.LayoutNameToolStripItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.LayoutNameToolStripItem, "LayoutNameToolStripItem");
            this.LayoutNameToolStripItem.Name = "LayoutNameToolStripItem";
            // 
            // ControlsPanel
            // 
            resources.ApplyResources(this.ControlsPanel, "ControlsPanel");
            this.ControlsPanel.Name = "ControlsPanel";
            // 
            // UpdateUITimer
            // 
            this.UpdateUITimer.Enabled = true;
            this.UpdateUITimer.Interval = 40;
            this.UpdateUITimer.Tick += new System.EventHandler(this.OnUpdateUITimer);
            // 
            // RouterMeterControlPlugin
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ControlsPanel);
            this.Controls.Add(this.MainToolStrip);
            this.Controls.Add(this.StatusBarStrip);
            this.DoubleBuffered = true;
            this.Name = "RouterMeterControlPlugin";
            this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            this.StatusBarStrip.ResumeLayout(false);
            this.StatusBarStrip.PerformLayout();
            this.MainToolStrip.ResumeLayout(false);
            this.MainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip StatusBarStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel MatrixToolStripStatusLabel;
        private System.Windows.Forms.ToolStrip MainToolStrip;
        private System.Windows.Forms.Panel ControlsPanel;
        private System.Windows.Forms.Timer UpdateUITimer;
        private System.Windows.Forms.ToolStripButton GroupEditMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel LayoutNameToolStripItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem ToolBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StatusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem IndicatorsToolStripMenuItem;
    }
}
