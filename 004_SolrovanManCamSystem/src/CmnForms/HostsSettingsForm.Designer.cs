using System;
using System.Windows.Forms;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CmnForms
{
	public partial class HostsSettingsForm : Form
	{
		private ModuleAddressManager AddressManager;

		public HostsSettingsForm(ModuleAddressManager addressManager)
		{
			this.InitializeComponent();
			this.AddressManager = addressManager;
			this.UpdateModulesGridView();
		}

		public void UpdateModulesGridView()
		{
			this.ModulesGridView.Rows.Clear();

			foreach ( IModuleAddress item in this.AddressManager.ModuleList )
			{
				DataGridViewRow row = new DataGridViewRow();
				row.Tag = item;

				row.Cells.Add(this.CreateTextCell(item.Id));
				row.Cells.Add(this.CreateTextCell(item.ModuleName));
				row.Cells.Add(this.CreateTextCell(item.Address));

				this.OnAddRowToGrid(row);
			}
		}

		private delegate void AddRowCallback(DataGridViewRow row);

		private void AddRowToGrid(DataGridViewRow row)
		{
			this.ModulesGridView.Rows.Add(row);
		}

		private void OnAddRowToGrid(DataGridViewRow row)
		{
			if ( this.ModulesGridView.InvokeRequired )
			{
				AddRowCallback c = new AddRowCallback(this.AddRowToGrid);
				this.ModulesGridView.Invoke(c, new object[] { row });
			}
			else
			{
				this.AddRowToGrid(row);
			}
		}

		private DataGridViewTextBoxCell CreateTextCell(object value)
		{
			DataGridViewTextBoxCell result = new DataGridViewTextBoxCell();

			result.Value = value;
			result.ToolTipText = value.ToString();

			return result;
		}

		void ApplyButton_Click(object sender, EventArgs e)
		{
			for ( int i = 0; i < this.ModulesGridView.RowCount; i++ )
			{
				DataGridViewRow dRow = this.ModulesGridView.Rows[i];

				if ( dRow != null )
				{
					ModuleAddress address = (ModuleAddress)dRow.Tag;

					if ( address != null )
					{
						DataGridViewCell addCell = dRow.Cells[2];

						if ( addCell != null )
						{
							this.AddressManager.UpdateModuleAddress(address.Id, addCell.Value.ToString());
						}
					}
				}
			}

			this.DialogResult = DialogResult.OK;
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostsSettingsForm));
			this.ModulesGridView = new System.Windows.Forms.DataGridView();
			this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ModuleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ModuleAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.ApplyButton = new System.Windows.Forms.Button();
			this.EditCancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ModulesGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// ModulesGridView
			// 
			this.ModulesGridView.AllowUserToAddRows = false;
			this.ModulesGridView.AllowUserToDeleteRows = false;
			this.ModulesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ModulesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ModulesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Id,
				this.ModuleName,
				this.ModuleAddr});
			resources.ApplyResources(this.ModulesGridView, "ModulesGridView");
			this.ModulesGridView.MultiSelect = false;
			this.ModulesGridView.Name = "ModulesGridView";
			// 
			// Id
			// 
			this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.Id, "Id");
			this.Id.Name = "Id";
			this.Id.ReadOnly = true;
			// 
			// ModuleName
			// 
			resources.ApplyResources(this.ModuleName, "ModuleName");
			this.ModuleName.Name = "ModuleName";
			this.ModuleName.ReadOnly = true;
			// 
			// ModuleAddr
			// 
			resources.ApplyResources(this.ModuleAddr, "ModuleAddr");
			this.ModuleAddr.Name = "ModuleAddr";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// EditCancelButton
			// 
			this.EditCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.EditCancelButton, "EditCancelButton");
			this.EditCancelButton.Name = "EditCancelButton";
			this.EditCancelButton.UseVisualStyleBackColor = true;
			// 
			// HostsSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.EditCancelButton);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ModulesGridView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HostsSettingsForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.ModulesGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.DataGridView ModulesGridView;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button ApplyButton;
		private System.Windows.Forms.Button EditCancelButton;
		private System.Windows.Forms.DataGridViewTextBoxColumn Id;
		private System.Windows.Forms.DataGridViewTextBoxColumn ModuleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ModuleAddr;
	}
}
