/*
 * Dialog that lists the active matrix's presets in a grid sorted by user name and lets the user
 * add, edit, copy and remove them. Add, edit and copy open a PresetEdit dialog, wired to the name
 * check and save handler here. Saving and removing both go through a modal AsyncRequestForm
 * against the preset manager, and its reply is handed to an IAcyncResult. The grid is rebuilt from
 * PresetManager.Items after a PresetEdit dialog closes without Cancel. It is also rebuilt when the
 * form's own result object reports a SuccessResult. Toolbar buttons and context-menu items share
 * click handlers, and OnSelectionChanged keeps their enabled states in step.
 */
using System;
using System.Windows.Forms;
using D3API.Common.Generic;
using RouterManualControl.Properties;
using RouterManualControl.CommonForms;
using System.Collections.Generic;
using MatrixTypes;


namespace RouterManualControl
{
    public partial class PresetSettings : Form
    {
		private IMatrixControl activeMatrixCtrl;
        /// <summary>
        /// Result object for removals. Its event is handled by OnAcyncResultEvent, which is
        /// subscribed in the constructor.
        /// </summary>
        private IAcyncResult acyncResult = new AcyncResult();

		public PresetSettings(UserControl parent, IMatrixControl matrixCtrl)
		{
			InitializeComponent();

            // Edit and Remove start disabled until the grid reports a selection.
            EditPresetToolStripButton.Enabled = false;
            RemovePresetToolStripButton.Enabled = false;

			activeMatrixCtrl = matrixCtrl;			
            UpdatePresetsList(activeMatrixCtrl.PresetManager.Items);

            acyncResult.OnAcyncResultEvent += new AcyncResultEvent(OnAcyncResultEvent);
		}

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {

		}

        private void AddPresetToolStripButton_Click(object sender, EventArgs e)
        {
			PresetItem item = new PresetItem();
			// A fresh Guid gives the new preset an Id that no existing item shares, so
			// OnPresetNameExists compares it against every stored preset.
			item.Id = Guid.NewGuid().ToString();            
			item.State = ItemState.Creating;
           
            PresetEdit edit = new PresetEdit(activeMatrixCtrl, item);
            edit.OnCheckPresetName += OnPresetNameExists;
            edit.OnTryToSavePreset += OnTryToSavePreset;            

			if (edit.ShowDialog(this) == DialogResult.Cancel)
				return;             

            UpdatePresetsList(activeMatrixCtrl.PresetManager.Items);
        }

        /// <summary>
        /// Returns true when a different preset (one with another Id) already has exactly the same
        /// UserName. The item's own entry is excluded, so saving an edit without renaming passes.
        /// The comparison uses string equality, so it is case-sensitive.
        /// </summary>
        private bool OnPresetNameExists(PresetItem presetItem)
        {
            return activeMatrixCtrl.PresetManager.Items.Exists(
                        item => item.UserName == presetItem.UserName && item.Id != presetItem.Id);
        }

		private void UpdatePresetsList(ThreadSafeList<ICustomItem> presetItems)
        {
            int index = -1;
            // Records the lowest selected row index before rebinding, because assigning DataSource
            // rebuilds the rows. With rows 4 and 2 selected, index ends at 2.
            foreach (DataGridViewRow row in PresetGridView.SelectedRows)
            {
                index = Math.Min(index < 0 ? row.Index : index, row.Index);
            }

            var presetItemsList = new List<ICustomItem>();
            presetItemsList.AddRange(presetItems.Collections());

            // A new list is sorted, so the manager's collection keeps its own order while the grid
            // shows presets ordered by UserName.
            presetItemsList.Sort((item1, item2) => item1.UserName.CompareTo(item2.UserName));
			PresetGridView.DataSource = presetItemsList;
            
            PresetGridView.Invalidate();

            // Only the row position is restored, not the item, so another preset may sit there
            // after the list changes. An index of 0 or -1 leaves the grid's default selection.
            if (index > 0)
            {
                DataGridViewHelper.SelectRow(PresetGridView, index);
            }
		}

        private void EditPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (PresetGridView.SelectedRows.Count == 0)
                return;

			PresetItem selectedItem = (PresetItem)PresetGridView.SelectedRows[0].DataBoundItem;

            if (selectedItem == null)
                return;

            // The state is set on the bound item itself before editing. It is put back to None if
            // the dialog is cancelled.
            selectedItem.State = ItemState.Updating;
            PresetEdit edit = new PresetEdit(activeMatrixCtrl, selectedItem);
            edit.OnCheckPresetName += OnPresetNameExists;
            edit.OnTryToSavePreset += OnTryToSavePreset;

            if (edit.ShowDialog(this) == DialogResult.Cancel)
            {
                selectedItem.State = ItemState.None;
                return;
            }

            UpdatePresetsList(activeMatrixCtrl.PresetManager.Items);
        }

