using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Progress dialog: once shown, it runs the OnUpdateStep handler with UserObject on a worker
    /// thread, which reports through the Safe* methods, and closes when the handler returns.
    /// Cancel only raises IsProgressCancel for the handler to stop at, and the dialog then closes
    /// with Cancel.
    /// </summary>
    public partial class Progress : Form
    {
        public delegate void UpdateStep(object sender, object userObject);

        public event UpdateStep OnUpdateStep;

        private volatile bool isProgressCancel;

        public Progress(string caption, string text)
        {
            InitializeComponent();
            Text = caption;
            textLabel.Text = text;
        }

        public ProgressBar ProgressLine
        {
            get { return progressBar; }
        }

        /// <summary>
        /// What the step handler works on; it may put its result here.
        /// </summary>
        public object UserObject { get; set; }

        public bool ShowCancelButton
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        public bool IsProgressCancel
        {
            get { return isProgressCancel; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Task.Run(() =>
            {
                if (OnUpdateStep != null)
                    OnUpdateStep(this, UserObject);
            }).ContinueWith(task =>
            {
                DialogResult = isProgressCancel ? DialogResult.Cancel : DialogResult.OK;
                // A failed step is not lost: it is thrown again on the window's thread.
                if (task.IsFaulted)
                    throw task.Exception.InnerException;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            isProgressCancel = true;
            cancelButton.Enabled = false;
        }

        public static void SafeUpdateMaximum(Progress progress, int maximum)
        {
            if (progress.progressBar.InvokeRequired)
                progress.progressBar.Invoke(new OnUpdateProgressMaximumCallback(UpdateMaximum), progress.progressBar, maximum);
            else
                UpdateMaximum(progress.progressBar, maximum);
        }

        public static void SafeUpdateText(Progress progress, string text)
        {
            if (progress.InvokeRequired)
                progress.Invoke(new OnUpdateProgressTextCallback(UpdateText), progress, text);
            else
                UpdateText(progress, text);
        }

        public static void SafeUpdateStep(Progress progress, int step)
        {
            if (progress.progressBar.InvokeRequired)
                progress.progressBar.Invoke(new OnUpdateStateCallback(UpdateState), progress.progressBar, step);
            else
                UpdateState(progress.progressBar, step);
        }

        private static void UpdateMaximum(ProgressBar progressBar, int maximum)
        {
            progressBar.Maximum = maximum;
        }

        private static void UpdateText(Progress progress, string text)
        {
            progress.textLabel.Text = text;
        }

        private static void UpdateState(ProgressBar progressBar, int step)
        {
            progressBar.Value = step;
        }
    }
}
