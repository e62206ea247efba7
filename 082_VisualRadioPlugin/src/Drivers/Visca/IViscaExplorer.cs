using System;

namespace VisualRadioPlugin.Drivers.Visca
{
    /// <summary>
    /// Sends packets either synchronously, returning a ViscaResult, or asynchronously with no
    /// result; disposable.
    /// </summary>
    public interface IViscaExplorer : IDisposable
    {
        ViscaResult SendSyncCommand(ViscaPacket packet);

        void SendAsyncCommand(ViscaPacket packet);

        bool IsConnected();
    }
}
