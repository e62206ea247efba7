/*
 * Sends a command object and returns the reply as a string, either blocking or as a Task;
 * disposable.
 */
using System;
using System.Threading.Tasks;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    public interface IHttpExplorer : IDisposable
    {
        Task<string> SendCommandAsync(PanasonicCommand command);
        string SendCommand(PanasonicCommand command);
    }
}
