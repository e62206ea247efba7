using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.CommonForms;
using RouterManualControl.Properties;

namespace RouterManualControl.MatrixLayout
{
    /// <summary>
    /// The matrix's pin filters (layouts) of the manual control: add, edit (LayoutFilter), remove,
    /// and choose the one to show. The chosen layout is marked Active in the matrix, so it is
    /// shown again after a reconnect; "All pins" shows every pin. SelectedLayoutItem is the
    /// layout in use when the dialog closes (at first the Active one).
    /// </summary>
    public class MatrixLayoutFilterList : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly IAcyncResult acyncResult = new AcyncResult();
        private readonly ListBox layoutsList = new ListBox();

        public MatrixLayoutFilterList(IMatrixControl matrix)
        {
            matrixCtrl = matrix;
            SelectedLayoutItem = Layouts().Find(x => x.Active);

            Text = Resources.CommutationMatrix;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 330);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton(null, Resources.add_mp, AddButton_Click) { Name = "AddFilterButton" });
            toolStrip.Items.Add(new ToolStripButton(null, Resources.edit_mp, EditButton_Click) { Name = "EditFilterButton" });
            toolStrip.Items.Add(new ToolStripButton(null, Resources.delete_mp, RemoveButton_Click) { Name = "RemoveFilterButton" });

            layoutsList.Location = new Point(0, 28);
            layoutsList.Size = new Size(360, 266);
            layoutsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            layoutsList.DisplayMember = "UserName";
            layoutsList.DoubleClick += SelectButton_Click;

            Button select = new Button { Text = "OK", Location = new Point(111, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            select.Click += SelectButton_Click;
            Button all = new Button { Text = "*", Location = new Point(192, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            all.Click += AllPinsButton_Click;
            Button close = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { toolStrip, layoutsList, select, all, close });
            CancelButton = close;

            acyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            UpdateLayoutsList();
        }

        public IMatrixLayoutItem SelectedLayoutItem { get; private set; }

        private List<IMatrixLayoutItem> Layouts()
        {
            List<IMatrixLayoutItem> layouts = new List<IMatrixLayoutItem>();
            foreach (ICustomItem item in matrixCtrl.MatrixLayoutManager.Items.Collections())
                if (item is IMatrixLayoutItem)
                    layouts.Add((IMatrixLayoutItem)item);
            layouts.Sort((x, y) => string.Compare(x.UserName, y.UserName, StringComparison.CurrentCulture));
            return layouts;
        }

        private void UpdateLayoutsList()
        {
            layoutsList.Items.Clear();
            foreach (IMatrixLayoutItem item in Layouts())
                layoutsList.Items.Add(item);
            if (SelectedLayoutItem != null)
                layoutsList.SelectedItem = Layouts().Find(x => x.Id == SelectedLayoutItem.Id);
        }

        private bool OnLayoutNameExists(IMatrixLayoutItem layoutItem)
        {
            return matrixCtrl.MatrixLayoutManager.Items.Exists(item => item.UserName == layoutItem.UserName && item.Id != layoutItem.Id);
        }

        private void OnTryToSaveLayout(Form ownerForm, IMatrixLayoutItem item, IAcyncResult asyncResult)
        {
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.MatrixLayoutManager, AsyncEventType.SaveData, item);
            asyncForm.ShowDialog(ownerForm);
            asyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void EditLayout(IMatrixLayoutItem item)
        {
            LayoutFilter edit = new LayoutFilter(matrixCtrl, item);
            edit.OnCheckLayoutName += OnLayoutNameExists;
            edit.OnTryToSaveLayout += OnTryToSaveLayout;
            if (edit.ShowDialog(this) == DialogResult.Cancel)
            {
                item.State = ItemState.None;
                return;
            }
            UpdateLayoutsList();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            MatrixLayoutItem item = new MatrixLayoutItem();
            item.Id = Guid.NewGuid().ToString();
            item.State = ItemState.Creating;
            EditLayout(item);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            IMatrixLayoutItem item = layoutsList.SelectedItem as IMatrixLayoutItem;
            if (item == null)
                return;
            IMatrixLayoutItem editItem = (IMatrixLayoutItem)item.Clone();
            editItem.State = ItemState.Updating;
            EditLayout(editItem);
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            IMatrixLayoutItem item = layoutsList.SelectedItem as IMatrixLayoutItem;
            if (item == null)
                return;
            if (MessageBox.Show(string.Format(Resources.DeleteFilterQuest, item.UserName), Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            IMatrixLayoutItem removeItem = (IMatrixLayoutItem)item.Clone();
            removeItem.State = ItemState.Removing;
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.MatrixLayoutManager, AsyncEventType.RemoveData, removeItem);
            asyncForm.ShowDialog(this);
            if (SelectedLayoutItem != null && SelectedLayoutItem.Id == item.Id && asyncForm.ReplyResult is SuccessResult)
                SelectedLayoutItem = null;
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void SelectButton_Click(object sender, EventArgs e)
        {
            IMatrixLayoutItem item = layoutsList.SelectedItem as IMatrixLayoutItem;
            if (item == null)
                return;
            SetActive(item);
            SelectedLayoutItem = item;
            DialogResult = DialogResult.OK;
        }

        private void AllPinsButton_Click(object sender, EventArgs e)
        {
            SetActive(null);
            SelectedLayoutItem = null;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Marks only the chosen layout Active and saves each layout whose mark changed.
        /// </summary>
        private void SetActive(IMatrixLayoutItem active)
        {
            foreach (IMatrixLayoutItem item in Layouts())
            {
                bool isActive = active != null && item.Id == active.Id;
                if (item.Active == isActive)
                    continue;
                IMatrixLayoutItem saveItem = (IMatrixLayoutItem)item.Clone();
                saveItem.Active = isActive;
                saveItem.State = ItemState.Updating;
                matrixCtrl.MatrixLayoutManager.TrySaveItem(saveItem);
            }
        }

        private void OnAcyncResultEvent(object result)
        {
            if (result is SuccessResult)
                UpdateLayoutsList();
        }
    }
}
