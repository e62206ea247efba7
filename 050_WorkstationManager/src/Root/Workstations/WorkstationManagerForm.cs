/*
 * Lists workstations from a logic layer in a grid and lets the user turn off, delete, change the
 * licence type of, or view the licences of the selected row. Each action reads the selected row
 * through GetSelectedWorkstationId, asks for confirmation where needed, and calls the logic layer
 * with the stored connection string. The grid changes only when that call returns true.
 * RefreshGrid replaces the grid's bound list on load and from the refresh button, and selection
 * changes decide which buttons and the combo box are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WorkstationManager;
using D3API;
using WorkstationManager.LicenceView;
using WorkstationManager.Properties;

namespace WorkstationManager.Root.Workstations
{
    public class WorkstationManagerForm : Form
    {
        /// <summary>
        /// Combo box entry: Id (the enum name) serves as ValueMember and Name as DisplayMember.
        /// </summary>
        private class LicenseTypeItem
        {
            public LicenseTypeItem(LicenceTypes type, string name)
            {
                Type = type;
                Name = name;
            }
            public LicenceTypes Type { get; set; }
            public string Id { get => Type.ToString(); }
            public string Name { get; set; }
        }

        readonly string _connectionString;

        /// <summary>
        /// Passed unchanged to every LicenceViewForm opened from this form.
        /// </summary>
        readonly byte[] _xmlLicenceInfoFile;

        readonly byte[] _systemLicenceFile;

        readonly WorkstationsLogicLayer _logicLayer;

        private IContainer components;
        private DataGridView workstationsDataGridView;
        private Button TurnOffLicButton;
        private Button button4;
        private ComboBox LicenseTypesComboBox;
        private Button viewLicences;
        private Button deleteRow;
        private DataGridViewTextBoxColumn WorkstationId;
        private DataGridViewTextBoxColumn StartupPath;
        private DataGridViewTextBoxColumn ApplicationName;
        private DataGridViewTextBoxColumn IsActiveText;
        private DataGridViewTextBoxColumn LicenceTypeText;
        private DataGridViewTextBoxColumn VirtualLicence;
        private DataGridViewTextBoxColumn InstanceName;
        private Button virtualLicences;

        public WorkstationManagerForm(string connection_string, byte[] xml_licence_info_file, byte[] system_licence_file)
        {
            // InitializeComponent must run first because it creates the combo box that
            // FillLicenseTypesComboBox binds. When the binding raises SelectedIndexChanged, the
            // grid is still empty, so OnLicenseTypeChanged finds no selection and returns.
            InitializeComponent();
            FillLicenseTypesComboBox();
            _connectionString = connection_string;
            _xmlLicenceInfoFile = xml_licence_info_file;
            _systemLicenceFile = system_licence_file;
            _logicLayer = new WorkstationsLogicLayer(new WorkstationsDataLayer());
            // Without this, the grid would add columns for every Workstation property on top of
            // the seven designer columns bound by DataPropertyName.
            workstationsDataGridView.AutoGenerateColumns = false;
        }

        private void FillLicenseTypesComboBox()
        {
            // Only Concurrent and Personal can be picked; rows with a System licence get the combo
            // box disabled in OnSelectionChanged.
            var ds = new List<LicenseTypeItem>
            {
                { new LicenseTypeItem(LicenceTypes.Concurrent, Resources.Concurrent) },
                { new LicenseTypeItem(LicenceTypes.Personal, Resources.Personal) }
            };
            LicenseTypesComboBox.DataSource = ds;
            LicenseTypesComboBox.ValueMember = "Id";
            LicenseTypesComboBox.DisplayMember = "Name";
        }

        private void WorkstationManagerForm_Load(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Workstation workstation;
            if (!GetSelectedWorkstationId(out workstation))
                return;
            // Cancelling or a false result from the logic layer leaves the grid untouched; Refresh
            // below only repaints it and does not reload data.
            if (DialogResult.OK != MessageBox.Show(Resources.TurnOffWorkstationQuestion, Resources.TurnOffWorkstationCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                return;
            if(!_logicLayer.TurnOffWorkstation(_connectionString, workstation))
                return;
            workstationsDataGridView.Refresh();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Workstation workstation;
            if (!GetSelectedWorkstationId(out workstation))
                return;
            if (DialogResult.OK != MessageBox.Show(Resources.DeleteWorkstationQuestion, Resources.DeleteWorkstationCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                return;
            // The workstation is removed from the bound list only after the logic layer reports
            // success, so the row disappears without reloading the grid.
            if (!_logicLayer.DeleteWorkstation(_connectionString, workstation))
                return;
            (workstationsDataGridView.DataSource as SortableBindingList<Workstation>).Remove(workstation);
            workstationsDataGridView.Refresh();
        }

        private void ChangeLicenceType(LicenceTypes licence_type)
        {
            Workstation workstation;
            if (!GetSelectedWorkstationId(out workstation))
                return;
            if (!_logicLayer.ChangeLicenceType(_connectionString, workstation, licence_type))
                return;
            workstationsDataGridView.Refresh();
        }

        private bool GetSelectedWorkstationId(out Workstation workstation)
        {
            workstation = null;
            if (workstationsDataGridView.SelectedCells.Count == 0)
                return false;
            // A row whose Tag holds an int is treated as having no workstation, and every action
            // is skipped for it.
            if(workstationsDataGridView.SelectedCells[0].OwningRow.Tag is int)
                return false;
            workstation = workstationsDataGridView.SelectedCells[0].OwningRow.DataBoundItem as Workstation;
            return true;
        }

        /// <summary>
        /// Uses the same selection checks as GetSelectedWorkstationId but returns the row's licence
        /// bytes for the viewer.
        /// </summary>
        private bool GetSelectedLicenceFile(out byte[] local_licence_file)
        {
            local_licence_file = null;
            if (workstationsDataGridView.SelectedCells.Count == 0)
                return false;
            if (workstationsDataGridView.SelectedCells[0].OwningRow.Tag is int)
                return false;
            local_licence_file = (workstationsDataGridView.SelectedCells[0].OwningRow.DataBoundItem as Workstation).LicenceFile;
            return true;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            var list = _logicLayer.GetWorkstations(_connectionString).ToList();
            workstationsDataGridView.DataSource = new SortableBindingList<Workstation>(list);
            workstationsDataGridView.Refresh();
            // If no loaded workstation has a virtual licence, including when the list is empty,
            // the virtual licences button is disabled.
            virtualLicences.Enabled = list.Any(x => !string.IsNullOrEmpty(x.VirtualLicence));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form, and returning true marks the key as handled.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            Workstation workstation;
            if (!GetSelectedWorkstationId(out workstation))
            {
                deleteRow.Enabled = false;
                TurnOffLicButton.Enabled = false;
                viewLicences.Enabled = false;
                LicenseTypesComboBox.Enabled = false;
                return;
            }
            // For a System row, both the turn-off button and the combo box are disabled. For any
            // other row, the combo box is enabled and turn-off is enabled only while the row is
            // active.
            TurnOffLicButton.Enabled = LicenseTypesComboBox.Enabled = workstation.LicenceType != LicenceTypes.System;
            if(TurnOffLicButton.Enabled)
                TurnOffLicButton.Enabled = workstation.IsActive;
            deleteRow.Enabled = true;
            viewLicences.Enabled = true;
        }

        private void OnLicenseTypeChanged(object sender, EventArgs e)
        {
            Workstation workstation;
            if (!GetSelectedWorkstationId(out workstation))
                return;
            var selected_type = LicenseTypesComboBox.SelectedItem as LicenseTypeItem;
            // This guard also absorbs the re-entry caused by the revert below. For example, a
            // Personal row where the user picks Concurrent and then cancels: the combo box is set
            // back to Personal, the handler fires again, the types match, and it returns.
            if (workstation.LicenceType == LicenceTypes.System ||workstation.LicenceType == selected_type.Type)
                return;
            if(DialogResult.OK != MessageBox.Show(Resources.ChangeLicTypeQuestion, Resources.ChangeLicTypeCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                var items = LicenseTypesComboBox.DataSource as List<LicenseTypeItem>;
                // With two items, the item whose type differs from the rejected choice is the
                // other one.
                LicenseTypesComboBox.SelectedItem = items.Find(x => x.Type != selected_type.Type);
                return;
            }
            ChangeLicenceType(selected_type.Type);
        }

        private void viewLicences_Click(object sender, EventArgs e)
        {
            byte[] licenceFile;
            if (!GetSelectedLicenceFile(out licenceFile))
                return;
            // The viewer is modal and receives the two form-wide files plus the selected
            // workstation's own licence file.
            var viewForm = new LicenceViewForm(_xmlLicenceInfoFile, _systemLicenceFile, licenceFile);
            viewForm.ShowDialog();
        }

        private void virtualLicences_Click(object sender, EventArgs e)
        {
            var dataSource = workstationsDataGridView.DataSource as SortableBindingList<Workstation>;
            if (dataSource == null)
                return;
            // Counts active workstations per pair of virtual licence and application name. For
            // example, three active rows with licence L for app X and one for app Y give two
            // entries, with counts 3 and 1.
            var virtualLicences = new VirtualLicences(
                dataSource.Where(x => !string.IsNullOrEmpty(x.VirtualLicence) && x.IsActive)
                .GroupBy(gr => new { gr.VirtualLicence, gr.ApplicationName })
                .Select(s => new VirtualLicence
                {
                    LicenceNumber = s.Key.VirtualLicence,
                    ApplicationName = s.Key.ApplicationName,
                    LicenceCount = s.Count()
                })
                .ToList());
            virtualLicences.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The event wiring here is what links the generic handler names to their buttons:
        /// TurnOffLicButton calls button1_Click, deleteRow calls button2_Click, and button4
        /// refreshes the grid.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(WorkstationManagerForm));
            this.workstationsDataGridView = new DataGridView();
            this.TurnOffLicButton = new Button();
            this.button4 = new Button();
            this.LicenseTypesComboBox = new ComboBox();
            this.viewLicences = new Button();
            this.deleteRow = new Button();
            this.WorkstationId = new DataGridViewTextBoxColumn();
            this.StartupPath = new DataGridViewTextBoxColumn();
            this.ApplicationName = new DataGridViewTextBoxColumn();
            this.IsActiveText = new DataGridViewTextBoxColumn();
            this.LicenceTypeText = new DataGridViewTextBoxColumn();
            this.VirtualLicence = new DataGridViewTextBoxColumn();
            this.InstanceName = new DataGridViewTextBoxColumn();
            this.virtualLicences = new Button();
            ((ISupportInitialize)(this.workstationsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // workstationsDataGridView
            // 
            this.workstationsDataGridView.AllowUserToAddRows = false;
            this.workstationsDataGridView.AllowUserToDeleteRows = false;
            this.workstationsDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.workstationsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.workstationsDataGridView.ColumnHeadersHeight = 25;
            this.workstationsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.WorkstationId,
                this.StartupPath,
                this.ApplicationName,
                this.IsActiveText,
                this.LicenceTypeText,
                this.VirtualLicence,
                this.InstanceName});
            this.workstationsDataGridView.Location = new System.Drawing.Point(12, 12);
            this.workstationsDataGridView.MultiSelect = false;
            this.workstationsDataGridView.Name = "workstationsDataGridView";
            this.workstationsDataGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            this.workstationsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.workstationsDataGridView.Size = new System.Drawing.Size(798, 397);
            this.workstationsDataGridView.TabIndex = 0;
            this.workstationsDataGridView.SelectionChanged += new EventHandler(this.OnSelectionChanged);
            // 
            // TurnOffLicButton
            // 
            this.TurnOffLicButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.TurnOffLicButton.Enabled = false;
            this.TurnOffLicButton.Location = new System.Drawing.Point(486, 416);
            this.TurnOffLicButton.Name = "TurnOffLicButton";
            this.TurnOffLicButton.Size = new System.Drawing.Size(125, 23);
            this.TurnOffLicButton.TabIndex = 2;
            this.TurnOffLicButton.Text = Resources.TurnOff;
            this.TurnOffLicButton.UseVisualStyleBackColor = true;
            this.TurnOffLicButton.Click += new EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button4.Location = new System.Drawing.Point(12, 417);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = Resources.Refresh;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // LicenseTypesComboBox
            // 
            this.LicenseTypesComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LicenseTypesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LicenseTypesComboBox.FormattingEnabled = true;
            this.LicenseTypesComboBox.Location = new System.Drawing.Point(617, 417);
            this.LicenseTypesComboBox.Name = "LicenseTypesComboBox";
            this.LicenseTypesComboBox.Size = new System.Drawing.Size(193, 21);
            this.LicenseTypesComboBox.TabIndex = 3;
            this.LicenseTypesComboBox.SelectedIndexChanged += new EventHandler(this.OnLicenseTypeChanged);
            // 
            // viewLicences
            // 
            this.viewLicences.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.viewLicences.Location = new System.Drawing.Point(355, 416);
            this.viewLicences.Name = "viewLicences";
            this.viewLicences.Size = new System.Drawing.Size(125, 23);
            this.viewLicences.TabIndex = 2;
            this.viewLicences.Text = Resources.ViewLicences;
            this.viewLicences.UseVisualStyleBackColor = true;
            this.viewLicences.Click += new EventHandler(this.viewLicences_Click);
            // 
            // deleteRow
            // 
            this.deleteRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.deleteRow.Enabled = false;
            this.deleteRow.Location = new System.Drawing.Point(93, 417);
            this.deleteRow.Name = "deleteRow";
            this.deleteRow.Size = new System.Drawing.Size(125, 23);
            this.deleteRow.TabIndex = 2;
            this.deleteRow.Text = Resources.DeleteWorkstation;
            this.deleteRow.UseVisualStyleBackColor = true;
            this.deleteRow.Click += new EventHandler(this.button2_Click);
            // 
            // WorkstationId
            // 
            this.WorkstationId.DataPropertyName = "WorkstationId";
            this.WorkstationId.HeaderText = Resources.Workstation;
            this.WorkstationId.Name = "WorkstationId";
            this.WorkstationId.ReadOnly = true;
            // 
            // StartupPath
            // 
            this.StartupPath.DataPropertyName = "StartupPath";
            this.StartupPath.HeaderText = Resources.StartupPath;
            this.StartupPath.Name = "StartupPath";
            this.StartupPath.ReadOnly = true;
            // 
            // ApplicationName
            // 
            this.ApplicationName.DataPropertyName = "ApplicationName";
            this.ApplicationName.HeaderText = Resources.ApplicationName;
            this.ApplicationName.Name = "ApplicationName";
            this.ApplicationName.ReadOnly = true;
            // 
            // IsActiveText
            // 
            this.IsActiveText.DataPropertyName = "IsActiveText";
            this.IsActiveText.HeaderText = Resources.Activity;
            this.IsActiveText.Name = "IsActiveText";
            this.IsActiveText.ReadOnly = true;
            // 
            // LicenceTypeText
            // 
            this.LicenceTypeText.DataPropertyName = "LicenceTypeText";
            this.LicenceTypeText.HeaderText = Resources.LicenceType;
            this.LicenceTypeText.Name = "LicenceTypeText";
            this.LicenceTypeText.ReadOnly = true;
            // 
            // VirtualLicence
            // 
            this.VirtualLicence.DataPropertyName = "VirtualLicence";
            this.VirtualLicence.HeaderText = "Virtual licence";
            this.VirtualLicence.Name = "VirtualLicence";
            this.VirtualLicence.ReadOnly = true;
            // 
            // InstanceName
            // 
            this.InstanceName.DataPropertyName = "InstanceName";
            this.InstanceName.HeaderText = "Instance name";
            this.InstanceName.Name = "InstanceName";
            this.InstanceName.ReadOnly = true;
            // 
            // virtualLicences
            // 
            this.virtualLicences.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.virtualLicences.Location = new System.Drawing.Point(224, 417);
            this.virtualLicences.Name = "virtualLicences";
            this.virtualLicences.Size = new System.Drawing.Size(125, 23);
            this.virtualLicences.TabIndex = 4;
            this.virtualLicences.Text = "Virtual licences";
            this.virtualLicences.UseVisualStyleBackColor = true;
            this.virtualLicences.Click += new EventHandler(this.virtualLicences_Click);
            // 
            // WorkstationManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 451);
            this.Controls.Add(this.virtualLicences);
            this.Controls.Add(this.LicenseTypesComboBox);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.viewLicences);
            this.Controls.Add(this.deleteRow);
            this.Controls.Add(this.TurnOffLicButton);
            this.Controls.Add(this.workstationsDataGridView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(838, 390);
            this.Name = "WorkstationManagerForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Workstation manager";
            this.Load += new EventHandler(this.WorkstationManagerForm_Load);
            ((ISupportInitialize)(this.workstationsDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
