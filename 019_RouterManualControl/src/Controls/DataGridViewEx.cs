using System.Windows.Forms;

namespace RouterManualControl.Controls
{
    /// <summary>
    /// The pin grids of the manual control window; drawn double-buffered, since the UI timer
    /// refreshes their rows while the matrix changes.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
            DoubleBuffered = true;
        }
    }
}
