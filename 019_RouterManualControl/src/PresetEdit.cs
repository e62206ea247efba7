using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.Properties;

namespace RouterManualControl
{
    /// <summary>
    /// Edits a preset: its name and its routings (an output and the input it gets, or a break of
    /// the output). Apply checks the name, writes the edit into the preset and asks to save it;
    /// the dialog closes once the matrix has it.
    /// </summary>
    public class PresetEdit : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly PresetItem presetItem;
        private readonly List<Commutation> commutations = new List<Commutation>();
        private readonly IAcyncResult asyncResult = new AcyncResult();
        private readonly TextBox nameBox = new TextBox();
        private readonly ListBox commutationList = new ListBox();
        private readonly ComboBox outputBox = new ComboBox();
        private readonly ComboBox inputBox = new ComboBox();

        public event CheckPresetName OnCheckPresetName;
        public event TryToSavePreset OnTryToSavePreset;

        public PresetEdit(IMatrixControl matrix, PresetItem item)
        {
            matrixCtrl = matrix;
            presetItem = item;
            foreach (Commutation commutation in item.CommutationList)
                commutations.Add((Commutation)commutation.Clone());

            Text = Resources.Preset;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 380);

            nameBox.Name = "NameBox";
            nameBox.Location = new Point(12, 12);
            nameBox.Size = new Size(396, 20);
            nameBox.Text = item.UserName;

            outputBox.Name = "OutputBox";
            outputBox.Location = new Point(12, 44);
            outputBox.Size = new Size(160, 21);
            inputBox.Name = "InputBox";
            inputBox.Location = new Point(178, 44);
            inputBox.Size = new Size(160, 21);
            foreach (ComboBox box in new[] { outputBox, inputBox })
            {
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.DisplayMember = "UserName";
            }
            foreach (MatrixPin pin in matrix.GetOutputPins())
                outputBox.Items.Add(pin);
            inputBox.Items.Add(new FakeMatrixPin(string.Empty, Resources.Reset));
            foreach (MatrixPin pin in matrix.GetInputPins())
                inputBox.Items.Add(pin);

            Button add = new Button { Name = "AddCommutationButton", Text = "+", Location = new Point(344, 43), Size = new Size(30, 23) };
            add.Click += AddButton_Click;
            Button remove = new Button { Name = "RemoveCommutationButton", Text = "-", Location = new Point(378, 43), Size = new Size(30, 23) };
            remove.Click += RemoveButton_Click;

            commutationList.Name = "CommutationList";
            commutationList.Location = new Point(12, 74);
            commutationList.Size = new Size(396, 264);
            commutationList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Button apply = new Button { Name = "OKButton", Text = "OK", Location = new Point(252, 347), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            apply.Click += ApplyButton_Click;
            Button cancel = new Button { Name = "CancelBtn", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 347), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { nameBox, outputBox, inputBox, add, remove, commutationList, apply, cancel });
            CancelButton = cancel;

            asyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            UpdateCommutationList();
        }

        private string PinName(MatrixPin pin, InputType type)
        {
            if (pin == null || string.IsNullOrEmpty(pin.Id))
                return Resources.Reset;
            MatrixPin matrixPin = matrixCtrl.FindPin(pin.Id, type);
            return matrixPin != null ? matrixPin.UserName : pin.Id;
        }

        private void UpdateCommutationList()
        {
            commutationList.Items.Clear();
            foreach (Commutation commutation in commutations)
                commutationList.Items.Add(string.Format("{0} <- {1}",
                    PinName(commutation.OutputPin, InputType.Output),
                    commutation.Action == MixAction.SmartBreak ? Resources.Reset : PinName(commutation.InputPin, InputType.Input)));
        }

        /// <summary>
        /// One routing per output: a new one for an output replaces the old.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            MatrixPin output = outputBox.SelectedItem as MatrixPin;
            if (output == null)
            {
                MessageBox.Show(Resources.RequestToSelectOutput, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MatrixPin input = inputBox.SelectedItem as MatrixPin;
            if (input == null)
            {
                MessageBox.Show(Resources.RequestToSelectInput, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool reset = input is FakeMatrixPin;
            commutations.RemoveAll(x => x.OutputPin != null && x.OutputPin.Id == output.Id);
            Commutation commutation = new Commutation();
            commutation.OutputPin = (MatrixPin)output.Clone();
            commutation.InputPin = reset ? new MatrixPin() : (MatrixPin)input.Clone();
            commutation.Action = reset ? MixAction.SmartBreak : MixAction.Connect;
            commutations.Add(commutation);
            UpdateCommutationList();
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            int index = commutationList.SelectedIndex;
            if (index < 0 || index >= commutations.Count)
                return;
            commutations.RemoveAt(index);
            UpdateCommutationList();
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            string name = nameBox.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Resources.RequestToSpecifyPresetName, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PresetItem checkItem = (PresetItem)presetItem.Clone();
            checkItem.UserName = name;
            if (OnCheckPresetName != null && OnCheckPresetName(checkItem))
            {
                MessageBox.Show(Resources.PresetWithNameExists, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            presetItem.UserName = name;
            presetItem.CommutationList.Clear();
            presetItem.CommutationList.AddRange(commutations);
            if (OnTryToSavePreset != null)
                OnTryToSavePreset(this, presetItem, asyncResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            if (result is SuccessResult)
                DialogResult = DialogResult.OK;
        }
    }
}
