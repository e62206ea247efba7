namespace VisualRadioPlugin.Drivers
{
    /// <summary>
    /// None is zero, so an unknown power state is the default.
    /// </summary>
    public enum State
    {
        None,
        On,
        Off
    }
}
