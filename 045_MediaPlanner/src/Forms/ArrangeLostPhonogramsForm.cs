using System;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks what becomes of spots whose block is gone from the schedule. Opened for a media plan
    /// (a network given) only the way is asked; from the menu also the schedule and the period.
    /// </summary>
    public partial class ArrangeLostPhonogramsForm : Form
    {
        private readonly MediaPlannerControl component;

        public ArrangeLostPhonogramsForm(MediaPlannerControl component, int? networkId)
        {
            InitializeComponent();
            this.component = component;
            if (networkId.HasValue)
            {
                foreach (Control control in new Control[] { networkLabel, networkComboBox, scheduleLabel, scheduleComboBox, periodLabel, beginDatePicker, endDatePicker })
                    control.Visible = false;
                return;
            }
            networkComboBox.DataSource = component.DataAccessor.GetNetworks();
            beginDatePicker.Value = DateTime.Today;
            endDatePicker.Value = DateTime.Today;
        }

        /// <summary>
        /// The way chosen; unknown while none is.
        /// </summary>
        public PhonogramArrangeType ArrangeType
        {
            get
            {
                if (doNothingRadioButton.Checked)
                    return PhonogramArrangeType.DoNothig;
                if (deleteRadioButton.Checked)
                    return PhonogramArrangeType.Delete;
                if (moveNearestRadioButton.Checked)
                    return PhonogramArrangeType.MoveNearest;
                if (moveForwardRadioButton.Checked)
                    return PhonogramArrangeType.MoveForward;
                return PhonogramArrangeType.unknown;
            }
        }

        public Schedule CurrentSchedule
        {
            get { return (Schedule)scheduleComboBox.SelectedItem; }
        }

        public DateTime Begin
        {
            get { return beginDatePicker.Value; }
        }

        public DateTime End
        {
            get { return endDatePicker.Value; }
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var network = (Network)networkComboBox.SelectedItem;
            if (network != null)
                scheduleComboBox.DataSource = component.DataAccessor.GetSchedulesByNetwork(network);
        }
    }
}
