namespace RouterManualControl
{
    /// <summary>
    /// Owns the router control settings.
    /// </summary>
    public interface IRouterSettingsManager
    {
        IRouterControlSettings Settings { get; }
        void Load();
        void Update();
        void Save();

        event SettingsUpdateEvent OnSettingsUpdateEvent;
    }
}
