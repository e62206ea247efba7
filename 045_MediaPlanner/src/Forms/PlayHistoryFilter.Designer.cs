using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MediaPlanner.Forms {
	partial class PlayHistoryFilter {
		///<summary>
		///Переменная конструктора.
		///</summary>
		private IContainer components = null;

		///<summary>
		///Освободить все используемые ресурсы.
		///</summary>
		///<param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows
		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayHistoryFilter));
			this.ApplyButton = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.rangeBox = new System.Windows.Forms.GroupBox();
			this.endLabel = new System.Windows.Forms.Label();
			this.beginLabel = new System.Windows.Forms.Label();
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.beginDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.rangeBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// CancelBtn
			// 
			resources.ApplyResources(this.CancelBtn, "CancelBtn");
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// rangeBox
			// 
			resources.ApplyResources(this.rangeBox, "rangeBox");
			this.rangeBox.Controls.Add(this.endLabel);
			this.rangeBox.Controls.Add(this.beginLabel);
			this.rangeBox.Controls.Add(this.endDateTimePicker);
			this.rangeBox.Controls.Add(this.beginDateTimePicker);
			this.rangeBox.Name = "rangeBox";
			this.rangeBox.TabStop = false;
			// 
			// endLabel
			// 
			resources.ApplyResources(this.endLabel, "endLabel");
			this.endLabel.Name = "endLabel";
			// 
			// beginLabel
			// 
			resources.ApplyResources(this.beginLabel, "beginLabel");
			this.beginLabel.Name = "beginLabel";
			// 
			// endDateTimePicker
			// 
			resources.ApplyResources(this.endDateTimePicker, "endDateTimePicker");
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.ValueChanged += new System.EventHandler(this.OnDateChanged);
			// 
			// beginDateTimePicker
			// 
			resources.ApplyResources(this.beginDateTimePicker, "beginDateTimePicker");
			this.beginDateTimePicker.Name = "beginDateTimePicker";
			this.beginDateTimePicker.ValueChanged += new System.EventHandler(this.OnDateChanged);
			// 
			// PlayHistoryFilter
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.rangeBox);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.ApplyButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlayHistoryFilter";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.rangeBox.ResumeLayout(false);
			this.rangeBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private Button ApplyButton;
		private Button CancelBtn;
		private GroupBox rangeBox;
		private Label endLabel;
		private Label beginLabel;
		private DateTimePicker endDateTimePicker;
		private DateTimePicker beginDateTimePicker;
	}
}
