/*
 * Dialog that edits one indicator's name, matrix pin and appearance. Appearance changes are made
 * on a cloned settings object. Save validates the name and the selected pin, then writes the name,
 * the pin and that settings object back to the indicator data and returns OK.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Solrovan;
using D3API.Common.Forms;

namespace RouterManualControl.Layout
{
    public partial class IndicatorSettings : Form
    {
        IIndicatorData indicatorData;
        IIndicatorSettings indicatorSettings;
        IMatrixControl matrixCtrl;

        public IndicatorSettings(IMatrixControl matrix, IIndicatorData indicator)
        {
            InitializeComponent();
            matrixCtrl = matrix;
            indicatorData = indicator;
            indicatorSettings = (IIndicatorSettings)indicatorData.IndicatorSettings.Clone();

            IndicatorNameTextBox.Text = indicatorData.UserName;

            // Each radio button carries the pin type it lists, which OnCheckedChanged reads back.
            InputsRadioButton.Tag = MatrixTypes.InputType.Input;
            OutputsRadioButton.Tag = MatrixTypes.InputType.Output;

            InputPinComboBox.DisplayMember = "UserName";
            InputPinComboBox.ValueMember = "Id";

            // Checking a radio button raises OnCheckedChanged, which fills the combo box, so this
            // must come before selecting the current pin.
            if (indicatorData.Pin.InputType == MatrixTypes.InputType.Input)
            {
                InputsRadioButton.Checked = true;
            }
            else
            {
                OutputsRadioButton.Checked = true;
            }

            // Selects the indicator's current pin if the freshly filled list holds it.
            InputPinComboBox.SelectedItem = indicatorData.Pin;

            UpdateDisignLabel();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The trimmed name is checked first and is written to the indicator before the pin is
            // checked.
            string name = IndicatorNameTextBox.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Properties.Resources.RequestToSpecifyIndicatorName,
                    Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            indicatorData.UserName = name;

            MatrixTypes.MatrixPin pin = (MatrixTypes.MatrixPin)InputPinComboBox.SelectedItem;
            if (pin == null)
            {
                MessageBox.Show(Properties.Resources.RequestToSelectInput,
                    Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            indicatorData.Pin = pin;
            indicatorData.IndicatorSettings = this.indicatorSettings;
            DialogResult = DialogResult.OK;
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radBtn = sender as RadioButton;
            if (radBtn == null)
            {
                return;
            }

            // Switching radio buttons also raises the event for the one being unchecked; only the
            // checked one refreshes the list.
            if (!radBtn.Checked)
            {
                return;
            }

            MatrixTypes.InputType itemsType = (MatrixTypes.InputType)radBtn.Tag;
            List<MatrixTypes.MatrixPin> pins = (itemsType == MatrixTypes.InputType.Input)
                ? matrixCtrl.GetInputPins() : matrixCtrl.GetOutputPins();
            RefreshComboBox(pins);
        }

        private void RefreshComboBox(List<MatrixTypes.MatrixPin> pins)
        {
            // Clearing the old pins also clears the selection, so the user must pick a pin from
            // the new list before Save accepts it.
            InputPinComboBox.Items.Clear();

            foreach (MatrixTypes.MatrixPin item in pins)
            {
                this.InputPinComboBox.Items.Add(item);
            }
        }

        private void DesignBtn_Click(object sender, EventArgs e)
        {
            List<D3API.Common.ISettingsObject> settingsObjects = new List<D3API.Common.ISettingsObject>();
            // Edits a further clone, so a cancelled editor leaves the working settings unchanged.
            // Only on OK is the font passed through FontChecker with its MaxPixelSize limit and
            // the clone adopted.
            IIndicatorSettings settings = (IIndicatorSettings)indicatorSettings.Clone();
            settingsObjects.Add(new D3API.Common.SettingsObject(
                Properties.Resources.ButtonSetting_Indicator_DisplayName,
                settings,
                D3API.Common.SettingsObjectStates.Common));

            MultiplyPropertyEditor propeditor = new MultiplyPropertyEditor();
            propeditor.Text = Properties.Resources.IndicatorAppearanceEdit;
            propeditor.Tune(settingsObjects);
            if (DialogResult.Cancel == propeditor.ShowDialog())
            {
                return;
            }

            settings.TextFont = FontChecker.GetFontWithCheckForSize(settings.TextFont,
                FontChecker.MaxPixelSize);
            indicatorSettings = settings;
            UpdateDisignLabel();
        }

        private void UpdateDisignLabel()
        {
            // Shows the font family name and text colour, and draws the label in that colour as a
            // preview.
            DesignLabel.Text = String.Format(Properties.Resources.FontWithTextColor,
                indicatorSettings.TextFont.FontFamily.Name, indicatorSettings.TextColor.ToString());
            DesignLabel.ForeColor = indicatorSettings.TextColor;
        }
    }
}
