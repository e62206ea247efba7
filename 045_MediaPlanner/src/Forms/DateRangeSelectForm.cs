using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for a period: the first and the last day, both included.
    /// </summary>
    public partial class DateRangeSelectForm : Form
    {
        public DateRangeSelectForm()
        {
            InitializeComponent();
            beginDateTimePicker.Value = DateTime.Today;
            endDateTimePicker.Value = DateTime.Today;
        }

        public DateTime Begin
        {
            get { return beginDateTimePicker.Value; }
        }

        public DateTime End
        {
            get { return endDateTimePicker.Value; }
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            // The end never stays before the begin.
            if (beginDateTimePicker.Value > endDateTimePicker.Value)
                endDateTimePicker.Value = beginDateTimePicker.Value;
        }
    }
}
