using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.CommonForms;
using RouterManualControl.Properties;

namespace RouterManualControl.CustomForms
{
    /// <summary>
    /// The matrix's macros: add, edit (MacrosEdit) and remove them. Each change is sent to the
    /// matrix and the list is shown again once the matrix has it.
    /// </summary>
    public class MacrosSettings : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly IAcyncResult acyncResult = new AcyncResult();
        private readonly DataGridView macrosGrid = new DataGridView();

        public MacrosSettings(UserControl parent, IMatrixControl matrix)
        {
            matrixCtrl = matrix;

            Text = Resources.MacrosList;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(400, 330);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton(null, Resources.add_mp, AddButton_Click) { Name = "AddMacrosButton" });
            toolStrip.Items.Add(new ToolStripButton(null, Resources.edit_mp, EditButton_Click) { Name = "EditMacrosButton" });
            toolStrip.Items.Add(new ToolStripButton(null, Resources.delete_mp, RemoveButton_Click) { Name = "RemoveMacrosButton" });

            macrosGrid.Name = "MacrosGrid";
            macrosGrid.Location = new Point(0, 28);
            macrosGrid.Size = new Size(400, 266);
            macrosGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            macrosGrid.AutoGenerateColumns = false;
            macrosGrid.AllowUserToAddRows = false;
            macrosGrid.AllowUserToDeleteRows = false;
            macrosGrid.ReadOnly = true;
            macrosGrid.RowHeadersVisible = false;
            macrosGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            macrosGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "UserName", HeaderText = Resources.Macro, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            macrosGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "State", HeaderText = "", Width = 80 });
            macrosGrid.DoubleClick += EditButton_Click;

            Button close = new Button { Name = "CloseButton", Text = "OK", DialogResult = DialogResult.Cancel, Location = new Point(313, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { toolStrip, macrosGrid, close });
            CancelButton = close;

            acyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            UpdateMacrosList();
        }

        private void UpdateMacrosList()
        {
            List<ICustomItem> items = new List<ICustomItem>(matrixCtrl.MacrosManager.Items.Collections());
            items.Sort((x, y) => string.Compare(x.UserName, y.UserName, StringComparison.CurrentCulture));
            macrosGrid.DataSource = items;
        }

        private MacrosItem SelectedMacros()
        {
            if (macrosGrid.SelectedRows.Count == 0)
                return null;
            return macrosGrid.SelectedRows[0].DataBoundItem as MacrosItem;
        }

        private bool OnMacrosNameExists(MacrosItem macrosItem)
        {
            return matrixCtrl.MacrosManager.Items.Exists(item => item.UserName == macrosItem.UserName && item.Id != macrosItem.Id);
        }

        private void OnTryToSaveMacros(Form ownerForm, MacrosItem item, IAcyncResult asyncResult)
        {
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.MacrosManager, AsyncEventType.SaveData, item);
            asyncForm.ShowDialog(ownerForm);
            asyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void EditMacros(MacrosItem item)
        {
            MacrosEdit edit = new MacrosEdit(item, matrixCtrl.PresetManager.Items);
            edit.OnCheckMacrosName += OnMacrosNameExists;
            edit.OnTryToSaveMacros += OnTryToSaveMacros;
            if (edit.ShowDialog(this) == DialogResult.Cancel)
            {
                item.State = ItemState.None;
                return;
            }
            UpdateMacrosList();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            MacrosItem item = new MacrosItem();
            item.Id = Guid.NewGuid().ToString();
            item.State = ItemState.Creating;
            EditMacros(item);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            MacrosItem item = SelectedMacros();
            if (item == null)
                return;
            item.State = ItemState.Updating;
            EditMacros(item);
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            List<ICustomItem> removeItems = new List<ICustomItem>();
            foreach (DataGridViewRow row in macrosGrid.SelectedRows)
            {
                MacrosItem item = row.DataBoundItem as MacrosItem;
                if (item == null)
                    continue;
                MacrosItem removeItem = (MacrosItem)item.Clone();
                removeItem.State = ItemState.Removing;
                removeItems.Add(removeItem);
            }
            if (removeItems.Count == 0)
                return;

            string question = removeItems.Count == 1 ? string.Format(Resources.DeleteMacroQuest, removeItems[0].UserName) : Resources.DeleteMacrosQuest;
            if (MessageBox.Show(question, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.MacrosManager, AsyncEventType.RemoveData, removeItems);
            asyncForm.ShowDialog(this);
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            if (result is SuccessResult)
                UpdateMacrosList();
        }
    }
}
