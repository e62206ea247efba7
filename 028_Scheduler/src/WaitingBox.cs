/*
 * A waiting dialog that shows a message, with a Cancel button only when a CancellationTokenSource
 * is given. While a source exists, any user attempt to close the form only requests cancellation
 * and is refused. CloseWait can be called from any thread; it runs on the creating thread's
 * dispatcher and closes the form for real.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Threading;

namespace Scheduler
{
    public partial class WaitingBox : Form
    {
        private Dispatcher uiDispatcher;
        private CancellationTokenSource cancelTokenSource;
        private Boolean UserCanCloseForm = false;
        public WaitingBox(string msg, CancellationTokenSource cts)
        {
            cancelTokenSource = cts;
            // Captured at construction so CloseWait can tell whether it is running on the form's
            // own thread.
            uiDispatcher = Dispatcher.CurrentDispatcher ;
            InitializeComponent();
            if (!String.IsNullOrEmpty(msg))
                textWaitingMessage.Text = msg;
        }

        private void WaitingBox_Load(object sender, EventArgs e)
        {
            if (cancelTokenSource==null)
                btnCancel.Visible = false;
        }

        public void CloseWait()
        {
            // Calls from other threads queue the close asynchronously on the form's dispatcher
            // rather than touching the form directly.
            if (Dispatcher.CurrentDispatcher == uiDispatcher)
                close();
            else uiDispatcher.BeginInvoke((Action)delegate
            {
                close();
            });
        }

        private void close()
        {
            UserCanCloseForm = true;
            Close();
        }
     
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if(cancelTokenSource != null)
                cancelTokenSource.Cancel();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void WaitingBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without a source the form closes normally. With one, any close not started through
            // close() becomes a cancel request instead.
            if (cancelTokenSource != null && !UserCanCloseForm)
            {
                cancelTokenSource.Cancel();
                e.Cancel = true;
            }
        }

        private void WaitingBox_FormClosed(object sender, FormClosedEventArgs e)
        {

        }
    }
}
