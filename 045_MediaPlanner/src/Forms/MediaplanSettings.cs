using System;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The viewing grid's settings: days shown, split by hour, cascade selection and background
    /// colour from the spot attribute; OK stores them with the planner's settings.
    /// </summary>
    public partial class MediaplanSettings : Form
    {
        private readonly MediaPlannerControl component;

        public MediaplanSettings(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            var settings = component.Settings;
            daysNumericUpDown.Value = Math.Min(Math.Max(settings.MediaPlanDefaultPeriodView, 1), 31);
            splitGridByHourCheckBox.Checked = settings.SplitGridByHour;
            cascadeSelectionCheckBox.Checked = settings.CascadeMediaplanSelection;
            backgroundFromAttributeCheckBox.Checked = settings.BackgroundColorFromAttribute;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var settings = component.Settings;
            settings.MediaPlanDefaultPeriodView = (int)daysNumericUpDown.Value;
            settings.SplitGridByHour = splitGridByHourCheckBox.Checked;
            settings.CascadeMediaplanSelection = cascadeSelectionCheckBox.Checked;
            settings.BackgroundColorFromAttribute = backgroundFromAttributeCheckBox.Checked;
            settings.Save(component.DataAccessor, component.SettingsNode);
            DialogResult = DialogResult.OK;
        }
    }
}
