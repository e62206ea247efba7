/*
 * Contract for an object that receives a CmdResult through CallbackReceivedData.
 */
namespace VisualRadioPlugin.Drivers
{
    public interface ICallbackReceived
    {
        void CallbackReceivedData(CmdResult cmd_result);
    }
}
