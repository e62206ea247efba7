using System.Windows.Forms;
using RouterManualControl.Properties;

namespace RouterManualControl
{
    /// <summary>
    /// Passes a request's result to the dialog waiting for it; a failure is shown to the user
    /// first.
    /// </summary>
    public class AcyncResult : IAcyncResult
    {
        public event AcyncResultEvent OnAcyncResultEvent;

        public void ShowResult(object result)
        {
            ErrorResult error = result as ErrorResult;
            if (error != null)
                MessageBox.Show(error.Text, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (OnAcyncResultEvent != null)
                OnAcyncResultEvent(result);
        }
    }
}
