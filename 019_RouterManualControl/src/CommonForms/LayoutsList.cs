using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.Properties;

namespace RouterManualControl.CommonForms
{
    /// <summary>
    /// The matrix's meters layouts: choose the one the window shows, make one the window's
    /// default (shown first after a connect), remove one. SelectedLayoutItem is the window's
    /// layout when the dialog opens and the chosen one when it closes.
    /// </summary>
    public class LayoutsList : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly MeterControlUserSettings userSettings;
        private readonly IAcyncResult acyncResult = new AcyncResult();
        private readonly ListBox layoutsList = new ListBox();

        public LayoutsList(IMatrixControl matrix, MeterControlUserSettings settings)
        {
            matrixCtrl = matrix;
            userSettings = settings;

            Text = Resources.IndicatorView;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 330);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton(null, Resources.check_img, DefaultButton_Click) { Name = "DefaultLayoutButton" });
            toolStrip.Items.Add(new ToolStripButton(null, Resources.delete_mp, RemoveButton_Click) { Name = "RemoveLayoutButton" });

            layoutsList.Location = new Point(0, 28);
            layoutsList.Size = new Size(360, 266);
            layoutsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            layoutsList.Format += (s, e) =>
            {
                ILayoutItem item = e.ListItem as ILayoutItem;
                if (item != null)
                    e.Value = item.Id == userSettings.DefaultLayoutId ? item.UserName + " *" : item.UserName;
            };
            layoutsList.DoubleClick += SelectButton_Click;

            Button select = new Button { Text = "OK", Location = new Point(192, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            select.Click += SelectButton_Click;
            Button close = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 300), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { toolStrip, layoutsList, select, close });
            CancelButton = close;

            acyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            UpdateLayoutsList();
        }

        public ILayoutItem SelectedLayoutItem { get; set; }

        private void UpdateLayoutsList()
        {
            List<ILayoutItem> layouts = new List<ILayoutItem>();
            foreach (ICustomItem item in matrixCtrl.IndicatorLayoutManager.Items.Collections())
                if (item is ILayoutItem)
                    layouts.Add((ILayoutItem)item);
            layouts.Sort((x, y) => string.Compare(x.UserName, y.UserName, StringComparison.CurrentCulture));

            layoutsList.Items.Clear();
            foreach (ILayoutItem item in layouts)
            {
                layoutsList.Items.Add(item);
                if (SelectedLayoutItem != null && item.Id == SelectedLayoutItem.Id)
                    layoutsList.SelectedItem = item;
            }
        }

        private void SelectButton_Click(object sender, EventArgs e)
        {
            ILayoutItem item = layoutsList.SelectedItem as ILayoutItem;
            if (item == null)
            {
                MessageBox.Show(Resources.LayoutNotSelected, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SelectedLayoutItem = item;
            DialogResult = DialogResult.OK;
        }

        private void DefaultButton_Click(object sender, EventArgs e)
        {
            ILayoutItem item = layoutsList.SelectedItem as ILayoutItem;
            if (item == null)
                return;
            userSettings.DefaultLayoutId = item.Id;
            UpdateLayoutsList();
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            ILayoutItem item = layoutsList.SelectedItem as ILayoutItem;
            if (item == null)
                return;
            if (MessageBox.Show(string.Format(Resources.RemoveLayoutQuest, item.UserName), Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            ILayoutItem removeItem = (ILayoutItem)item.Clone();
            removeItem.State = ItemState.Removing;
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.IndicatorLayoutManager, AsyncEventType.RemoveData, removeItem);
            asyncForm.ShowDialog(this);
            if (SelectedLayoutItem != null && SelectedLayoutItem.Id == item.Id && asyncForm.ReplyResult is SuccessResult)
                SelectedLayoutItem = null;
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            if (result is SuccessResult)
                UpdateLayoutsList();
        }
    }
}
