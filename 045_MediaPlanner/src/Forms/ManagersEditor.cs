using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Checks the owners of a media plan among the managers; MediaPlannerEntityHelper fills and
    /// reads the list.
    /// </summary>
    public partial class ManagersEditor : Form
    {
        public ManagersEditor()
        {
            InitializeComponent();
        }
    }
}
