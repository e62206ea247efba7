namespace MediaPlanner.Forms
{
    partial class PhonogramReplacementForm2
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhonogramReplacementForm2));
            this.replacementButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.singleModeTabPage = new System.Windows.Forms.TabPage();
            this.replaceSpotLabel = new System.Windows.Forms.Label();
            this.replaceSpotComboBox = new System.Windows.Forms.ComboBox();
            this.onLabel = new System.Windows.Forms.Label();
            this.replaceOnCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.multipleModeTabPage = new System.Windows.Forms.TabPage();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ReplaceSpotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.eP = new System.Windows.Forms.ErrorProvider(this.components);
            this.replaceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.changeTypeLabel = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.singleModeTabPage.SuspendLayout();
            this.multipleModeTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eP)).BeginInit();
            this.SuspendLayout();
            // 
            // replacementButton
            // 
            resources.ApplyResources(this.replacementButton, "replacementButton");
            this.replacementButton.Name = "replacementButton";
            this.replacementButton.UseVisualStyleBackColor = true;
            this.replacementButton.Click += new System.EventHandler(this.ReplacementButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.singleModeTabPage);
            this.tabControl.Controls.Add(this.multipleModeTabPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // singleModeTabPage
            // 
            this.singleModeTabPage.Controls.Add(this.replaceSpotLabel);
            this.singleModeTabPage.Controls.Add(this.replaceSpotComboBox);
            this.singleModeTabPage.Controls.Add(this.onLabel);
            this.singleModeTabPage.Controls.Add(this.replaceOnCheckedListBox);
            resources.ApplyResources(this.singleModeTabPage, "singleModeTabPage");
            this.singleModeTabPage.Name = "singleModeTabPage";
            this.singleModeTabPage.UseVisualStyleBackColor = true;
            // 
            // replaceSpotLabel
            // 
            resources.ApplyResources(this.replaceSpotLabel, "replaceSpotLabel");
            this.replaceSpotLabel.Name = "replaceSpotLabel";
            // 
            // replaceSpotComboBox
            // 
            this.replaceSpotComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.replaceSpotComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.replaceSpotComboBox, "replaceSpotComboBox");
            this.replaceSpotComboBox.Name = "replaceSpotComboBox";
            this.replaceSpotComboBox.SelectedIndexChanged += new System.EventHandler(this.FindWhatComboBox_SelectedIndexChanged);
            // 
            // onLabel
            // 
            resources.ApplyResources(this.onLabel, "onLabel");
            this.onLabel.Name = "onLabel";
            // 
            // replaceOnCheckedListBox
            // 
            resources.ApplyResources(this.replaceOnCheckedListBox, "replaceOnCheckedListBox");
            this.replaceOnCheckedListBox.FormattingEnabled = true;
            this.eP.SetIconAlignment(this.replaceOnCheckedListBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("replaceOnCheckedListBox.IconAlignment"))));
            this.replaceOnCheckedListBox.Name = "replaceOnCheckedListBox";
            this.replaceOnCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckedListBox_ItemCheck);
            // 
            // multipleModeTabPage
            // 
            this.multipleModeTabPage.Controls.Add(this.dataGridView);
            resources.ApplyResources(this.multipleModeTabPage, "multipleModeTabPage");
            this.multipleModeTabPage.Name = "multipleModeTabPage";
            this.multipleModeTabPage.UseVisualStyleBackColor = true;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ReplaceSpotColumn,
            this.OnColumn});
            this.eP.SetIconAlignment(this.dataGridView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dataGridView.IconAlignment"))));
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
            this.dataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridView_CurrentCellDirtyStateChanged);
            // 
            // ReplaceSpotColumn
            // 
            resources.ApplyResources(this.ReplaceSpotColumn, "ReplaceSpotColumn");
            this.ReplaceSpotColumn.Name = "ReplaceSpotColumn";
            this.ReplaceSpotColumn.ReadOnly = true;
            // 
            // OnColumn
            // 
            this.OnColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.OnColumn, "OnColumn");
            this.OnColumn.Name = "OnColumn";
            // 
            // eP
            // 
            this.eP.ContainerControl = this;
            // 
            // replaceTypeComboBox
            // 
            this.replaceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.replaceTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.replaceTypeComboBox, "replaceTypeComboBox");
            this.replaceTypeComboBox.Name = "replaceTypeComboBox";
            this.replaceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ChangeTypeComboBox_SelectedIndexChanged);
            // 
            // changeTypeLabel
            // 
            resources.ApplyResources(this.changeTypeLabel, "changeTypeLabel");
            this.changeTypeLabel.Name = "changeTypeLabel";
            // 
            // PhonogramReplacementForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.replaceTypeComboBox);
            this.Controls.Add(this.changeTypeLabel);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.replacementButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhonogramReplacementForm2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.tabControl.ResumeLayout(false);
            this.singleModeTabPage.ResumeLayout(false);
            this.singleModeTabPage.PerformLayout();
            this.multipleModeTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button replacementButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage singleModeTabPage;
        private System.Windows.Forms.TabPage multipleModeTabPage;
        private System.Windows.Forms.CheckedListBox replaceOnCheckedListBox;
        private System.Windows.Forms.ComboBox replaceSpotComboBox;
        private System.Windows.Forms.Label onLabel;
        private System.Windows.Forms.Label replaceSpotLabel;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ErrorProvider eP;
        private System.Windows.Forms.ComboBox replaceTypeComboBox;
        private System.Windows.Forms.Label changeTypeLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReplaceSpotColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn OnColumn;
    }
}
