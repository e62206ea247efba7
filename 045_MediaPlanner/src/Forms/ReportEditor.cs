using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for the name of a custom report: not empty, and not the name of another of the
    /// report templates.
    /// </summary>
    public partial class ReportEditor : Form
    {
        private readonly string currentName;
        private readonly IList<ReportTemplate> reportTemplates;

        public ReportEditor(IList<ReportTemplate> reportTemplates)
            : this(null, reportTemplates)
        {
        }

        public ReportEditor(string name, IList<ReportTemplate> reportTemplates)
        {
            InitializeComponent();
            currentName = name;
            this.reportTemplates = reportTemplates;
            nameTextBox.Text = name;
        }

        public string ReportName
        {
            get { return nameTextBox.Text.Trim(); }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ReportName))
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ReportName != currentName && reportTemplates.Any(x => x.Name == ReportName))
            {
                MessageBox.Show(Properties.Resources.Str_ReportWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
