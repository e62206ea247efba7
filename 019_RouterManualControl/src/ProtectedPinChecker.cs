/*
 * Asks the user to confirm before commutations reach protected destination pins. Each check first
 * tests whether any protected pin is involved. Only then does it collect the pin names, one per
 * line, and show an OK/Cancel message box, returning false on Cancel and true on OK or when no pin
 * is protected. The variants differ in where the pins come from: commutation arguments, a preset's
 * commutation list, or the stored presets named by a macro.
 */
using MatrixTypes;
using System.Windows.Forms;
using Solrovan.Sys;

namespace RouterManualControl
{
	public class ProtectedPinChecker
	{
		private ProtectedPinChecker()
		{
		}
		
		/// <summary>
		/// Looks the id up among destination pins; an unknown id counts as unprotected.
		/// </summary>
		public static bool CheckProtectedPin(IMatrixControl matrix, string matrixPinId)
		{
			MatrixPin pin = matrix.FindPin(matrixPinId, InputType.DstPin);
			if (pin == null)
			{
				return false;
			}
		    return pin.PinProtected;
		}
		
		public static bool CheckProtectedPinInCommutation(IMatrixControl matrix, System.Collections.Generic.List<MatrixMixArgs> commutationArgs)
		{
			// Uses the protection flag carried by each argument's OutputPin rather than looking
			// the pin up in the matrix.
			if (commutationArgs.Exists(delegate(MatrixMixArgs x) {return x.OutputPin.PinProtected;}))
			{
				System.Text.StringBuilder pinList = new System.Text.StringBuilder("\r\n\r\n");
				foreach(MatrixMixArgs cmdArgs in commutationArgs)
				{
					if (cmdArgs.OutputPin.PinProtected)
					{
						pinList.AppendFormat("{0}\r\n", cmdArgs.OutputPin.UserName);
					}
				}
				pinList.Append("\r\n");
				if (DialogResult.Cancel == MessageBox.Show(string.Format(Properties.Resources.BlockedPinExists, pinList), Properties.Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return false;
				}
			}
			return true;
		}
		
		public static bool CheckProtectedPinInPreset(IMatrixControl matrix, PresetItem presetItem)
		{
			// Checks each output by looking its id up in the matrix through CheckProtectedPin.
			if (presetItem.CommutationList.Exists(delegate(Commutation x) {return CheckProtectedPin(matrix, x.OutputPin.Id);}))
			{
				System.Text.StringBuilder pinList = new System.Text.StringBuilder("\r\n\r\n");
				foreach(Commutation comm in presetItem.CommutationList)
				{
					MatrixPin pin = matrix.FindPin(comm.OutputPin.Id, InputType.DstPin);
					if (pin == null)
					{
						// Missing pins are logged and skipped while building the name list.
						DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", string.Format("CheckProtectedPin. Output pin with is {0} don`t exists", comm.OutputPin.Id), EVT_LOG_TYPE.EVTLOG_TYPE_EVENT);
						continue;
					}
					if (pin.PinProtected)
					{
						pinList.AppendFormat("{0}\r\n", pin.UserName);
					}
				}
				pinList.Append("\r\n");
				if (DialogResult.Cancel == MessageBox.Show(string.Format(Properties.Resources.BlockedPinsInPresetExists, pinList), Properties.Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return false;
				}
			}
			
			return true;
		}
		
		public static bool CheckProtectedPinInMacros(IMatrixControl matrix, MacrosItem macrosItem)
		{
			bool exists = false;
			foreach (PresetItem item in macrosItem.Presets)
			{
				// Uses the preset with the same Id stored in the matrix's PresetManager rather
				// than the macro's own copy, and skips presets not found there. The loop stops at
				// the first preset with a protected pin.
				PresetItem matrixItem = matrix.PresetManager.Items.Find(delegate(ICustomItem x) {return x.Id == item.Id;}) as PresetItem;
				if (matrixItem != null)
				{
					exists = matrixItem.CommutationList.Exists(delegate(Commutation x) {return CheckProtectedPin(matrix, x.OutputPin.Id);});
					if (exists)
					{
						break;
					}
				}
			}
			
			if (exists)
			{				
				System.Text.StringBuilder pinList = new System.Text.StringBuilder("\r\n\r\n");
				// The name list covers all presets, so a pin used by several commutations appears
				// once per use.
				foreach (PresetItem item in macrosItem.Presets)
				{
					PresetItem matrixItem = matrix.PresetManager.Items.Find(delegate(ICustomItem x) {return x.Id == item.Id;}) as PresetItem;
					if (matrixItem != null)
					{
						foreach(Commutation comm in matrixItem.CommutationList)
						{
							MatrixPin pin = matrix.FindPin(comm.OutputPin.Id, InputType.DstPin);
							if (pin != null && pin.PinProtected)
							{
								pinList.AppendFormat("{0}\r\n", pin.UserName);
							}
						}
					}
				}
				pinList.Append("\r\n");
				if (DialogResult.Cancel == MessageBox.Show(string.Format(Properties.Resources.BlockedPinsInMacroExists, pinList), Properties.Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return false;
				}
			}
			
			return true;
		}
	}
}
