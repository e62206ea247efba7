namespace Solrovan.ManCamSystem.CmnForms
{
	partial class EditStringItemForm
	{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditStringItemForm));
			this.сancelButton = new System.Windows.Forms.Button();
			this.ApplyButton = new System.Windows.Forms.Button();
			this.ValueLabel = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// сancelButton
			// 
			this.сancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.сancelButton, "сancelButton");
			this.сancelButton.Name = "сancelButton";
			this.сancelButton.UseVisualStyleBackColor = true;
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// ValueLabel
			// 
			resources.ApplyResources(this.ValueLabel, "ValueLabel");
			this.ValueLabel.Name = "ValueLabel";
			// 
			// NameTextBox
			// 
			resources.ApplyResources(this.NameTextBox, "NameTextBox");
			this.NameTextBox.Name = "NameTextBox";
			// 
			// EditStringItemForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.сancelButton);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.ValueLabel);
			this.Controls.Add(this.NameTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditStringItemForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button сancelButton;
		private System.Windows.Forms.Button ApplyButton;
		private System.Windows.Forms.Label ValueLabel;
		private System.Windows.Forms.TextBox NameTextBox;
	}
}
