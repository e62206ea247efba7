using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Edits the comment of a media plan.
    /// </summary>
    public partial class EditCommentForm : Form
    {
        public EditCommentForm()
        {
            InitializeComponent();
        }

        public string CommentText
        {
            get { return commentTextBox.Text; }
            set { commentTextBox.Text = value; }
        }
    }
}
