using System;

namespace storm.controls
{
    partial class CovenanteeActivityFilterControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label endDateLabel;

        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _applyButton;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.DateTimePicker _startDateTimePicker;
        private System.Windows.Forms.DateTimePicker _endDateTimePicker;

        public event EventHandler OkClick;
        public event EventHandler CancelClick;

        public System.Windows.Forms.DateTimePicker StartDatePicker { get { return _startDateTimePicker; } }
        public System.Windows.Forms.DateTimePicker EndDatePicker { get { return _endDateTimePicker; } }
        public System.Windows.Forms.Button AcceptButton { get { return _applyButton; } }
        public System.Windows.Forms.Button CancelButton { get { return _cancelButton; } }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CovenanteeActivityFilterControl));
            this.label1 = new System.Windows.Forms.Label();
            this.endDateLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
            this.TitleLabel = new System.Windows.Forms.Label();
            this._startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // endDateLabel
            // 
            resources.ApplyResources(this.endDateLabel, "endDateLabel");
            this.endDateLabel.Name = "endDateLabel";
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _applyButton
            // 
            this._applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._applyButton, "_applyButton");
            this._applyButton.Name = "_applyButton";
            this._applyButton.UseVisualStyleBackColor = true;
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // _startDateTimePicker
            // 
            resources.ApplyResources(this._startDateTimePicker, "_startDateTimePicker");
            this._startDateTimePicker.Name = "_startDateTimePicker";
            // 
            // _endDateTimePicker
            // 
            resources.ApplyResources(this._endDateTimePicker, "_endDateTimePicker");
            this._endDateTimePicker.Name = "_endDateTimePicker";
            // 
            // CovenanteeActivityFilterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._endDateTimePicker);
            this.Controls.Add(this._startDateTimePicker);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.endDateLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._applyButton);
            this.Name = "CovenanteeActivityFilterControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
