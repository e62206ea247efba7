/*
 * Dialog for changing a macro's name and the list of presets it contains, picking entries from a
 * full preset list passed in by the caller. The constructor fills working lists from Clone()
 * results, and the add, edit and delete handlers change only macrosPresetItems, rebinding the grid
 * after each change. Apply checks the name through OnCheckMacrosName, writes the name and presets
 * into the caller's MacrosItem, and raises OnTryToSaveMacros with asyncResult. The dialog closes
 * only when that result later reports SuccessResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using D3API.Common;
using D3API.Common.Generic;
using MatrixTypes;

namespace RouterManualControl
{
  public partial class MacrosEdit : Form
  {
    private List<ICustomItem> allPresetItems = new List<ICustomItem>();
    private List<PresetItem> macrosPresetItems = new List<PresetItem>();
    private MacrosItem macrosItem;
    /// <summary>
    /// Passed to OnTryToSaveMacros handlers; its result event decides whether the dialog closes.
    /// </summary>
    private IAcyncResult asyncResult = new AcyncResult();

    public event CheckMacrosName OnCheckMacrosName;
    public event TryToSaveMacros OnTryToSaveMacros;

    public MacrosEdit(MacrosItem item, ThreadSafeList<ICustomItem> presetItems)
    {
      InitializeComponent();
      EditToolStripButton.Enabled = false;
      DeleteToolStripButton.Enabled = false;

      macrosItem = item;

      foreach (ICustomItem presetItem in presetItems)
      {
        PresetItem preset = presetItem as PresetItem;
        allPresetItems.Add((ICustomItem)preset.Clone());
      }

      foreach (PresetItem preset in item.Presets)
        macrosPresetItems.Add((PresetItem)preset.Clone());

      // Each macro preset whose Id is found in the full list is synced with that entry. Presets
      // with no match stay as cloned.
      SyncPresets(macrosPresetItems, allPresetItems);

      MacrosNameEditBox.Text = macrosItem.UserName;

      UpdatePresetList(macrosPresetItems);

      asyncResult.OnAcyncResultEvent += new AcyncResultEvent(this.OnAcyncResultEvent);
    }

    private void SyncPresets(List<PresetItem> srcPresets, List<ICustomItem> allPresets)
    {
      foreach (PresetItem preset in srcPresets)
      {
        ICustomItem existingPreset = allPresets.Find((ICustomItem pr) => pr.Id == preset.Id);
        if (existingPreset != null)
          preset.SyncItem(existingPreset as PresetItem);
      }
    }

    /// <summary>
    /// Binds a new list on each call so the grid takes the current contents as a fresh data source.
    /// It then reselects the row that was first selected, but only when that index is above 0.
    /// </summary>
    private void UpdatePresetList(List<PresetItem> items)
    {
      int firstSelectedItem = DataGridViewHelper.GetFirstSelectedItem(PresetDataGridView);

      List<PresetItem> presetItems = new List<PresetItem>();
      presetItems.AddRange(items);
      PresetDataGridView.DataSource = presetItems;

      PresetDataGridView.Invalidate();
      if (firstSelectedItem > 0)
        DataGridViewHelper.SelectRow(PresetDataGridView, firstSelectedItem);
    }

    private PresetItem GetSelectedPresetItem()
    {
      if (PresetDataGridView.SelectedRows.Count == 0)
        return null;

      return PresetDataGridView.SelectedRows[0].DataBoundItem as PresetItem;
    }

    private void AddToolStripButton_Click(object sender, EventArgs e)
    {
      // Offers only presets whose Id is not yet in the macro, so the same preset cannot be added
      // twice. The picked object is the instance held in allPresetItems.
      SelectValueForm selectValueForm = new SelectValueForm(allPresetItems.FindAll((ICustomItem presetItem) => !macrosPresetItems.Exists((PresetItem macrosPreset) => macrosPreset.Id == presetItem.Id)));

      if (DialogResult.Cancel == selectValueForm.ShowDialog(this))
        return;

      PresetItem preset = (PresetItem)selectValueForm.SelectedObject;

      macrosPresetItems.Add(preset);
      UpdatePresetList(macrosPresetItems);
    }

    private void EditToolStripButton_Click(object sender, EventArgs e)
    {
      PresetItem selectedItem = GetSelectedPresetItem();

      if (selectedItem == null)
        return;

      // Candidates are the presets not yet used plus the one being edited, which is also
      // preselected.
      SelectValueForm selectValueForm = new SelectValueForm(allPresetItems.FindAll((ICustomItem presetItem) => presetItem.Id == selectedItem.Id || !macrosPresetItems.Exists((PresetItem macrosPreset) => macrosPreset.Id == presetItem.Id)));

      selectValueForm.SelectedObject = allPresetItems.Find((ICustomItem presetItem) => presetItem.Id == selectedItem.Id);

      if (DialogResult.Cancel == selectValueForm.ShowDialog(this))
        return;

      // The old entry is removed and the choice appended, so an edited preset moves to the end of
      // the list even when the same preset is chosen again.
      macrosPresetItems.Remove(selectedItem);
      selectedItem = (PresetItem)selectValueForm.SelectedObject;
      macrosPresetItems.Add(selectedItem);
      UpdatePresetList(macrosPresetItems);
    }

    private void DeleteToolStripButton_Click(object sender, EventArgs e)
    {
      if (PresetDataGridView.SelectedRows.Count == 0)
        return;

      foreach (DataGridViewRow row in PresetDataGridView.SelectedRows)
      {
        PresetItem deletePreset = row.DataBoundItem as PresetItem;
        if (deletePreset != null)
          macrosPresetItems.Remove(deletePreset);
      }

      UpdatePresetList(macrosPresetItems);
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
      int selectedRowCount = PresetDataGridView.SelectedRows.Count;
      bool itemsSelected = selectedRowCount != 0;

      // Edit needs exactly one selected row and delete at least one; the context menu items mirror
      // the toolbar buttons.
      EditToolStripButton.Enabled = selectedRowCount == 1;
      DeleteToolStripButton.Enabled = itemsSelected;

      EditToolStripMenuItem.Enabled = EditToolStripButton.Enabled;
      RemoveToolStripMenuItem.Enabled = DeleteToolStripButton.Enabled;
    }

    private void ApplyBtn_Click(object sender, EventArgs e)
    {
      string newName = MacrosNameEditBox.Text.Trim();

      if (string.IsNullOrEmpty(newName))
      {
        MessageBox.Show(Properties.Resources.RequestToSpecifyMacroName, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      MacrosItem newMacros = (MacrosItem)macrosItem.Clone();
      newMacros.UserName = newName;

      // A clone carries the new name so handlers can test it before the real item changes. A true
      // return means the name clashes, and Apply stops.
      if (OnCheckMacrosName != null && OnCheckMacrosName(newMacros))
      {
        MessageBox.Show(Properties.Resources.MacroWithNameExists, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // From this point the caller's item is changed, whether or not the save reported through
      // asyncResult succeeds.
      macrosItem.UserName = newName;

      macrosItem.Presets.Clear();
      macrosItem.Presets.AddRange(macrosPresetItems);

      if (OnTryToSaveMacros != null)
        OnTryToSaveMacros(this, macrosItem, asyncResult);
    }

    private void OnAcyncResultEvent(object result)
    {
      // Any other result leaves the dialog open with its edits.
      if (result is SuccessResult)
        CloseForm();
    }

    private void CloseForm()
    {
      // Setting DialogResult on a modal form closes it.
      DialogResult = DialogResult.OK;
    }

    private void OnDoubleClick(object sender, EventArgs e)
    {
      EditToolStripButton_Click(sender, e);
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        // A right click first selects the row under the pointer, so the context menu acts on that
        // row. Clicks outside any row give a negative RowIndex and change nothing.
        DataGridView.HitTestInfo hitTestInfo = PresetDataGridView.HitTest(e.X, e.Y);
        if (hitTestInfo.RowIndex >= 0 && PresetDataGridView.Rows.Count > hitTestInfo.RowIndex)
          DataGridViewHelper.SelectRow(PresetDataGridView, hitTestInfo.RowIndex);
      }
    }
  }
}
