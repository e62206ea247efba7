using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Files control: for the media plans of a period, the spots' files and whether each is on
    /// disk.
    /// </summary>
    public partial class SetPeriodFilesControl : Form
    {
        private readonly MediaPlannerControl component;
        private DataTable files;

        public SetPeriodFilesControl(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            beginDatePicker.Value = DateTime.Today;
            endDatePicker.Value = DateTime.Today;
        }

        private void checkButton_Click(object sender, EventArgs e)
        {
            using (new HourGlassCursor())
            {
                files = component.DataAccessor.GetFilesControl(beginDatePicker.Value, endDatePicker.Value);
                files.Columns.Add("file_exists", typeof(bool));
                foreach (DataRow row in files.Rows)
                {
                    string fileName = row.IsNull("ph_filename") ? string.Empty : ((string)row["ph_filename"]).Trim();
                    row["file_exists"] = fileName.Length > 0 && File.Exists(fileName);
                }
                filesGrid.DataSource = files;
                ApplyFilter();
            }
        }

        private void missingOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            if (files != null)
                files.DefaultView.RowFilter = missingOnlyCheckBox.Checked ? "file_exists = false" : string.Empty;
        }
    }
}
