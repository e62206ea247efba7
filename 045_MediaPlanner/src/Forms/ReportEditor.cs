using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class ReportEditor : Form
    {
        public ReportEditor(List<ReportTemplate> reportTemplates)
        {
            InitializeComponent();
        }

        public ReportEditor(string name, List<ReportTemplate> reportTemplates)
        {
            InitializeComponent();
        }
    }
}
