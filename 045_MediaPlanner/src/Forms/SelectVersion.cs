using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks which version of a media plan to take: the manager's (0) or the traffic manager's (1).
    /// </summary>
    public partial class SelectVersion : Form
    {
        public SelectVersion()
        {
            InitializeComponent();
        }

        public int GetVersion()
        {
            return trafficManagerVersionRadioButton.Checked ? 1 : 0;
        }
    }
}
