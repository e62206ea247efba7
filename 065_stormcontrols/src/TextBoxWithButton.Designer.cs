namespace storm.controls
{
    partial class TextBoxWithButton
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
            this.ButtonAction = new System.Windows.Forms.Button();
            this.Tbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ButtonAction
            // 
            this.ButtonAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAction.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonAction.Location = new System.Drawing.Point(263, 2);
            this.ButtonAction.Name = "ButtonAction";
            this.ButtonAction.Size = new System.Drawing.Size(26, 23);
            this.ButtonAction.TabIndex = 0;
            this.ButtonAction.Text = "...";
            this.ButtonAction.UseVisualStyleBackColor = true;
            // 
            // Tbox
            // 
            this.Tbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Tbox.Location = new System.Drawing.Point(3, 4);
            this.Tbox.Name = "Tbox";
            this.Tbox.Size = new System.Drawing.Size(254, 20);
            this.Tbox.TabIndex = 1;
            // 
            // TextBoxWithButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Tbox);
            this.Controls.Add(this.ButtonAction);
            this.Name = "TextBoxWithButton";
            this.Size = new System.Drawing.Size(292, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.TextBox Tbox;
        public System.Windows.Forms.Button ButtonAction;
    }
}
