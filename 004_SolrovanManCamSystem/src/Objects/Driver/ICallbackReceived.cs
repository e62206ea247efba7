namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Receives the result of a command a camera driver ran.
    /// </summary>
    public interface ICallbackReceived
    {
        void CallbackReceivedData(CmdResult cmdResult);
    }
}
