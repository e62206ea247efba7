/*
 * Provides the dialog for editing a matrix layout filter: its name, which pins are visible and the
 * order in which they appear. The constructor merges the layout's stored pins with the current
 * matrix configuration and fills two checkable lists with clones of those pins. The user reorders
 * items by dragging within a list, and the mouse-move, drag-over and drop handlers cooperate to do
 * this. Saving checks the name through OnCheckLayoutName, writes the checked state and order back
 * into the layout, and hands it to OnTryToSaveLayout. The dialog closes with OK only when the
 * shared async result later reports success.
 */
using MatrixTypes;
using RouterManualControl.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RouterManualControl.MatrixLayout
{
    public partial class LayoutFilter : Form
    {
        private IMatrixControl matrixCtrl;
        private IMatrixLayoutItem layoutItem;

        /// <summary>
        /// Vertical mouse position where a left-button drag gesture began; 0 means no start point
        /// has been recorded yet.
        /// </summary>
        private int lastOutputListMousePosY;

        public event CheckLayoutName OnCheckLayoutName;
        public event TryToSaveLayout OnTryToSaveLayout;

        /// <summary>
        /// Passed to every save request; its event tells the dialog whether the save succeeded.
        /// </summary>
        IAcyncResult asyncResult = new AcyncResult();

        public LayoutFilter(IMatrixControl matrix, IMatrixLayoutItem item)
        {
            InitializeComponent();

            matrixCtrl = matrix;

            layoutItem = item;
            FilterNameTextBox.Text = layoutItem.UserName;
            var matrixPins = matrix.GetMatrixConfig();

            // Refreshes the layout's pin list in place before the lists are built, so both lists
            // reflect the current matrix.
            SyncPins(layoutItem.VisiblePins, matrixPins);

            InputListView.Items.Clear();
            OutputListView.Items.Clear();

            // Linear pins fill OutputListView and Feedback pins fill InputListView.
            var orderedOutputPins = layoutItem.VisiblePins.FindAll(pin => pin.InputType == InputType.Linear);
            var orderedInputPins = layoutItem.VisiblePins.FindAll(pin => pin.InputType == InputType.Feedback);

            SetAvailablePinsList(OutputListView, orderedOutputPins);
            SetAvailablePinsList(InputListView, orderedInputPins);

            asyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
        }

        /// <summary>
        /// Updates pins against allPins by Id, keeping each pin's Visible flag. For example, stored
        /// ids {1,2} with config {2,3}: 1 is removed, 2 is rebuilt from the config with its old
        /// visibility, and 3 is appended.
        /// </summary>
        private void SyncPins(List<VisibleMatrixPin> pins, List<MatrixPin> allPins)
        {
            List<MatrixPin> removePins = new List<MatrixPin>();

            for (int i = 0; i < pins.Count; i++)
            {
                MatrixPin newPin = allPins.Find(pin => pin.Id == pins[i].Id);
                if (newPin == null)
                {
                    // Removal is deferred because deleting inside the index loop would skip the
                    // following element.
                    removePins.Add(pins[i]);
                    continue;
                }

                var visible = pins[i].Visible;
                pins[i] = new VisibleMatrixPin(newPin);
                pins[i].Visible = visible;
            }
            foreach (var pin in removePins)
            {
                pins.RemoveAll(x => x.Id == pin.Id);
            }
            foreach (var pin in allPins)
            {
                if (!pins.Exists(x => x.Id == pin.Id))
                {
                    var visPin = new VisibleMatrixPin(pin);
                    pins.Add(visPin);
                }
            }
        }

        private bool PinExists(MatrixPin needPin, List<MatrixPin> pins)
        {
            return pins.Exists(pin => pin.Id == needPin.Id);
        }

        private void SetAvailablePinsList(ListView listView, List<VisibleMatrixPin> availablePins)
        {
            foreach (var pin in availablePins)
            {
                ListViewItem viewItem = listView.Items.Add(pin.UserName);
                viewItem.Checked = pin.Visible;
                // Tag holds a clone, so checking or moving items leaves layoutItem untouched until
                // Save.
                viewItem.Tag = pin.Clone();
            }
        }

        /// <summary>
        /// Copies each item's check state into its Tag pin and returns the pins in on-screen order,
        /// so any dragged order is kept.
        /// </summary>
        private List<VisibleMatrixPin> GetVisiblePins(ListView listView)
        {
            List<VisibleMatrixPin> visiblePins = new List<VisibleMatrixPin>();
            foreach (ListViewItem viewItem in listView.Items)
            {
                VisibleMatrixPin pin = viewItem.Tag as VisibleMatrixPin;
                pin.Visible = viewItem.Checked;

                visiblePins.Add(pin);
            }
            return visiblePins;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            var name = FilterNameTextBox.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Resources.RequestToSpecifyFilterName, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The candidate name is tested on a clone so that a rejected name never reaches
            // layoutItem.
            var layout = (IMatrixLayoutItem)layoutItem.Clone();
            layout.UserName = name;
            if (OnCheckLayoutName?.Invoke(layout) == true)
            {
                MessageBox.Show(Resources.FilterWithNameExists, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            layoutItem.UserName = name;

            List<VisibleMatrixPin> inputPins = GetVisiblePins(InputListView);
            List<VisibleMatrixPin> outputPins = GetVisiblePins(OutputListView);

            // Rebuilds VisiblePins with input-list pins first, then output-list pins. Pins of any
            // other InputType were never listed, so they are not kept.
            layoutItem.VisiblePins.Clear();
            layoutItem.VisiblePins.AddRange(inputPins);
            layoutItem.VisiblePins.AddRange(outputPins);

            // The form stays open here; closing depends on OnAcyncResultEvent.
            OnTryToSaveLayout?.Invoke(this, layoutItem, asyncResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            // Any result other than SuccessResult leaves the dialog open so the user can retry or
            // cancel.
            if (result is SuccessResult)
            {
                CloseForm();
            }
        }
        private void CloseForm()
        {
            // Setting DialogResult closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        public void RemovePinFromList(ListView listView, MatrixPin pin)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                var savedPin = listView.Items[i].Tag as MatrixPin;
                if (savedPin == null)
                    continue;
                if (savedPin.Id == pin.Id)
                {
                    listView.Items.RemoveAt(i);
                    break;
                }
            }
        }

        private void OnListDragDrop(object sender, DragEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            var item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
            // Only reorders within one list; items dragged from the other list are ignored.
            if (item == null || item.ListView != listView)
            {
                return;
            }

            Point cp = new Point(e.X, e.Y);
            Point sp = listView.PointToClient(cp);
            var info = listView.HitTest(sp.X, sp.Y);

            if (info == null)
            {
                return;
            }

            var dropItem = info.Item;
            if (dropItem == null)
            {
                return;
            }
            // The index is taken before removal. With A,B,C, dropping A on C gives index 2:
            // removal leaves B,C and insertion yields B,C,A. Dropping C on A gives C,A,B.
            var dropIndex = dropItem.Index;

            listView.Items.Remove(item);
            listView.Items.Insert(dropIndex, (ListViewItem)item.Clone());
        }

        private void OnListDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void OnListDragOver(object sender, DragEventArgs e)
        {
            Point cp = new Point(e.X, e.Y);

            ListView listView = sender as ListView;
            if (listView == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            Point sp = listView.PointToClient(cp);
            var info = listView.HitTest(sp.X, sp.Y);

            if (info == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Any hit test result allows a move, including empty space; the drop handler then
            // ignores drops that do not land on an item.
            e.Effect = DragDropEffects.Move;
        }

        private void OnListMouseMove(object sender, MouseEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                // Releasing the left button resets the start point so the next press starts a
                // fresh gesture.
                lastOutputListMousePosY = 0;
                return;
            }

            if (listView.SelectedItems.Count == 0)
            {
                listView.AllowDrop = false;
                return;
            }

            // The first move with the button held only records the start point.
            if (lastOutputListMousePosY == 0)
            {
                lastOutputListMousePosY = e.Y;
                return;
            }

            // A drag starts only after a vertical movement of at least 5 pixels. From a start at
            // Y=40, Y=43 does nothing and Y=45 starts the drag.
            if (Math.Abs(e.Y - lastOutputListMousePosY) < 5)
            {
                return;
            }

            // AllowDrop may have been turned off while nothing was selected, so it is turned back
            // on before dragging.
            listView.AllowDrop = true;
            listView.DoDragDrop(listView.SelectedItems[0], DragDropEffects.Move);

        }
    }
}
