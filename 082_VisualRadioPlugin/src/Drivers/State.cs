namespace VisualRadioPlugin.Drivers
{
    /// <summary>
    /// None is zero, so an unknown power state is the default.
    /// </summary>
    public enum State
    {
        None,
        On,
        Off,

        // The Panasonic driver's name of a camera that is off (in standby).
        Standby = Off
    }
}
