using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for a name; the caller's OnCheckString handler may refuse it, and the dialog then
    /// stays open.
    /// </summary>
    public partial class EditStringItemForm : Form
    {
        public event CheckString OnCheckString;

        public EditStringItemForm()
        {
            InitializeComponent();
        }

        public EditStringItemForm(string name)
        {
            InitializeComponent();
            nameTextBox.Text = name;
        }

        /// <summary>
        /// The object the name belongs to, handed to the check.
        /// </summary>
        public object ParentObject { get; set; }

        public string StringName
        {
            get { return nameTextBox.Text.Trim(); }
            set { nameTextBox.Text = value; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (OnCheckString != null && !OnCheckString(ParentObject, StringName))
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
