using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// One mouse click of a mouse action in the options: button, modifier keys and whether it is a
    /// double click. Two with the same three values are equal.
    /// </summary>
    public class MouseActionItemDetail
    {
        public MouseActionItemDetail(bool doubleClick, Keys modifiers, MouseButtons button)
        {
            DoubleClick = doubleClick;
            Modifiers = modifiers;
            Button = button;
        }

        public bool DoubleClick { get; private set; }

        public Keys Modifiers { get; private set; }

        public MouseButtons Button { get; private set; }

        public override bool Equals(object obj)
        {
            MouseActionItemDetail other = obj as MouseActionItemDetail;
            return other != null && other.DoubleClick == DoubleClick && other.Modifiers == Modifiers && other.Button == Button;
        }

        public override int GetHashCode()
        {
            return DoubleClick.GetHashCode() ^ Modifiers.GetHashCode() ^ Button.GetHashCode();
        }

        /// <summary>
        /// The text of the clicks list, e.g. "Control + Left (double click)".
        /// </summary>
        public override string ToString()
        {
            string text = Modifiers == Keys.None ? Button.ToString() : string.Format("{0} + {1}", Modifiers, Button);
            return DoubleClick ? text + " (double click)" : text;
        }
    }
}
