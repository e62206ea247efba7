/*
 * Reuses the ColorComboBox swatch drawing, but its RefreshColorList override only clears, so the
 * list holds just what AddColor adds, each entry with an optional tag. SelectedTag reads and
 * selects by that tag, and SelectedValueChanged from the inner box is forwarded to the
 * OnValueChanged delegate. Setting the inherited Color to a color not in the list, or changing
 * DefaultColor, runs the override and empties the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    public class ColorComboBoxEx : ColorComboBox
    {
        public EventHandler OnValueChanged;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The base constructor already called the virtual RefreshColorList, so the list starts
        /// empty.
        /// </summary>
        public ColorComboBoxEx()
        {
            InitializeComponent();
            comboBox.SelectedValueChanged += OnSelectedValueChanged;
        }


        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set { comboBox.SelectedIndex = value; }
        }

        public object SelectedTag
        {
            get
            {
                ColorInfo ci = comboBox.SelectedItem as ColorInfo;
                return ci != null ? ci.Tag : null;
            }
            set
            {
                // Null clears the selection, so an entry added with a null tag cannot be picked
                // here; otherwise the first entry whose tag is Object.Equals to the value wins,
                // and no match clears the selection.
                if (value == null)
                {
                    SelectedIndex = -1;
                    return;
                }
                foreach (ColorInfo ci in comboBox.Items)
                    if (Object.Equals(ci.Tag, value))
                    {
                        comboBox.SelectedItem = ci;
                        return;
                    }
                SelectedIndex = -1;
            }
        }

        public int ItemCount
        {
            get
            { return comboBox.Items != null ? comboBox.Items.Count : 0; }
        }

        public void Clear()
        {
            comboBox.Items.Clear();
        }

        public void AddColor(string description, Color color, object tag = null)
        {
            comboBox.Items.Add(new ColorInfo(description, color, tag));
        }

        public void UpdateDropDownWidth(int maxWidth = 500)
        {
            // Never narrower than the box; each entry needs its text width plus 44 pixels, plus a
            // scrollbar width past MaxDropDownItems, capped at maxWidth. Box 120, widest text 150,
            // no scrollbar: 194.
            int width = comboBox.Width;
            using (Graphics g = comboBox.CreateGraphics())
            {
                Font font = comboBox.Font;
                int vertScrollBarWidth = comboBox.Items.Count > comboBox.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
                foreach (ColorInfo item in comboBox.Items)
                {
                    width = Math.Max(width, Math.Min((int)g.MeasureString(item.LocalName, font).Width + 44 + vertScrollBarWidth, maxWidth));
                    // Once the cap is reached no longer name can widen it, so measuring stops.
                    if (width == maxWidth)
                        break;
                }
            }
            comboBox.DropDownWidth = width;
        }

        protected override void RefreshColorList()
        {
            comboBox.Items.Clear();
        }

        protected void OnSelectedValueChanged(object sender, EventArgs e)
        {
            if (OnValueChanged == null)
                return;
            // The sender passed on is the inner ComboBox, not this control.
            OnValueChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
