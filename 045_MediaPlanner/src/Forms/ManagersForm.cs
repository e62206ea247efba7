using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Lists the managers: the users of the media planner's groups, with the groups they are in.
    /// Users and groups are kept by the host's administration, so the list is read only.
    /// </summary>
    public partial class ManagersForm : Form
    {
        public ManagersForm(MediaPlannerControl component)
        {
            InitializeComponent();
            component.DataAccessor.ClearUsersCache();
            managersGrid.DataSource = component.DataAccessor.GetUsers();
        }
    }
}
