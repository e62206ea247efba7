/*
 * Raises the CallbackReceived event for each reported CmdResult; with no subscribers the result is
 * dropped.
 */
using System;

namespace VisualRadioPlugin.Drivers
{
	public class LocalCallBackReceiver : ICallbackReceived
	{
		public event EventHandler<CmdResult> CallbackReceived;
		public void CallbackReceivedData(CmdResult cmd_result)
		{
			CallbackReceived?.Invoke(this, cmd_result);
		}
	}
}
