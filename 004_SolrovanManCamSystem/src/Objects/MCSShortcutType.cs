namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Kind of a hot-key shortcut, stored as its number: a built-in one or one that picks a device.
    /// </summary>
    public enum MCSShortcutType
    {
        Default,
        Device
    }
}
