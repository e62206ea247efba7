namespace MediaPlanner.Forms
{
    partial class CovenanteeForm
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
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.agencyLabel = new System.Windows.Forms.Label();
            this.agencyTextBox = new System.Windows.Forms.TextBox();
            this.idNumberLabel = new System.Windows.Forms.Label();
            this.idNumberTextBox = new System.Windows.Forms.TextBox();
            this.managerLabel = new System.Windows.Forms.Label();
            this.managerComboBox = new System.Windows.Forms.ComboBox();
            this.contactsLabel = new System.Windows.Forms.Label();
            this.contactsTextBox = new System.Windows.Forms.TextBox();
            this.useDiscountCheckBox = new System.Windows.Forms.CheckBox();
            this.discountTypeComboBox = new System.Windows.Forms.ComboBox();
            this.discountValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.organizationsLabel = new System.Windows.Forms.Label();
            this.organizationsListBox = new System.Windows.Forms.ListBox();
            this.addOrganizationButton = new System.Windows.Forms.Button();
            this.renameOrganizationButton = new System.Windows.Forms.Button();
            this.removeOrganizationButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.discountValueNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(130, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(330, 20);
            // 
            // agencyLabel
            // 
            this.agencyLabel.AutoSize = true;
            this.agencyLabel.Location = new System.Drawing.Point(12, 41);
            this.agencyLabel.Name = "agencyLabel";
            this.agencyLabel.Text = "Agency:";
            // 
            // agencyTextBox
            // 
            this.agencyTextBox.Location = new System.Drawing.Point(130, 38);
            this.agencyTextBox.Name = "agencyTextBox";
            this.agencyTextBox.Size = new System.Drawing.Size(330, 20);
            // 
            // idNumberLabel
            // 
            this.idNumberLabel.AutoSize = true;
            this.idNumberLabel.Location = new System.Drawing.Point(12, 67);
            this.idNumberLabel.Name = "idNumberLabel";
            this.idNumberLabel.Text = "ID number:";
            // 
            // idNumberTextBox
            // 
            this.idNumberTextBox.Location = new System.Drawing.Point(130, 64);
            this.idNumberTextBox.Name = "idNumberTextBox";
            this.idNumberTextBox.Size = new System.Drawing.Size(330, 20);
            // 
            // managerLabel
            // 
            this.managerLabel.AutoSize = true;
            this.managerLabel.Location = new System.Drawing.Point(12, 93);
            this.managerLabel.Name = "managerLabel";
            this.managerLabel.Text = "Responsible manager:";
            // 
            // managerComboBox
            // 
            this.managerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.managerComboBox.Location = new System.Drawing.Point(130, 90);
            this.managerComboBox.Name = "managerComboBox";
            this.managerComboBox.Size = new System.Drawing.Size(330, 21);
            // 
            // contactsLabel
            // 
            this.contactsLabel.AutoSize = true;
            this.contactsLabel.Location = new System.Drawing.Point(12, 119);
            this.contactsLabel.Name = "contactsLabel";
            this.contactsLabel.Text = "Contacts:";
            // 
            // contactsTextBox
            // 
            this.contactsTextBox.Multiline = true;
            this.contactsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.contactsTextBox.Location = new System.Drawing.Point(130, 116);
            this.contactsTextBox.Name = "contactsTextBox";
            this.contactsTextBox.Size = new System.Drawing.Size(330, 60);
            // 
            // useDiscountCheckBox
            // 
            this.useDiscountCheckBox.AutoSize = true;
            this.useDiscountCheckBox.Location = new System.Drawing.Point(12, 186);
            this.useDiscountCheckBox.Name = "useDiscountCheckBox";
            this.useDiscountCheckBox.Text = "Discount:";
            // 
            // discountTypeComboBox
            // 
            this.discountTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.discountTypeComboBox.Location = new System.Drawing.Point(130, 184);
            this.discountTypeComboBox.Name = "discountTypeComboBox";
            this.discountTypeComboBox.Size = new System.Drawing.Size(150, 21);
            // 
            // discountValueNumericUpDown
            // 
            this.discountValueNumericUpDown.DecimalPlaces = 2;
            this.discountValueNumericUpDown.Maximum = 100000;
            this.discountValueNumericUpDown.Location = new System.Drawing.Point(290, 184);
            this.discountValueNumericUpDown.Name = "discountValueNumericUpDown";
            this.discountValueNumericUpDown.Size = new System.Drawing.Size(170, 20);
            // 
            // organizationsLabel
            // 
            this.organizationsLabel.AutoSize = true;
            this.organizationsLabel.Location = new System.Drawing.Point(12, 216);
            this.organizationsLabel.Name = "organizationsLabel";
            this.organizationsLabel.Text = "Payers:";
            // 
            // organizationsListBox
            // 
            this.organizationsListBox.Location = new System.Drawing.Point(130, 213);
            this.organizationsListBox.Name = "organizationsListBox";
            this.organizationsListBox.Size = new System.Drawing.Size(250, 160);
            this.organizationsListBox.DoubleClick += new System.EventHandler(this.renameOrganizationButton_Click);
            // 
            // addOrganizationButton
            // 
            this.addOrganizationButton.Location = new System.Drawing.Point(385, 213);
            this.addOrganizationButton.Name = "addOrganizationButton";
            this.addOrganizationButton.Size = new System.Drawing.Size(75, 23);
            this.addOrganizationButton.Text = "Add";
            this.addOrganizationButton.Click += new System.EventHandler(this.addOrganizationButton_Click);
            // 
            // renameOrganizationButton
            // 
            this.renameOrganizationButton.Location = new System.Drawing.Point(385, 242);
            this.renameOrganizationButton.Name = "renameOrganizationButton";
            this.renameOrganizationButton.Size = new System.Drawing.Size(75, 23);
            this.renameOrganizationButton.Text = "Rename";
            this.renameOrganizationButton.Click += new System.EventHandler(this.renameOrganizationButton_Click);
            // 
            // removeOrganizationButton
            // 
            this.removeOrganizationButton.Location = new System.Drawing.Point(385, 271);
            this.removeOrganizationButton.Name = "removeOrganizationButton";
            this.removeOrganizationButton.Size = new System.Drawing.Size(75, 23);
            this.removeOrganizationButton.Text = "Remove";
            this.removeOrganizationButton.Click += new System.EventHandler(this.removeOrganizationButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(304, 396);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(385, 396);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // CovenanteeForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(472, 431);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.agencyLabel);
            this.Controls.Add(this.agencyTextBox);
            this.Controls.Add(this.idNumberLabel);
            this.Controls.Add(this.idNumberTextBox);
            this.Controls.Add(this.managerLabel);
            this.Controls.Add(this.managerComboBox);
            this.Controls.Add(this.contactsLabel);
            this.Controls.Add(this.contactsTextBox);
            this.Controls.Add(this.useDiscountCheckBox);
            this.Controls.Add(this.discountTypeComboBox);
            this.Controls.Add(this.discountValueNumericUpDown);
            this.Controls.Add(this.organizationsLabel);
            this.Controls.Add(this.organizationsListBox);
            this.Controls.Add(this.addOrganizationButton);
            this.Controls.Add(this.renameOrganizationButton);
            this.Controls.Add(this.removeOrganizationButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CovenanteeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contractor";
            ((System.ComponentModel.ISupportInitialize)(this.discountValueNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label agencyLabel;
        private System.Windows.Forms.TextBox agencyTextBox;
        private System.Windows.Forms.Label idNumberLabel;
        private System.Windows.Forms.TextBox idNumberTextBox;
        private System.Windows.Forms.Label managerLabel;
        private System.Windows.Forms.ComboBox managerComboBox;
        private System.Windows.Forms.Label contactsLabel;
        private System.Windows.Forms.TextBox contactsTextBox;
        private System.Windows.Forms.CheckBox useDiscountCheckBox;
        private System.Windows.Forms.ComboBox discountTypeComboBox;
        private System.Windows.Forms.NumericUpDown discountValueNumericUpDown;
        private System.Windows.Forms.Label organizationsLabel;
        private System.Windows.Forms.ListBox organizationsListBox;
        private System.Windows.Forms.Button addOrganizationButton;
        private System.Windows.Forms.Button renameOrganizationButton;
        private System.Windows.Forms.Button removeOrganizationButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
