using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Lists the windows with unsaved changes and asks whether to save them: Yes, No or Cancel.
    /// </summary>
    public partial class SaveChangesDialog : Form
    {
        public SaveChangesDialog()
        {
            InitializeComponent();
        }

        public string Question
        {
            get { return questionLabel.Text; }
            set { questionLabel.Text = value; }
        }

        public object DataSource
        {
            get { return itemsListBox.DataSource; }
            set { itemsListBox.DataSource = value; }
        }

        public string ItemDisplayMember
        {
            get { return itemsListBox.DisplayMember; }
            set { itemsListBox.DisplayMember = value; }
        }
    }
}
