using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks how many hours a media plan stays reserved; without a term it is Int32.MaxValue,
    /// which the reservation check never expires.
    /// </summary>
    public partial class Reservation : Form
    {
        public Reservation()
        {
            InitializeComponent();
        }

        public int ReservationTerm
        {
            get { return unlimitedCheckBox.Checked ? Int32.MaxValue : (int)termNumericUpDown.Value; }
        }

        private void unlimitedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            termNumericUpDown.Enabled = !unlimitedCheckBox.Checked;
        }
    }
}
