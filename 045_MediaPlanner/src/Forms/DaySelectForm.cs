using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for one day.
    /// </summary>
    public partial class DaySelectForm : Form
    {
        public DaySelectForm()
        {
            InitializeComponent();
            dayDateTimePicker.Value = DateTime.Today;
        }

        public DateTime Day
        {
            get { return dayDateTimePicker.Value.Date; }
        }
    }
}
