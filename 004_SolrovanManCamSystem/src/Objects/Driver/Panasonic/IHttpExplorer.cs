using System;

namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    /// <summary>
    /// Sends one command to the camera's HTTP interface and gives back the reply text ("" when
    /// there is none).
    /// </summary>
    public interface IHttpExplorer : IDisposable
    {
        string SendSyncCommand(string cmd);
    }
}
