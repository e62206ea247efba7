using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks the user for the value of a report variable that its parameters do not supply.
    /// </summary>
    public partial class InputValueForm : Form
    {
        public InputValueForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title of the variable asked for.
        /// </summary>
        public string SetCaption
        {
            set { captionLabel.Text = value; }
        }

        /// <summary>
        /// Shows the dialog and gives the value typed; cancelled, the value is empty.
        /// </summary>
        public string GetValue
        {
            get { return ShowDialog() == DialogResult.OK ? valueTextBox.Text : string.Empty; }
        }
    }
}
