using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// A drop-down list whose items carry a check mark. Choosing an item in the list toggles its
    /// mark when the list closes; the box shows the checked items, joined by commas.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        private readonly HashSet<object> checkedItems = new HashSet<object>();

        public CheckedComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// The checked items, in the order of Items.
        /// </summary>
        public IList CheckedItems
        {
            get { return Items.Cast<object>().Where(checkedItems.Contains).ToList(); }
        }

        public bool GetItemChecked(int index)
        {
            return checkedItems.Contains(Items[index]);
        }

        public void SetItemChecked(int index, bool value)
        {
            if (value)
                checkedItems.Add(Items[index]);
            else
                checkedItems.Remove(Items[index]);
            Invalidate();
        }

        protected override void OnDropDownClosed(System.EventArgs e)
        {
            // The chosen item is toggled and the selection cleared, so the same item can be
            // chosen again to take its mark off.
            if (SelectedIndex >= 0)
            {
                SetItemChecked(SelectedIndex, !GetItemChecked(SelectedIndex));
                SelectedIndex = -1;
            }
            base.OnDropDownClosed(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if ((e.State & DrawItemState.ComboBoxEdit) != 0 || e.Index < 0)
            {
                string text = string.Join(", ", CheckedItems.Cast<object>().Select(GetItemText));
                TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            else
            {
                Rectangle box = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
                ControlPaint.DrawCheckBox(e.Graphics, box, GetItemChecked(e.Index) ? ButtonState.Checked : ButtonState.Normal);
                Rectangle textBounds = new Rectangle(box.Right + 2, e.Bounds.Top, e.Bounds.Width - box.Width - 3, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, textBounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
        }
    }
}
