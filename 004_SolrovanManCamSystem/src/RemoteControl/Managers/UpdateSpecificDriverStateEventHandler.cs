using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.RemoteControl.Managers
{
    /// <summary>
    /// The mixer driver confirmed a specific command (overlay, stream, record, emergency) with its state.
    /// </summary>
    public delegate void UpdateSpecificDriverStateEventHandler(string command_name, bool state);
}
