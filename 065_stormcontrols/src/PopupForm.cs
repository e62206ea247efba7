using System;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Borderless form that hosts a filter drop-down or another pop-up control. Escape raises
    /// Hidden and Enter raises Applied, unless a button set as CancelButton or AcceptButton takes
    /// the key.
    /// </summary>
    public class PopupForm : Form
    {
        public event EventHandler Hidden;

        public event EventHandler Applied;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape && CancelButton == null)
            {
                Hidden?.Invoke(this, EventArgs.Empty);
                return true;
            }
            if (keyData == Keys.Enter && AcceptButton == null)
            {
                Applied?.Invoke(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
