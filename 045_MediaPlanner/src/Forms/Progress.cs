using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class Progress : Form
    {
        public delegate void UpdateStep(object sender, object userObject);

        public Progress(string caption, string text)
        {
            InitializeComponent();
        }
    }
}
