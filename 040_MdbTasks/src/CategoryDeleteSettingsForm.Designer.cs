namespace MdbTasks
{
    partial class CategoryDeleteSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryDeleteSettingsForm));
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.deletionTypes = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.deleteDays = new System.Windows.Forms.NumericUpDown();
            this.deleteHours = new System.Windows.Forms.NumericUpDown();
            this.expireDays = new System.Windows.Forms.NumericUpDown();
            this.expireHours = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.categoryTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mediaTypeLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.deleteDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expireDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expireHours)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.button2_Click);
            // 
            // deletionTypes
            // 
            this.deletionTypes.FormattingEnabled = true;
            resources.ApplyResources(this.deletionTypes, "deletionTypes");
            this.deletionTypes.Name = "deletionTypes";
            this.deletionTypes.SelectedIndexChanged += new System.EventHandler(this.ViewToModel);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // deleteDays
            // 
            resources.ApplyResources(this.deleteDays, "deleteDays");
            this.deleteDays.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.deleteDays.Name = "deleteDays";
            this.deleteDays.ValueChanged += new System.EventHandler(this.ViewToModel);
            // 
            // deleteHours
            // 
            resources.ApplyResources(this.deleteHours, "deleteHours");
            this.deleteHours.Name = "deleteHours";
            this.deleteHours.ValueChanged += new System.EventHandler(this.ViewToModel);
            // 
            // expireDays
            // 
            resources.ApplyResources(this.expireDays, "expireDays");
            this.expireDays.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.expireDays.Name = "expireDays";
            this.expireDays.ValueChanged += new System.EventHandler(this.ViewToModel);
            // 
            // expireHours
            // 
            resources.ApplyResources(this.expireHours, "expireHours");
            this.expireHours.Name = "expireHours";
            this.expireHours.ValueChanged += new System.EventHandler(this.ViewToModel);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // categoryTextBox
            // 
            resources.ApplyResources(this.categoryTextBox, "categoryTextBox");
            this.categoryTextBox.Name = "categoryTextBox";
            this.categoryTextBox.ReadOnly = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // mediaTypeLabel
            // 
            resources.ApplyResources(this.mediaTypeLabel, "mediaTypeLabel");
            this.mediaTypeLabel.Name = "mediaTypeLabel";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // CategoryDeleteSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.categoryTextBox);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.expireHours);
            this.Controls.Add(this.deleteHours);
            this.Controls.Add(this.expireDays);
            this.Controls.Add(this.deleteDays);
            this.Controls.Add(this.deletionTypes);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mediaTypeLabel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CategoryDeleteSettingsForm";
            this.Load += new System.EventHandler(this.CategoryDeleteSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.deleteDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expireDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expireHours)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox deletionTypes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown deleteDays;
        private System.Windows.Forms.NumericUpDown deleteHours;
        private System.Windows.Forms.NumericUpDown expireDays;
        private System.Windows.Forms.NumericUpDown expireHours;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox categoryTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label mediaTypeLabel;
        private System.Windows.Forms.Label label9;
    }
}
