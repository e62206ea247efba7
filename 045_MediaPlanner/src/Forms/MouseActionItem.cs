using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A mouse action of the options with the clicks that start it; the options dialog edits
    /// Clicks directly.
    /// </summary>
    public class MouseActionItem
    {
        public MouseActionItem(string name, bool allowDoubleClick)
        {
            Name = name;
            AllowDoubleClick = allowDoubleClick;
            Clicks = new BindingList<MouseActionItemDetail>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// Whether a double click may start the action, so a single click waits to see whether
        /// a second one follows.
        /// </summary>
        public bool AllowDoubleClick { get; private set; }

        public BindingList<MouseActionItemDetail> Clicks { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
