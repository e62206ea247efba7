/*
 * Hosts a docked, owner-drawn, drop-down-only ComboBox whose items are ColorInfo entries, each
 * painted as a color swatch beside its localized name. RefreshColorList rebuilds the items from
 * scratch: an optional default entry, thirteen fixed colors, then an optional custom entry. The
 * Color setter first adds an unknown color as the custom entry, which forces a rebuild, and then
 * selects the matching item. Exists and Find treat DefaultColor as an alias for the default entry,
 * so setting Color to DefaultColor selects that entry, but reading Color back yields
 * DefaultColorRepr.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace storm.controls
{
    public class ColorComboBox : Control
    {
        private Color defaultColor; // This one is NOT a valid value, only DefaultColorRepr is.
        private Color defaultColorRepr; // The color representing the default color. Assumed to always be valid.
        /// <summary>
        /// The single color outside the fixed palette, listed last; Color.Empty means no custom
        /// entry, and each new unknown color replaces the previous one.
        /// </summary>
        private Color customColor;
        /// <summary>
        /// Built by RefreshColorList only while DefaultColor is not Empty, and null until then;
        /// Find returns it whenever asked for DefaultColor.
        /// </summary>
        private ColorInfo defaultColorInfo;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ComboBox comboBox;

        public ColorComboBox()
        {
            InitializeComponent();
            Text = "";
            Width = 120;
            comboBox.SelectedIndex = -1;
            comboBox.DisplayMember = "LocalName";
            defaultColor = Color.Empty;
            customColor = Color.Empty;
            // DefaultColor is still Empty here, so the first build holds just the thirteen fixed
            // colors.
            RefreshColorList();
        }

        public Color DefaultColor
        {
            get { return defaultColor; }
            set
            {
                if (defaultColor == value)
                    return;
                defaultColor = value;
                // Rebuilding clears the items, which also drops the current selection; it is not
                // restored.
                RefreshColorList();
            }
        }

        public Color DefaultColorRepr
        {
            get { return defaultColorRepr; }
            set
            {
                if (defaultColorRepr == value)
                    return;
                defaultColorRepr = value;
                RefreshColorList();
            }
        }

        public Color Color
        {
            get
            {
                // For the default entry this is DefaultColorRepr, not DefaultColor; with nothing
                // selected the result is Color.Empty.
                if (comboBox.SelectedItem != null)
                    return ((ColorInfo)comboBox.SelectedItem).Color;
                return Color.Empty;
            }
            set
            {
                // Color equality compares the name as well as the ARGB value, so a color made with
                // Color.FromArgb does not match the named palette entry with the same channels and
                // becomes the custom entry.
                if (!Exists(value))
                {
                    customColor = value;
                    RefreshColorList();
                }
                // The rebuild above cleared the selection, so the item is looked up again in the
                // new list; a null result leaves nothing selected.
                comboBox.SelectedItem = Find(value);
            }
        }

        virtual protected void RefreshColorList()
        {
            comboBox.Items.Clear();

            if (defaultColor != Color.Empty)
            {
                defaultColorInfo = new ColorInfo(Resources.Str_Default, defaultColorRepr);
                comboBox.Items.Add(defaultColorInfo);
            }
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Black, Color.Black));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_White, Color.White));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Green, Color.Green));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Olive, Color.Olive));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Navy, Color.Navy));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Purple, Color.Purple));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Silver, Color.Silver));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Gray, Color.Gray));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Red, Color.Red));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Yellow, Color.Yellow));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Blue, Color.Blue));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Magenta, Color.Magenta));
            comboBox.Items.Add(new ColorInfo(Resources.Str_Color_Cyan, Color.Cyan));
            
            if (customColor != Color.Empty)
                comboBox.Items.Add(new ColorInfo(Resources.Str_Custom, customColor));
        }

        private bool Exists(Color color)
        {
            // Checked before the scan because the default entry holds DefaultColorRepr, so
            // scanning the items would not find DefaultColor.
            if (color == defaultColor)
                return true;
            foreach (object o in comboBox.Items)
                if (((ColorInfo)o).Color == color)
                    return true;
            return false;
        }

        private ColorInfo Find(Color color)
        {
            if (color == defaultColor)
                return defaultColorInfo;
            foreach (ColorInfo ci in comboBox.Items)
                if (ci.Color == color)
                    return ci;
            return null;
        }

        private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the closed box has no selection, so there is no item to draw.
            if (e.Index == -1)
                return;

            ColorInfo ci = (ColorInfo)comboBox.Items[e.Index];
            SolidBrush colorBrush = new SolidBrush(ci.Color);

            using (Brush bg = new SolidBrush(comboBox.BackColor))
                e.Graphics.FillRectangle(bg, e.Bounds);

            e.DrawBackground();
            // A 19 by 10 black frame two pixels in, filled one pixel inside with the item color so
            // the frame stays visible; the name starts at x 25 and is white on the selection
            // highlight.
            e.Graphics.DrawRectangle(Pens.Black, e.Bounds.Left + 2, e.Bounds.Top + 2, 19, 10);
            e.Graphics.FillRectangle(colorBrush, e.Bounds.Left + 3, e.Bounds.Top + 3, 18, 9);
            e.Graphics.DrawString(ci.LocalName, Font,
                (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Brushes.White : Brushes.Black, 25, e.Bounds.Top);

            colorBrush.Dispose();
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(0, 0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(0, 21);
            this.comboBox.TabIndex = 0;
            this.comboBox.DrawItem += new DrawItemEventHandler(this.comboBox_DrawItem);
            // 
            // ColorComboBox
            // 
            this.Controls.Add(this.comboBox);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Immutable list item: LocalName is the text bound through DisplayMember, Color is what
        /// the Color property returns, and Tag is optional caller data matched by
        /// ColorComboBoxEx.SelectedTag.
        /// </summary>
        protected class ColorInfo
        {
            private readonly string localName;
            private readonly Color color;
            private readonly object tag;

            public ColorInfo(string localName, Color color, object tag = null)
            {
                this.localName = localName;
                this.color = color;
                this.tag = tag;
            }

            public string LocalName { get { return localName; } }
            public Color Color { get { return color; } }
            public object Tag { get { return tag; } }
        }
    }
}
