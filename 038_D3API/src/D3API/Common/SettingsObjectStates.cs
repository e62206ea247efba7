namespace D3API.Common
{
    /// <summary>
    /// State of a SettingsObject in a settings dialog.
    /// </summary>
    public enum SettingsObjectStates
    {
        /// <summary>
        /// The object's settings are available.
        /// </summary>
        Present,
        /// <summary>
        /// The object's settings are hidden (unavailable).
        /// </summary>
        Absent,
        /// <summary>
        /// Invisible (redundant) settings.
        /// </summary>
        Invisible,
        Common
    }
}
