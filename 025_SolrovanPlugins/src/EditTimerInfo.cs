using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Plugins.Properties;

namespace Solrovan.Plugins
{
	/// <summary>
	/// Edits one timer; OK is refused while the timer ID or value name is empty, or while another
	/// timer uses the same value name.
	/// </summary>
	public partial class EditTimerInfo : Form
	{
		/// <summary>
		/// All existing timers, used to reject a value name that another timer already uses.
		/// </summary>
		private TimerInfo[] Items;
		private TimerInfo Source;

		public EditTimerInfo(TimerInfo[] items, TimerInfo source)
		{
			InitializeComponent();
			Items = items;
			Source = source;
			if (source == null)
			{
				chkStopTimerByPassive.Checked = true;
				return;
			}
			txtTimerID.Text = source.TimerID;
			txtDescription.Text = source.Description;
			txtValueName.Text = source.ValueName;
			txtValueServerAddress.Text = source.ValueServerAddress;
			numStartPos.Value = Convert.ToDecimal(source.StartPos);
			numStopPos.Value = Convert.ToDecimal(source.StopPos);
			chkAutoreset.Checked = source.Autoreset;
			txtIndAddress.Text = source.IndAddress;
			txtIndID.Text = source.IndID;
			txtDuGPIAddress.Text = source.DuGPIAddress;
			txtDuGPICOMName.Text = source.DuGPI_COMName;
			numDuGPIBitNum.Value = source.DuGPIBitNum;
			chkDuGPIBitVal.Checked = source.DuGPIBitVal;
			chkStopTimerByPassive.Checked = source.StopTimerByPassive;
		}

		/// <summary>
		/// A new timer built from the trimmed control texts; empty texts become null.
		/// </summary>
		public TimerInfo Data
		{
			get
			{
				return new TimerInfo
				{
					TimerID = Text2Value(txtTimerID),
					Description = Text2Value(txtDescription),
					ValueName = Text2Value(txtValueName),
					ValueServerAddress = Text2Value(txtValueServerAddress),
					StartPos = Convert.ToSingle(numStartPos.Value),
					StopPos = Convert.ToSingle(numStopPos.Value),
					Autoreset = chkAutoreset.Checked,
					IndAddress = Text2Value(txtIndAddress),
					IndID = Text2Value(txtIndID),
					DuGPIAddress = Text2Value(txtDuGPIAddress),
					DuGPI_COMName = Text2Value(txtDuGPICOMName),
					DuGPIBitNum = Convert.ToInt32(numDuGPIBitNum.Value),
					DuGPIBitVal = chkDuGPIBitVal.Checked,
					StopTimerByPassive = chkStopTimerByPassive.Checked
				};
			}
		}

		private static string Text2Value(TextBox box)
		{
			string text = box.Text.Trim();
			return text.Length == 0 ? null : text;
		}

		private void EditTimerInfo_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.Cancel)
				return;
			TimerInfo item = Data;
			if (string.IsNullOrEmpty(item.TimerID) || string.IsNullOrEmpty(item.ValueName))
			{
				MessageBox.Show(Resources.msg_ParamsIsNotSet, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
				return;
			}
			if (Items == null)
				return;
			var same_item = Items.FirstOrDefault(n => n.ValueName == item.ValueName);
			if (same_item != null && same_item != Source)
			{
				MessageBox.Show(Resources.msg_ValueNameIsUsed, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}
	}
}
