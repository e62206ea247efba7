/*
 * Edits a FolderCleaner.FolderCleanerArgs object through the ITunable TunableSettings property.
 * The setter loads the args into the folder list and the mask, size and age controls, and the
 * getter writes the controls back into that same object and returns it. Each list item's Tag is a
 * FolderParams that is also held in tunable.Folders, so add, edit and delete change both together.
 * New paths come from the modal SetFolder dialog, and a path already present, compared without
 * regard to case, is rejected with a warning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Solrovan.Plugins.ScheduledTasks
{
    public partial class FolderCleanerEditor : UserControl, ITunable
    {
        /// <summary>
        /// Item from the most recent ItemSelectionChanged event, whether it became selected or
        /// deselected; delete checks it and uses it for the single-item confirmation text.
        /// </summary>
        ListViewItem SelectedFolderItem;

        /// <summary>
        /// The args object being edited; GetTunable writes into it and returns the same instance,
        /// and null means nothing has been loaded.
        /// </summary>
        FolderCleaner.FolderCleanerArgs tunable;

        public FolderCleanerEditor()        
        {
            InitializeComponent();
        }

        #region ITunable Members

        public object TunableSettings 
        {
            get 
            {
                return GetTunable();
            }
            set 
            {                
                // A null value fails the type test, so it is ignored, as are the already loaded
                // instance and any other type.
                if (tunable == value || (!(value is FolderCleaner.FolderCleanerArgs)))
                    //nothing to do
                    return;

                SetTunable((FolderCleaner.FolderCleanerArgs)value);
            }
        }

        #endregion //ITunable Members

        void SetTunable(FolderCleaner.FolderCleanerArgs value)
        {            
            tunable = value;

            if (tunable == null)
            {
                Clear();
                return;
            }

            lstPathsToFolders.Items.Clear();
            foreach (FolderCleaner.FolderParams i in tunable.Folders)
            {
                // AppendFolderItem skips a folder with a null or empty path, so the rebuild below
                // drops such folders from the args.
                AppendFolderItem((FolderCleaner.FolderParams)i.Clone());
            }

            // tunable.Folders holds the same objects as the list item tags, so edits and deletes act on them.
            tunable.Folders.Clear();
            foreach (ListViewItem item in lstPathsToFolders.Items)
                tunable.Folders.Add((FolderCleaner.FolderParams)item.Tag);

            txtFilesMask.Text = tunable.FilesMask;
            // A positive LimitByMemory turns the memory limit on and zero means none; Checked is
            // set before Value because unchecking zeroes numMemVolume through
            // chkMemVolume_CheckedChanged.
            chkMemVolume.Checked = tunable.LimitByMemory > 0;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its Minimum to
            // Maximum range; Maximum is 99999999 here and 99999 for the days box below.
            numMemVolume.Value = Convert.ToDecimal(tunable.LimitByMemory);
            // Set explicitly because CheckedChanged does not fire when Checked already held the
            // loaded state, which would leave Enabled unchanged.
            numMemVolume.Enabled = chkMemVolume.Checked;

            chkDeleteEmptyFolders.Checked = tunable.DeleteEmptyFolders;
            chkCleanOnlySubfolders.Checked = tunable.CleanOnlySubfolders;

            numStorageTime.Value = Convert.ToDecimal(tunable.LimitByDays);
            // Each of these combo boxes has two items, so the stored indexes must be -1, 0 or 1,
            // or SelectedIndex throws.
            cmbStorageTimeBy.SelectedIndex = tunable.ByDateType;
            cmbCalcSizeType.SelectedIndex = tunable.CalcSizeType;
        }

        FolderCleaner.FolderCleanerArgs GetTunable()
        {
            if (tunable == null)
                return null;

            // Folders is rebuilt in list order from the item tags, so it reflects every add, edit
            // and delete.
            tunable.Folders.Clear();
            foreach (ListViewItem i in lstPathsToFolders.Items)
            {
                FolderCleaner.FolderParams fromTag = (FolderCleaner.FolderParams)i.Tag;

                tunable.Folders.Add(fromTag);
            }

            tunable.FilesMask = txtFilesMask.Text.Trim();

            // Read even when chkMemVolume is unchecked; unchecking zeroes the box, so a disabled
            // limit is stored as 0.
            tunable.LimitByMemory = Convert.ToInt64(numMemVolume.Value);

            tunable.DeleteEmptyFolders = chkDeleteEmptyFolders.Checked;
            tunable.CleanOnlySubfolders = chkCleanOnlySubfolders.Checked;
            tunable.LimitByDays = Convert.ToInt32(numStorageTime.Value);
            tunable.ByDateType = cmbStorageTimeBy.SelectedIndex;

            tunable.CalcSizeType = cmbCalcSizeType.SelectedIndex;

            return tunable;
        }

        void Clear()
        {
            lstPathsToFolders.Items.Clear();
            txtFilesMask.Text = null;
            chkMemVolume.Checked = false;
            chkDeleteEmptyFolders.Checked = false;
            numStorageTime.Value = 0;
            cmbStorageTimeBy.SelectedIndex = 0;
            cmbCalcSizeType.SelectedIndex = 0;
        }

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            SetFolder set_folder = new SetFolder();
            if (set_folder.ShowDialog() == DialogResult.Cancel)
                return;

            AppendFolder(set_folder.Path);
        }

        void AppendFolder(string path)
        {
            // The duplicate test ignores case, so C:\Data and c:\data count as the same folder.
            if (tunable.Folders == null)            
                tunable.Folders = new List<FolderCleaner.FolderParams>();                          
            else if (tunable.Folders.Where(n => string.Compare(n.Path, path, true) == 0).SingleOrDefault() != null)
            {
                MessageBox.Show(Properties.Resources.txt_FolderWasAddedPreviously, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var fld = new FolderCleaner.FolderParams
            {
                Path = path
            };
            // The same object goes into Folders and onto the new item's Tag, keeping the two in
            // step for later edits and deletes.
            tunable.Folders.Add(fld);

            AppendFolderItem(fld);
        }

        void AppendFolderItem(FolderCleaner.FolderParams fld)
        {
            if (string.IsNullOrEmpty(fld.Path))
                return;           

            // Items.Add returns the created item; its Tag is the only link that edit and delete
            // use to find the FolderParams.
            lstPathsToFolders.Items.Add(fld.Path).Tag = fld;
        }

        /// <summary>
        /// Renames the focused item's FolderParams in place; since that object is shared with
        /// tunable.Folders, no entry there is replaced.
        /// </summary>
        private void EditFolder(string path)
        {
            FolderCleaner.FolderParams edit_folder = (FolderCleaner.FolderParams)lstPathsToFolders.FocusedItem.Tag;

            // The folder being edited (the item's Tag is a clone of a loaded one, equal by path) is
            // excluded, so re-saving it under the same path, or a case change of it, is allowed.
            if (tunable.Folders.Where(n => (string.Compare(n.Path, path, true) == 0) && !n.Equals(edit_folder)).SingleOrDefault() != null)
            {
                MessageBox.Show(Properties.Resources.txt_FolderWasAddedPreviously, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            edit_folder.Path = path;            
  
            UpdateFolderItem(lstPathsToFolders.FocusedItem);
        }

        void UpdateFolderItem(ListViewItem folder_item)
        {
            if (folder_item == null)
                return;

            FolderCleaner.FolderParams fld_params = (FolderCleaner.FolderParams)lstPathsToFolders.FocusedItem.Tag;

            folder_item.Text = fld_params.Path;

            // Start and end index are equal, so only this row is repainted.
            lstPathsToFolders.RedrawItems(folder_item.Index, folder_item.Index, false);
        }

        /// <summary>
        /// Also handles a double click on the list; it acts on the focused item rather than the
        /// selection and prefills the dialog with that item's path.
        /// </summary>
        private void btnEditFolder_Click(object sender, EventArgs e)
        {
            if (lstPathsToFolders.FocusedItem == null)
                return;

            FolderCleaner.FolderParams fld_params = (FolderCleaner.FolderParams)lstPathsToFolders.FocusedItem.Tag;

            var set_folder = new SetFolder();
            set_folder.Set(fld_params);

            if (set_folder.ShowDialog() == DialogResult.Cancel)
                return;

            EditFolder(set_folder.Path);
        }

        private void btnDeleteFolder_Click(object sender, EventArgs e)
        {
            if (SelectedFolderItem == null)
                return;

            DialogResult res = DialogResult.No;

            // With several items selected a generic question is asked; otherwise the text names
            // the single path taken from SelectedFolderItem.
            if (lstPathsToFolders.SelectedItems.Count > 1)
                res = MessageBox.Show(Properties.Resources.txt_QuestionDeleteItems, Properties.Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            else
            {
                var fld_params = (FolderCleaner.FolderParams)SelectedFolderItem.Tag;
                res = MessageBox.Show(string.Format(Properties.Resources.txt_QuestionDeleteItemFormat, (fld_params).Path), Properties.Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (res == DialogResult.No)
                return;

            // Painting is suspended across the removals, and EndUpdate in finally restores it even
            // if a removal throws.
            lstPathsToFolders.BeginUpdate();

            try
            {
                // Selected items are copied first because removing from Items also shrinks
                // SelectedItems, which could not be walked while it changes.
                var items = new ListViewItem[lstPathsToFolders.SelectedItems.Count];
                lstPathsToFolders.SelectedItems.CopyTo(items, 0);

                for (int i = 0; i < items.Length; i++)
                {
                    ListViewItem folder_item = items[i];
                    var fld_params = (FolderCleaner.FolderParams)folder_item.Tag;

                    // An item leaves the list only if its FolderParams was found and removed from
                    // Folders, so the two stay matched.
                    if (tunable.Folders.Remove(fld_params))
                        lstPathsToFolders.Items.Remove(folder_item);
                }
            }
            finally
            {
                lstPathsToFolders.EndUpdate();
            }

            SelectedFolderItem = null;
        }

        private void lstPathsToFolders_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event fires on deselection too, so the buttons follow the last item changed:
            // deselecting one of several selected items disables them.
            btnDeleteFolder.Enabled = e.IsSelected;
            btnEditFolder.Enabled = e.IsSelected;
            SelectedFolderItem = e.Item;
        }

        private void chkMemVolume_CheckedChanged(object sender, EventArgs e)
        {
            numMemVolume.Enabled = chkMemVolume.Checked;
            // Zeroing makes GetTunable store 0, which SetTunable reads back as an unchecked limit.
            if (!chkMemVolume.Checked)
                numMemVolume.Value = 0;
        }

        private void lstPathsToFolders_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
        }
    }
}
