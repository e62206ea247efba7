/*
 * Modal dialog that collects one folder path, typed in the text box or picked with
 * FolderBrowserDialog; OK and Cancel close it with the matching DialogResult, and callers then
 * read Path.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Solrovan.Plugins.ScheduledTasks
{
    public partial class SetFolder : Form
    {
        public string Path
        {
            get 
            {
                // An empty box yields the relative path ".\\" rather than an empty string.
                return string.IsNullOrEmpty(txtPathTo.Text) ? ".\\" : txtPathTo.Text;
            }
        }               

        public SetFolder()
        {
            InitializeComponent();
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fld_dlg = new FolderBrowserDialog { ShowNewFolderButton = true };          

            try
            {
                // The browser starts at the typed path made absolute, or at the application
                // folder; GetFullPath throws on an invalid path, and the empty catch lets the
                // dialog open at its default start.
                fld_dlg.SelectedPath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(txtPathTo.Text) ? AppDomain.CurrentDomain.BaseDirectory : txtPathTo.Text);
            }
            catch
            {                
            }

            if (fld_dlg.ShowDialog() == DialogResult.Cancel)
                return;

            txtPathTo.Text = fld_dlg.SelectedPath;
        }

        public void Set(FolderCleaner.FolderParams folder)
        {
            txtPathTo.Text = folder.Path;
        }

        private void chkMemVolume_CheckedChanged(object sender, EventArgs e)
        {
            numMemVolume.Enabled = chkMemVolume.Checked;
            if (!chkMemVolume.Checked)
                numMemVolume.Value = 0;
        }
    }
}
