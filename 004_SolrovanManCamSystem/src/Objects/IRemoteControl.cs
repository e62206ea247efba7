namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A remote control panel that hot-key shortcuts act on.
    /// </summary>
    public interface IRemoteControl
    {
        void ChangeMode(bool automaticMode);

        void ChangeRemoteMode(bool remoteMode);

        void TitrateCurrentCamera();

        void SetActiveDevice(string deviceName);

        void CallShortcutEvent(MCSShortcut shortcut);
    }
}
