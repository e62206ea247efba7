namespace Solrovan.ManagedPlugins.Components.UserControlsList
{
    using System;
    using System.Windows.Forms;

    public class UserControlsList : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public UserControlsList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marshals to the UI thread through Invoke, which throws if the control handle has not
        /// been created yet.
        /// </summary>
        public void Add(string id, Control control)
        {
            // Name is set from the closure variable rather than x; both hold the same id.
            this.Invoke(new Action<string, Control>((x, y) =>
            {
                control.Name = x;
                control.Dock = DockStyle.Top;
                Controls.Add(y);
            }), id, control);
        }

        /// <summary>
        /// Not marshalled; it must be called on the UI thread. Returns null when the id is not
        /// present.
        /// </summary>
        public Control GetControl(string id)
        {
            if (Controls.ContainsKey(id)) return Controls[id];
            return null;
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public void Delete(string id)
        {
            this.Invoke(new Action<string>((x) =>
            {
                if (Controls.ContainsKey(x))
                {
                    Controls.RemoveByKey(x);
                }
            }), id);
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlsList";
            this.Size = new System.Drawing.Size(370, 294);
            this.ResumeLayout(false);

        }

    }
}
