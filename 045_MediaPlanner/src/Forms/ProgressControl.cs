using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A row of step buttons, one for each media plan status. CreateButton makes a button, and
    /// adding it to Buttons puts it at the end of the row.
    /// </summary>
    public class ProgressControl : FlowLayoutPanel
    {
        public ProgressControl()
        {
            WrapContents = false;
            Buttons = new ButtonCollection(this);
        }

        public Collection<IProgressButton> Buttons { get; private set; }

        public IProgressButton CreateButton()
        {
            return new ProgressButton();
        }

        private class ButtonCollection : Collection<IProgressButton>
        {
            private readonly ProgressControl owner;

            public ButtonCollection(ProgressControl owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, IProgressButton item)
            {
                base.InsertItem(index, item);
                owner.Controls.Add((Control)item);
                owner.Controls.SetChildIndex((Control)item, index);
            }

            protected override void RemoveItem(int index)
            {
                owner.Controls.Remove((Control)this[index]);
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (IProgressButton item in this)
                {
                    owner.Controls.Remove((Control)item);
                }
                base.ClearItems();
            }
        }

        /// <summary>
        /// A reached step is drawn bold on a highlighted background.
        /// </summary>
        private class ProgressButton : Button, IProgressButton
        {
            private ProgressStatus status;

            public ProgressButton()
            {
                AutoSize = true;
                UseVisualStyleBackColor = true;
            }

            public ProgressStatus Status
            {
                get { return status; }
                set
                {
                    status = value;
                    bool completed = value == ProgressStatus.Completed;
                    Font = new Font(Font, completed ? FontStyle.Bold : FontStyle.Regular);
                    BackColor = completed ? SystemColors.Highlight : SystemColors.Control;
                    ForeColor = completed ? SystemColors.HighlightText : SystemColors.ControlText;
                    UseVisualStyleBackColor = !completed;
                }
            }
        }
    }
}
