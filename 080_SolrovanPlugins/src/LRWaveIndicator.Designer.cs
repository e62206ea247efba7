namespace Solrovan.Plugins
{
    partial class LRWaveIndicator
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LRWaveIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "LRWaveIndicator";
            this.Size = new System.Drawing.Size(307, 66);
            this.EnabledChanged += new System.EventHandler(this.LRWaveIndicator_EnabledChanged);
            this.ResumeLayout(false);
        }
    }
}
