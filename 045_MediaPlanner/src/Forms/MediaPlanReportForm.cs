using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The parameters window of a media plan report or air certificate: the media plan (fixed
    /// when the report is made for one), period, version and the grid options, which the
    /// template's fields set first. The report's data come from MediaPlanReport.
    /// </summary>
    public partial class MediaPlanReportForm : Form, IReportParams, IDialogReportParams
    {
        private readonly MediaPlannerControl component;
        private MediaPlanReport mediaPlanReport;
        private Report windowReport;

        /// <summary>
        /// The window of a report from the menu: the media plan is chosen in it, from the plans
        /// read when the window is about to show.
        /// </summary>
        public MediaPlanReportForm(MediaPlannerControl component)
            : this(component, null, ReportTypes.MediaPlan)
        {
            mediaPlanComboBox.DisplayMember = "Name";
        }

        public MediaPlanReportForm(MediaPlannerControl component, MediaPlan mediaPlan, ReportTypes reportType)
        {
            InitializeComponent();
            this.component = component;
            Text = AvailableReports.GetReportByType(reportType).Name;
            versionComboBox.Items.AddRange(new object[] { Properties.Resources.Str_ManagerVersion, Properties.Resources.Str_TrafficManagerVersion });
            versionComboBox.SelectedIndex = 0;
            if (mediaPlan == null)
                return;
            mediaPlanComboBox.Items.Add(mediaPlan.Name);
            mediaPlanComboBox.SelectedIndex = 0;
            mediaPlanComboBox.Enabled = false;
            SetMediaPlan(mediaPlan);
        }

        public MediaPlanReport MediaPlanReport
        {
            get { return mediaPlanReport; }
        }

        public void SetVersion(int version)
        {
            mediaPlanReport.ChangeVersion(version);
            versionComboBox.SelectedIndex = version;
        }

        private void SetMediaPlan(MediaPlan mediaPlan)
        {
            using (new HourGlassCursor())
                mediaPlanReport = new MediaPlanReport(component, mediaPlan);
            mediaPlanReport.BeginDate = mediaPlan.BeginDate;
            mediaPlanReport.EndDate = mediaPlan.EndDate;
            beginDatePicker.Value = mediaPlan.BeginDate;
            endDatePicker.Value = mediaPlan.EndDate;
            if (windowReport != null)
                mediaPlanReport.UpdateWindowParams(windowReport);
            ShowOptions();
        }

        private void ShowOptions()
        {
            hideEmptyCellsCheckBox.Checked = mediaPlanReport.HideEmptyCells;
            hideEmptyRowsCheckBox.Checked = mediaPlanReport.HideEmptyRows;
            showDiscountsCheckBox.Checked = mediaPlanReport.ShowDiscounts;
            showOneMonthOnlyCheckBox.Checked = mediaPlanReport.ShowOneMonthOnly;
            showRollInfoCheckBox.Checked = mediaPlanReport.ShowRollInfo;
        }

        private void mediaPlanComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var mediaPlan = mediaPlanComboBox.SelectedItem as MediaPlan;
            if (mediaPlan != null && (mediaPlanReport == null || mediaPlanReport.Mediaplan.Id != mediaPlan.Id))
                SetMediaPlan(mediaPlan);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (mediaPlanReport == null)
                return;
            mediaPlanReport.BeginDate = beginDatePicker.Value.Date;
            mediaPlanReport.EndDate = endDatePicker.Value.Date;
            mediaPlanReport.ChangeVersion(versionComboBox.SelectedIndex);
            mediaPlanReport.HideEmptyCells = hideEmptyCellsCheckBox.Checked;
            mediaPlanReport.HideEmptyRows = hideEmptyRowsCheckBox.Checked;
            mediaPlanReport.ShowDiscounts = showDiscountsCheckBox.Checked;
            mediaPlanReport.ShowOneMonthOnly = showOneMonthOnlyCheckBox.Checked;
            mediaPlanReport.ShowRollInfo = showRollInfoCheckBox.Checked;
            DialogResult = DialogResult.OK;
        }

        public string GetValue(string key)
        {
            return mediaPlanReport.GetValue(key);
        }

        public Dictionary<string, System.Xml.XmlDocument> GetTable()
        {
            return mediaPlanReport.GetTable();
        }

        /// <summary>
        /// Called before the window shows: the plans to choose from are read again, and the
        /// template's fields set the grid options (kept for a media plan chosen later).
        /// </summary>
        public void UpdateWindowParams(Report report)
        {
            windowReport = report;
            if (mediaPlanComboBox.Enabled)
            {
                mediaPlanComboBox.Items.Clear();
                foreach (var mediaPlan in component.DataAccessor.GetMediaPlans())
                {
                    mediaPlanComboBox.Items.Add(mediaPlan);
                    if (mediaPlanReport != null && mediaPlanReport.Mediaplan.Id == mediaPlan.Id)
                        mediaPlanComboBox.SelectedItem = mediaPlan;
                }
            }
            if (mediaPlanReport == null)
                return;
            mediaPlanReport.UpdateWindowParams(report);
            ShowOptions();
        }

        public bool IsDevided
        {
            get { return mediaPlanReport.IsDevided; }
        }

        public string ReportName
        {
            get { return mediaPlanReport.ReportName; }
        }
    }
}
