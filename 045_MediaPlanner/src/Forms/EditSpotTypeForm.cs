using System;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Edits a spot type: its name and the template it follows. The caller's OnCheckString
    /// handler may refuse the name, and the dialog then stays open.
    /// </summary>
    public partial class EditSpotTypeForm : Form
    {
        public event CheckString OnCheckString;

        public EditSpotTypeForm(SpotType spotType)
        {
            InitializeComponent();
            templateComboBox.Items.AddRange(new object[] { SpotType.ShowSpot, SpotType.SponsoringSpot, SpotType.DirectInclusionSpot, SpotType.CustomSpot });
            templateComboBox.SelectedItem = spotType;
        }

        /// <summary>
        /// The spot type being edited, handed to the check.
        /// </summary>
        public object ParentObject { get; set; }

        public string StringName
        {
            get { return nameTextBox.Text.Trim(); }
            set { nameTextBox.Text = value; }
        }

        public SpotType SpotType
        {
            get { return (SpotType)templateComboBox.SelectedItem; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (OnCheckString != null && !OnCheckString(ParentObject, StringName))
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
