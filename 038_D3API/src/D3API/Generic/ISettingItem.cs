namespace D3API.Generic
{
    /// <summary>
    /// One item of a SettingItemCollection: parsed from and written to one line of text
    /// (ToString); FromVid marks items that came from the config and are not saved.
    /// </summary>
    public interface ISettingItem
    {
        bool FromVid { get; set; }
        void Parse(string value);
        ISettingItem Clone();
    }
}
