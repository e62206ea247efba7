using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Endless progress shown while work of unknown length runs on another thread; that work
    /// closes it through CloseAsync, and Cancel calls OnCancelAction.
    /// </summary>
    public partial class ProgressRingForm : Form
    {
        private readonly object closeLock = new object();
        private DialogResult? closeResult;

        public ProgressRingForm(string caption, string text)
        {
            InitializeComponent();
            Text = caption;
            textLabel.Text = text;
        }

        public Action OnCancelAction { get; set; }

        /// <summary>
        /// Closes the dialog with the result from any thread; asked before the window is up, it
        /// closes as soon as it is shown.
        /// </summary>
        public void CloseAsync(DialogResult result)
        {
            lock (closeLock)
            {
                if (closeResult.HasValue)
                    return;
                closeResult = result;
                if (!IsHandleCreated)
                    return;
            }
            BeginInvoke(new MethodInvoker(() => DialogResult = result));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            lock (closeLock)
            {
                if (closeResult.HasValue)
                    DialogResult = closeResult.Value;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (OnCancelAction != null)
                OnCancelAction();
            CloseAsync(DialogResult.Cancel);
        }
    }
}
