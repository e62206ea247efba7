using System.Windows.Forms;

namespace Solrovan.Plugins
{
	partial class EditTimerInfo
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tableLayoutPanel = new TableLayoutPanel();
			txtTimerID = new TextBox();
			txtDescription = new TextBox();
			txtValueName = new TextBox();
			txtValueServerAddress = new TextBox();
			numStartPos = new NumericUpDown();
			numStopPos = new NumericUpDown();
			chkAutoreset = new CheckBox();
			txtIndAddress = new TextBox();
			txtIndID = new TextBox();
			txtDuGPIAddress = new TextBox();
			txtDuGPICOMName = new TextBox();
			numDuGPIBitNum = new NumericUpDown();
			chkDuGPIBitVal = new CheckBox();
			chkStopTimerByPassive = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			foreach (var num in new[] { numStartPos, numStopPos })
			{
				num.DecimalPlaces = 2;
				num.Minimum = -1000000;
				num.Maximum = 1000000;
			}
			numDuGPIBitNum.Maximum = 64;
			chkAutoreset.Text = "Autoreset";
			chkDuGPIBitVal.Text = "GPI bit value is 1";
			chkStopTimerByPassive.Text = "Stop timer by passive";
			txtTimerID.Name = "txtTimerID";
			txtDescription.Name = "txtDescription";
			txtValueName.Name = "txtValueName";

			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			AddRow("Timer ID", txtTimerID);
			AddRow("Description", txtDescription);
			AddRow("Value name", txtValueName);
			AddRow("Value server address", txtValueServerAddress);
			AddRow("Start position, s", numStartPos);
			AddRow("Stop position, s", numStopPos);
			AddRow("", chkAutoreset);
			AddRow("Indicator address", txtIndAddress);
			AddRow("Indicator ID", txtIndID);
			AddRow("GPI device address", txtDuGPIAddress);
			AddRow("GPI COM name", txtDuGPICOMName);
			AddRow("GPI bit number", numDuGPIBitNum);
			AddRow("", chkDuGPIBitVal);
			AddRow("", chkStopTimerByPassive);

			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 35 };
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(420, 450);
			Controls.Add(tableLayoutPanel);
			Controls.Add(buttons);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "EditTimerInfo";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Timer";
			FormClosing += EditTimerInfo_FormClosing;
			ResumeLayout(false);
		}

		private void AddRow(string label, Control control)
		{
			control.Dock = DockStyle.Fill;
			tableLayoutPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			tableLayoutPanel.Controls.Add(control);
		}

		private TableLayoutPanel tableLayoutPanel;
		private TextBox txtTimerID;
		private TextBox txtDescription;
		private TextBox txtValueName;
		private TextBox txtValueServerAddress;
		private NumericUpDown numStartPos;
		private NumericUpDown numStopPos;
		private CheckBox chkAutoreset;
		private TextBox txtIndAddress;
		private TextBox txtIndID;
		private TextBox txtDuGPIAddress;
		private TextBox txtDuGPICOMName;
		private NumericUpDown numDuGPIBitNum;
		private CheckBox chkDuGPIBitVal;
		private CheckBox chkStopTimerByPassive;
		private Button btnOK;
		private Button btnCancel;
	}
}
