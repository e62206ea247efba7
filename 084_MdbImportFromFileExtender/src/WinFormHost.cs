/*
 * A WinForms user control that lets the WPF ImportControl sit inside a native parent window. The
 * WPF control is created together with the host. It is wrapped in an ElementHost inside an
 * auto-scrolling panel only when the WinForms Load event fires. ImportVM exposes the control's
 * view model so the last preset can be saved when the window is destroyed.
 */
using MdbImportFromFileExtender.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace MdbImportFromFileExtender
{
    public class WinFormHost : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private readonly Views.ImportControl _importControl = new Views.ImportControl();

        /// <summary>
        /// Returns null until the WPF control's Loaded has run, which happens only after Load
        /// attaches it.
        /// </summary>
        public ImportViewModel ImportVM {

            get 
            { 
                if(_importControl != null)
                {
                    return _importControl.ImportVM;
                }
                return null;
            }
        }

        public WinFormHost()
        {
            InitializeComponent();
        }

        private void WinFormHost_Load(object sender, EventArgs e)
        {
            // Layout is suspended while the nested controls are added, so docking is worked out
            // once on resume.
            this.SuspendLayout();
            this.AutoScroll = true;
            
            ElementHost host = new ElementHost();
            host.Dock = DockStyle.Fill; 
            host.Child = _importControl;

            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.Controls.Add(host);


            this.Controls.Add(panel);

            this.ResumeLayout();
        }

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
            this.SuspendLayout();
            // 
            // WinFormHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WinFormHost";
            this.Size = new System.Drawing.Size(419, 267);
            this.Load += new System.EventHandler(this.WinFormHost_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
