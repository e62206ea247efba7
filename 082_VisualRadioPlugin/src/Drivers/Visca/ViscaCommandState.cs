namespace VisualRadioPlugin.Drivers.Visca
{
    /// <summary>
    /// Lifecycle states of a command; Undefined is 0 and is the default.
    /// </summary>
    public enum ViscaCommandState
    {
        Undefined,
        Accepted,
        Completed,
        Error
    }
}
