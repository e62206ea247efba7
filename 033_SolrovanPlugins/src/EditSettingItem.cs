/*
 * A dialog for editing one SettingItem. Setting Source fills the controls from an item, or clears
 * them on null, and Data builds a new item from the trimmed control values. On closing with any
 * result other than Cancel, it requires a value name and a file name and rejects a name already
 * used by another item in the list given to the constructor. Two buttons fill the file and
 * work-folder fields from system pickers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Plugins.Properties;

namespace Solrovan.Plugins
{
    public partial class EditSettingItem : Form
    {
        /// <summary>
        /// Items are the other items checked for duplicate names; null skips that check.
        /// </summary>
        SettingItem[] Items;
        SettingItem source;
        public SettingItem Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
                txtValueName.Text = source == null ? default : source.ValueName;
                txtSaveFilename.Text = source == null ? default : source.FileName;
                cmbCodepage.Text = source == null ? default : source.Codepage;
                txtExecute.Text = source == null ? default : source.ExecuteApp;
                txtArguments.Text = source == null ? default : source.Arguments;
                txtWorkPath.Text = source == null ? default : source.WorkPath;
                // A null source or 0 selects no wait, -1 waits indefinitely, and a positive value
                // selects a timed wait and loads its seconds into numWait. Other negative values
                // leave the radio buttons as they were.
                if (source == null || source.WaitOption == 0) rbtDoNotWait.Checked = true;
                else if (source.WaitOption == -1) rbtWaitindefinitely.Checked = true;
                else if (source.WaitOption > 0) 
                {
                    rbtWait.Checked = true;
                    numWait.Value = Convert.ToDecimal(source.WaitOption);
                }
                txtHost.Text = source == null ? default : source.ValueServerAddress;
            }
        }
        public SettingItem Data
        {
            get
            {
                // Returns a fresh item on each call, not Source itself. FromVid is carried over
                // from Source, and the ValueServerAddress setter parses the host text.
                return new SettingItem
                {
                    FromVid = Source != null && Source.FromVid,
                    ValueName = txtValueName.Text.Trim(),
                    FileName = txtSaveFilename.Text.Trim(),
                    Codepage = cmbCodepage.Text.Trim(),
                    ExecuteApp = txtExecute.Text.Trim(),
                    Arguments = txtArguments.Text.Trim(),
                    WorkPath = txtWorkPath.Text.Trim(),
                    WaitOption = getWaitOprion(),
                    ValueServerAddress = txtHost.Text.Trim()
                };
            }
        }

        /// <summary>
        /// Reverses the mapping in Source: a timed wait with numWait at 30 returns 30, and no
        /// checked button returns 0.
        /// </summary>
        private int getWaitOprion()
        {
            if (rbtDoNotWait.Checked) return 0;
            else if(rbtWaitindefinitely.Checked) return -1;
            else if(rbtWait.Checked) return Convert.ToInt32(numWait.Value);
            return 0;
        }
        public EditSettingItem(SettingItem[] items, SettingItem source)
        {
            InitializeComponent();
            Items = items;
            // Source is set after InitializeComponent because its setter writes to the controls
            // created there.
            Source = source;
        }

        private void EditSettingItem_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel) return;
            SettingItem item = Data;
            if (string.IsNullOrEmpty(item.ValueName) || string.IsNullOrEmpty(item.FileName))
            {
                MessageBox.Show(Resources.msg_ParamsIsNotSet, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling the close keeps the dialog open for correction.
                e.Cancel = true;
                return;
            }
            if (Items == null) return;
            // Names are compared exactly. A match is allowed when it is the Source object itself,
            // so editing an item without renaming it passes.
            var same_item = Items.Where(n => n.ValueName == item.ValueName).FirstOrDefault();
            if(same_item != null && same_item != Source)
            {
                MessageBox.Show(Resources.msg_ValueNameIsUsed, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
        }

        private void btnSaveFilename_Click(object sender, EventArgs e)
        {
            SaveFileDialog ofd = new SaveFileDialog();
            ofd.Filter = "All files (*.*)|*.*";
            ofd.RestoreDirectory = true;
            // A cancelled picker leaves the field unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
                txtSaveFilename.Text = ofd.FileName;
        }

        private void btnWorkPath_Click(object sender, EventArgs e)
        {
            var fbd=new FolderBrowserDialog();
            fbd.Description = Resources.caption_SelectWorkDirectory;
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() == DialogResult.OK)
                txtWorkPath.Text = fbd.SelectedPath;
        }
    }
}
