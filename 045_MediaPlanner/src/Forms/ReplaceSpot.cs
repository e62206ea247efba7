using System;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Chooses whether a spot of a multi-local media plan plays as the federal spot or as a
    /// local one in a schedule. The local spot starts as a copy of the federal one and is edited
    /// here; the caller saves the spot with its replacements.
    /// </summary>
    public partial class ReplaceSpot : Form
    {
        private readonly MediaPlannerControl component;
        private readonly Phonogram phonogram;
        private readonly Schedule schedule;
        private ReplacementSpot replacement;

        public ReplaceSpot(MediaPlannerControl component, Phonogram phonogram, Schedule schedule)
        {
            InitializeComponent();
            this.component = component;
            this.phonogram = phonogram;
            this.schedule = schedule;
            spotLabel.Text = phonogram.Text;
            scheduleLabel.Text = schedule.Name;
            replacement = phonogram.SubstSpots.Find(x => x.ScheduleId == schedule.Id);
            localRadioButton.Checked = replacement != null && replacement.LocalSpotUsed;
            editLocalButton.Enabled = localRadioButton.Checked;
        }

        private void localRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            editLocalButton.Enabled = localRadioButton.Checked;
        }

        /// <summary>
        /// The replacement of the schedule, made from a copy of the federal spot the first time.
        /// </summary>
        private ReplacementSpot GetReplacement()
        {
            if (replacement == null)
            {
                var localSpot = phonogram.DeepClone();
                localSpot.SubstSpots.Clear();
                replacement = new ReplacementSpot { ScheduleId = schedule.Id, SpotId = phonogram.Id, Spot = localSpot };
                phonogram.SubstSpots.Add(replacement);
            }
            return replacement;
        }

        private void editLocalButton_Click(object sender, EventArgs e)
        {
            PhonogramInput.Edit(component, GetReplacement().Spot, this);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (localRadioButton.Checked)
                GetReplacement().LocalSpotUsed = true;
            else if (replacement != null)
                replacement.LocalSpotUsed = false;
            DialogResult = DialogResult.OK;
        }
    }
}
