namespace Solrovan.Plugins
{
	partial class ValueTimer
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ValueTimer));
			lstSettings = new System.Windows.Forms.ListView();
			colTimerID = new System.Windows.Forms.ColumnHeader();
			colDescription = new System.Windows.Forms.ColumnHeader();
			colValueName = new System.Windows.Forms.ColumnHeader();
			colValueServerAddress = new System.Windows.Forms.ColumnHeader();
			colStartPos = new System.Windows.Forms.ColumnHeader();
			colStopPos = new System.Windows.Forms.ColumnHeader();
			colAutoreset = new System.Windows.Forms.ColumnHeader();
			colIndAddress = new System.Windows.Forms.ColumnHeader();
			colIndID = new System.Windows.Forms.ColumnHeader();
			colDuGPIAddress = new System.Windows.Forms.ColumnHeader();
			colDuGPICOMName = new System.Windows.Forms.ColumnHeader();
			colDuGPIBitNum = new System.Windows.Forms.ColumnHeader();
			colDuGPIBitValue = new System.Windows.Forms.ColumnHeader();
			contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
			toolStripMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuDel = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStrip.SuspendLayout();
			SuspendLayout();
			// 
			// lstSettings
			// 
			resources.ApplyResources(lstSettings, "lstSettings");
			lstSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
				{
					colTimerID, colDescription, colValueName, colValueServerAddress, colStartPos, colStopPos, colAutoreset,
					colIndAddress, colIndID, colDuGPIAddress, colDuGPICOMName, colDuGPIBitNum, colDuGPIBitValue
				});
			lstSettings.ContextMenuStrip = contextMenuStrip;
			lstSettings.FullRowSelect = true;
			lstSettings.GridLines = true;
			lstSettings.HideSelection = false;
			lstSettings.Name = "lstSettings";
			lstSettings.ShowItemToolTips = true;
			lstSettings.UseCompatibleStateImageBehavior = false;
			lstSettings.View = System.Windows.Forms.View.Details;
			lstSettings.ItemSelectionChanged += lstSettings_ItemSelectionChanged;
			lstSettings.DoubleClick += toolStripMenuEdit_Click;
			lstSettings.KeyDown += lstSettings_KeyDown;
			// 
			// columns
			// 
			resources.ApplyResources(colTimerID, "colTimerID");
			resources.ApplyResources(colDescription, "colDescription");
			resources.ApplyResources(colValueName, "colValueName");
			resources.ApplyResources(colValueServerAddress, "colValueServerAddress");
			resources.ApplyResources(colStartPos, "colStartPos");
			resources.ApplyResources(colStopPos, "colStopPos");
			resources.ApplyResources(colAutoreset, "colAutoreset");
			resources.ApplyResources(colIndAddress, "colIndAddress");
			resources.ApplyResources(colIndID, "colIndID");
			resources.ApplyResources(colDuGPIAddress, "colDuGPIAddress");
			resources.ApplyResources(colDuGPICOMName, "colDuGPICOMName");
			resources.ApplyResources(colDuGPIBitNum, "colDuGPIBitNum");
			resources.ApplyResources(colDuGPIBitValue, "colDuGPIBitValue");
			// 
			// contextMenuStrip
			// 
			resources.ApplyResources(contextMenuStrip, "contextMenuStrip");
			contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
				{
					toolStripMenuAdd, toolStripMenuEdit, toolStripMenuCopy, toolStripMenuDel
				});
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Opening += contextMenuStrip_Opening;
			// 
			// toolStripMenuAdd
			// 
			resources.ApplyResources(toolStripMenuAdd, "toolStripMenuAdd");
			toolStripMenuAdd.Name = "toolStripMenuAdd";
			toolStripMenuAdd.Click += toolStripMenuAdd_Click;
			// 
			// toolStripMenuEdit
			// 
			resources.ApplyResources(toolStripMenuEdit, "toolStripMenuEdit");
			toolStripMenuEdit.Name = "toolStripMenuEdit";
			toolStripMenuEdit.Click += toolStripMenuEdit_Click;
			// 
			// toolStripMenuCopy
			// 
			resources.ApplyResources(toolStripMenuCopy, "toolStripMenuCopy");
			toolStripMenuCopy.Name = "toolStripMenuCopy";
			toolStripMenuCopy.Click += toolStripMenuCopy_Click;
			// 
			// toolStripMenuDel
			// 
			resources.ApplyResources(toolStripMenuDel, "toolStripMenuDel");
			toolStripMenuDel.Name = "toolStripMenuDel";
			toolStripMenuDel.Click += toolStripMenuDel_Click;
			// 
			// ValueTimer
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(lstSettings);
			Name = "ValueTimer";
			contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}

		private System.Windows.Forms.ListView lstSettings;
		private System.Windows.Forms.ColumnHeader colValueName;
		private System.Windows.Forms.ColumnHeader colTimerID;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.ColumnHeader colValueServerAddress;
		private System.Windows.Forms.ColumnHeader colStartPos;
		private System.Windows.Forms.ColumnHeader colStopPos;
		private System.Windows.Forms.ColumnHeader colAutoreset;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAdd;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuEdit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuDel;
		private System.Windows.Forms.ColumnHeader colIndAddress;
		private System.Windows.Forms.ColumnHeader colIndID;
		private System.Windows.Forms.ColumnHeader colDuGPIAddress;
		private System.Windows.Forms.ColumnHeader colDuGPICOMName;
		private System.Windows.Forms.ColumnHeader colDuGPIBitNum;
		private System.Windows.Forms.ColumnHeader colDuGPIBitValue;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuCopy;
	}
}
