using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Edits a discount used by a media plan: its value, within the discount's bounds, and
    /// whether it applies. Without the right to edit, the value is shown but not changed.
    /// </summary>
    public partial class EditUsedDiscountForm : Form
    {
        public EditUsedDiscountForm(double value, double minValue, double maxValue, bool enabled, bool canEdit)
        {
            InitializeComponent();
            valueNumericUpDown.Minimum = (decimal)minValue;
            valueNumericUpDown.Maximum = (decimal)maxValue;
            valueNumericUpDown.Value = Math.Min(Math.Max((decimal)value, valueNumericUpDown.Minimum), valueNumericUpDown.Maximum);
            valueNumericUpDown.Enabled = canEdit;
            enabledCheckBox.Checked = enabled;
        }

        public double Value
        {
            get { return (double)valueNumericUpDown.Value; }
        }

        public bool DiscountEnabled
        {
            get { return enabledCheckBox.Checked; }
        }
    }
}
