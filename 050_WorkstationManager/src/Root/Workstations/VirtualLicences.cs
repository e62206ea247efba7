/*
 * Dialog that lists virtual licences in a read-only grid, with a Close button. The constructor
 * builds the controls and then wraps the supplied list in a SortableBindingList as the grid's data
 * source. Each column binds by DataPropertyName to the matching VirtualLicence property, so
 * renaming a property breaks its column.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using D3API;
using WorkstationManager.Properties;

namespace WorkstationManager.Root.Workstations
{
    public class VirtualLicence
    {
        public string LicenceNumber { get; set; }

        public string ApplicationName { get; set; }

        public int LicenceCount { get; set; }
    }

    public class VirtualLicences : Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView virtualLicsDataGridView;
        private Button closeButton;
        private DataGridViewTextBoxColumn LicenceNumber;
        private DataGridViewTextBoxColumn ApplicationName;
        private DataGridViewTextBoxColumn LicenceCount;

        public VirtualLicences(List<VirtualLicence> licences)
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because the grid field is null until it creates
            // the grid.
            this.virtualLicsDataGridView.DataSource = new SortableBindingList<VirtualLicence>(licences);
            this.virtualLicsDataGridView.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.virtualLicsDataGridView = new DataGridView();
            this.closeButton = new Button();
            this.LicenceNumber = new DataGridViewTextBoxColumn();
            this.ApplicationName = new DataGridViewTextBoxColumn();
            this.LicenceCount = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.virtualLicsDataGridView)).BeginInit();
            this.SuspendLayout();
            //
            // virtualLicsDataGridView
            //
            this.virtualLicsDataGridView.AllowUserToAddRows = false;
            this.virtualLicsDataGridView.AllowUserToDeleteRows = false;
            this.virtualLicsDataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.virtualLicsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.virtualLicsDataGridView.ColumnHeadersHeight = 25;
            this.virtualLicsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.LicenceNumber,
            this.ApplicationName,
            this.LicenceCount});
            this.virtualLicsDataGridView.Location = new Point(12, 12);
            this.virtualLicsDataGridView.MultiSelect = false;
            this.virtualLicsDataGridView.Name = "virtualLicsDataGridView";
            this.virtualLicsDataGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            this.virtualLicsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.virtualLicsDataGridView.Size = new Size(459, 343);
            this.virtualLicsDataGridView.TabIndex = 1;
            //
            // closeButton
            //
            this.closeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Location = new Point(372, 372);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(99, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            //
            // LicenceNumber
            //
            this.LicenceNumber.DataPropertyName = "LicenceNumber";
            this.LicenceNumber.HeaderText = "Licence";
            this.LicenceNumber.Name = "LicenceNumber";
            this.LicenceNumber.ReadOnly = true;
            //
            // ApplicationName
            //
            this.ApplicationName.DataPropertyName = "ApplicationName";
            this.ApplicationName.HeaderText = Resources.ApplicationName;
            this.ApplicationName.Name = "ApplicationName";
            this.ApplicationName.ReadOnly = true;
            //
            // LicenceCount
            //
            this.LicenceCount.DataPropertyName = "LicenceCount";
            this.LicenceCount.HeaderText = "Count";
            this.LicenceCount.Name = "LicenceCount";
            this.LicenceCount.ReadOnly = true;
            //
            // VirtualLicences
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 407);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.virtualLicsDataGridView);
            this.Name = "VirtualLicences";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "VirtualLicences";
            ((System.ComponentModel.ISupportInitialize)(this.virtualLicsDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
