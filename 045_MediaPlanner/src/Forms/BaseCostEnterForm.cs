using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for the base cost that the selected cells of a tariff scale take.
    /// </summary>
    public partial class BaseCostEnterForm : Form
    {
        public BaseCostEnterForm()
        {
            InitializeComponent();
        }

        public decimal Value
        {
            get { return valueNumericUpDown.Value; }
        }
    }
}
