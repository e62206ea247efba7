namespace D3API.Common
{
    /// <summary>
    /// A settings object shown in a settings dialog; SettingsObject is the wrapper that implements it.
    /// </summary>
    public interface ISettingsObject
    {
        object Settings { get; set; }
    }
}