        private void RemovePresetToolStripButton_Click(object sender, EventArgs e)
        {
            // Each selected item is cloned and the clone is marked Removing. Only the clones go to
            // the remove request.
            List<ICustomItem> itemsForRemoving = new List<ICustomItem>();
            foreach (DataGridViewRow row in PresetGridView.SelectedRows)
            {
                PresetItem item = row.DataBoundItem as PresetItem;
                if (item != null)
                {
                    PresetItem removeItem = item.Clone() as PresetItem;
                    if (removeItem != null)
                    {
                        removeItem.State = ItemState.Removing;
                        itemsForRemoving.Add(removeItem);
                    }
                }
            }

            if (itemsForRemoving.Count == 0)
            {
                return;
            }


            string questMessage;
            // A single item gets a confirmation message naming it; several items get a generic
            // message.
            if (itemsForRemoving.Count == 1)
            {
                questMessage = string.Format(Resources.RemovePresetQuest, itemsForRemoving[0].UserName);
            }
            else
            {
                questMessage = Resources.RemovePresetsQuest;
            }
            if (MessageBox.Show(questMessage, Resources.Warning, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }
            
            // Passes the form's own acyncResult, whose event is handled by OnAcyncResultEvent to
            // refresh the grid.
            OnTryToRemovePresets(this, itemsForRemoving, acyncResult);
        }

        private void CopyPresetToolStripButton_Click(object sender, EventArgs e)
        {
            if (PresetGridView.SelectedRows.Count == 0)
                return;

            PresetItem selectedItem = (PresetItem)PresetGridView.SelectedRows[0].DataBoundItem;

            if (selectedItem == null)
                return;

            // The copy gets a new Id, and its name gets an underscore and the CopyText resource
            // appended: Studio becomes Studio_ followed by that text. The user can still change
            // the name in PresetEdit before saving.
            PresetItem copiedPresetItem = (PresetItem)selectedItem.Clone();
            copiedPresetItem.Id = Guid.NewGuid().ToString();
            copiedPresetItem.UserName = string.Format("{0}_{1}", copiedPresetItem.UserName, Resources.CopyText);
            copiedPresetItem.State = ItemState.Creating;
            PresetEdit edit = new PresetEdit(activeMatrixCtrl, copiedPresetItem);
            edit.OnCheckPresetName += OnPresetNameExists;
            edit.OnTryToSavePreset += OnTryToSavePreset;

            if (edit.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            UpdatePresetsList(activeMatrixCtrl.PresetManager.Items);

        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            int selectedRowCound = PresetGridView.SelectedRows.Count;

            bool enabled = (selectedRowCound != 0);

            // Edit and Copy need exactly one selected row, while Remove needs at least one. The
            // context-menu items mirror the toolbar buttons.
            EditPresetToolStripButton.Enabled = (selectedRowCound == 1);
            RemovePresetToolStripButton.Enabled = enabled;
            CopyPresetToolStripButton.Enabled = (selectedRowCound == 1);
            
            EditToolStripMenuItem.Enabled = EditPresetToolStripButton.Enabled;
            RemoveToolStripMenuItem.Enabled = RemovePresetToolStripButton.Enabled;
            CopyToolStripMenuItem.Enabled = CopyPresetToolStripButton.Enabled;

            if (selectedRowCound == 1)
            {
                PresetItem selectedItem = (PresetItem)PresetGridView.SelectedRows[0].DataBoundItem;

                if (selectedItem == null)
                    return;

                // A single selected item already marked Removing cannot be removed again.
                RemovePresetToolStripButton.Enabled = selectedItem.State != ItemState.Removing;
                RemoveToolStripMenuItem.Enabled = selectedItem.State != ItemState.Removing;
            }
        }


        private void OnTryToSavePreset(Form ownerForm, PresetItem item, IAcyncResult asyncResult)
        {
            AsyncEventType eventType = AsyncEventType.None;

            // Creating and Updating both map to SaveData and Removing maps to RemoveData. Any
            // other state sends AsyncEventType.None.
            switch (item.State)
            {
                case ItemState.Creating:
                case ItemState.Updating:
                    eventType = AsyncEventType.SaveData;
                    break;
                case ItemState.Removing:
                    eventType = AsyncEventType.RemoveData;
                    break;

            }
            AsyncRequestForm asyncForm = new AsyncRequestForm(activeMatrixCtrl.PresetManager, eventType, item);

            // Blocks until the request form closes, then hands its reply to the result object
            // supplied by the caller.
            asyncForm.ShowDialog(ownerForm);
            
            asyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void OnTryToRemovePresets(Form ownerForm, List<ICustomItem> items, IAcyncResult asyncResult)
        {
            AsyncRequestForm asyncForm = new AsyncRequestForm(
                                activeMatrixCtrl.PresetManager, AsyncEventType.RemoveData , items);

            asyncForm.ShowDialog(ownerForm);

            asyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            // Only a SuccessResult triggers a reload; any other result leaves the grid as it is.
            if (result is SuccessResult)
            {
                UpdatePresetsList(activeMatrixCtrl.PresetManager.Items);
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // A right-click selects the row under the cursor, so the context menu acts on that
            // row. A click on the header or empty space gives RowIndex -1 and changes nothing.
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = PresetGridView.HitTest(e.X, e.Y);
                if (hitTestInfo.RowIndex >= 0 && 
                   PresetGridView.Rows.Count > hitTestInfo.RowIndex)
                {
                    DataGridViewHelper.SelectRow(PresetGridView, hitTestInfo.RowIndex);
                }
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            // Behaves like Edit, which does nothing when no row is selected.
            EditPresetToolStripButton_Click(sender, e);
        }
    }
}
