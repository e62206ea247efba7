namespace RouterManualControl.Layout
{
	partial class IndicatorSettings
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicatorSettings));
			this.SaveButton = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.IndicatorNameTextBox = new System.Windows.Forms.TextBox();
			this.InputPinComboBox = new System.Windows.Forms.ComboBox();
			this.InputsRadioButton = new System.Windows.Forms.RadioButton();
			this.OutputsRadioButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.DesignLabel = new System.Windows.Forms.Label();
			this.DesignBtn = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// SaveButton
			// 
			resources.ApplyResources(this.SaveButton, "SaveButton");
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.UseVisualStyleBackColor = true;
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CancelBtn, "CancelBtn");
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// IndicatorNameTextBox
			// 
			resources.ApplyResources(this.IndicatorNameTextBox, "IndicatorNameTextBox");
			this.IndicatorNameTextBox.Name = "IndicatorNameTextBox";
			// 
			// InputPinComboBox
			// 
			this.InputPinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.InputPinComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.InputPinComboBox, "InputPinComboBox");
			this.InputPinComboBox.Name = "InputPinComboBox";
			this.InputPinComboBox.Sorted = true;
			// 
			// InputsRadioButton
			// 
			resources.ApplyResources(this.InputsRadioButton, "InputsRadioButton");
			this.InputsRadioButton.Name = "InputsRadioButton";
			this.InputsRadioButton.TabStop = true;
			this.InputsRadioButton.UseVisualStyleBackColor = true;
			this.InputsRadioButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// OutputsRadioButton
			// 
			resources.ApplyResources(this.OutputsRadioButton, "OutputsRadioButton");
			this.OutputsRadioButton.Name = "OutputsRadioButton";
			this.OutputsRadioButton.TabStop = true;
			this.OutputsRadioButton.UseVisualStyleBackColor = true;
			this.OutputsRadioButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.DesignLabel);
			this.groupBox1.Controls.Add(this.DesignBtn);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// DesignLabel
			// 
			resources.ApplyResources(this.DesignLabel, "DesignLabel");
			this.DesignLabel.Name = "DesignLabel";
			// 
			// DesignBtn
			// 
			resources.ApplyResources(this.DesignBtn, "DesignBtn");
			this.DesignBtn.Name = "DesignBtn";
			this.DesignBtn.UseVisualStyleBackColor = true;
			this.DesignBtn.Click += new System.EventHandler(this.DesignBtn_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// IndicatorSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.InputPinComboBox);
			this.Controls.Add(this.OutputsRadioButton);
			this.Controls.Add(this.InputsRadioButton);
			this.Controls.Add(this.IndicatorNameTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.SaveButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IndicatorSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox IndicatorNameTextBox;
        private System.Windows.Forms.ComboBox InputPinComboBox;
        private System.Windows.Forms.RadioButton InputsRadioButton;
        private System.Windows.Forms.RadioButton OutputsRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label DesignLabel;
        private System.Windows.Forms.Button DesignBtn;
        private System.Windows.Forms.Label label3;
    }
}
