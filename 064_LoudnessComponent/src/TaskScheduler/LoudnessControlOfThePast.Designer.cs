namespace LoudnessComponent.TaskScheduler
{
    partial class LoudnessControlOfThePast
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.startPrevBtn = new System.Windows.Forms.Button();
			this.prevScheduleGb = new System.Windows.Forms.GroupBox();
			this.dtPickerStart = new System.Windows.Forms.Label();
			this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.stopPrevBtn = new System.Windows.Forms.Button();
			this.prevScheduleGb.SuspendLayout();
			this.SuspendLayout();
			// 
			// startPrevBtn
			// 
			this.startPrevBtn.Location = new System.Drawing.Point(28, 90);
			this.startPrevBtn.Name = "startPrevBtn";
			this.startPrevBtn.Size = new System.Drawing.Size(178, 33);
			this.startPrevBtn.TabIndex = 0;
			this.startPrevBtn.Text = "start";
			this.startPrevBtn.UseVisualStyleBackColor = true;
			this.startPrevBtn.Click += new System.EventHandler(this.startPrevBtn_Click);
			// 
			// prevScheduleGb
			// 
			this.prevScheduleGb.Controls.Add(this.stopPrevBtn);
			this.prevScheduleGb.Controls.Add(this.dtPickerStart);
			this.prevScheduleGb.Controls.Add(this.startDateTimePicker);
			this.prevScheduleGb.Controls.Add(this.startPrevBtn);
			this.prevScheduleGb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.prevScheduleGb.Location = new System.Drawing.Point(0, 0);
			this.prevScheduleGb.Name = "prevScheduleGb";
			this.prevScheduleGb.Size = new System.Drawing.Size(423, 426);
			this.prevScheduleGb.TabIndex = 3;
			this.prevScheduleGb.TabStop = false;
			this.prevScheduleGb.Text = "groupBox1";
			// 
			// dtPickerStart
			// 
			this.dtPickerStart.AutoSize = true;
			this.dtPickerStart.Location = new System.Drawing.Point(25, 39);
			this.dtPickerStart.Name = "dtPickerStart";
			this.dtPickerStart.Size = new System.Drawing.Size(35, 13);
			this.dtPickerStart.TabIndex = 2;
			this.dtPickerStart.Text = "label1";
			// 
			// startDateTimePicker
			// 
			this.startDateTimePicker.Location = new System.Drawing.Point(28, 56);
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(178, 20);
			this.startDateTimePicker.TabIndex = 1;
			// 
			// stopPrevBtn
			// 
			this.stopPrevBtn.Location = new System.Drawing.Point(28, 129);
			this.stopPrevBtn.Name = "stopPrevBtn";
			this.stopPrevBtn.Size = new System.Drawing.Size(178, 33);
			this.stopPrevBtn.TabIndex = 3;
			this.stopPrevBtn.Text = "stop";
			this.stopPrevBtn.UseVisualStyleBackColor = true;
			this.stopPrevBtn.Click += new System.EventHandler(this.stopPrevBtn_Click);
			// 
			// LoudnessControlOfThePast
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.prevScheduleGb);
			this.Name = "LoudnessControlOfThePast";
			this.Size = new System.Drawing.Size(423, 426);
			this.prevScheduleGb.ResumeLayout(false);
			this.prevScheduleGb.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button startPrevBtn;
		private System.Windows.Forms.GroupBox prevScheduleGb;
		private System.Windows.Forms.DateTimePicker startDateTimePicker;
		private System.Windows.Forms.Label dtPickerStart;
		private System.Windows.Forms.Button stopPrevBtn;
    }
}
