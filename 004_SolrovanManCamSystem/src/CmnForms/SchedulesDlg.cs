/*
 * Dialog that lists schedule folders in a drop-down and preselects the one whose id is passed in.
 * After the dialog closes, the caller reads the chosen Schedule back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan.AirSchedule;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CmnForms
{
    public partial class SchedulesDlg : Form
    {
        public SchedulesDlg(uint scheduleId)
        {
            InitializeComponent();

            this.UpdateSchedulesList(scheduleId);
        }

        void UpdateSchedulesList(uint scheduleId)
        {
            List<Schedule> schedules = new List<Schedule>();

            foreach ( IScheduleFolder folder in ScheduleManager.GetScheduleFolders(true) )
            {
                schedules.Add(new Schedule(folder));
            }

            // Binding is by property name: each Schedule is shown by its Name and matched by its
            // Id when SelectedValue is set.
            this.schedulesList.ValueMember   = "Id";
			this.schedulesList.DisplayMember = "Name";
			this.schedulesList.DataSource    = schedules;

			// With an empty list there is nothing to match, so preselection is skipped.
			if ( schedules.Count > 0 )
			{
			    this.schedulesList.SelectedValue = scheduleId;
			}
        }

        public Schedule GetSelectedSchedule()
        {
        	// Returns null when nothing is selected.
        	return (Schedule)this.schedulesList.SelectedItem;
        }
    }
}
