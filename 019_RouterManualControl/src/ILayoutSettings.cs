using Solrovan;

namespace RouterManualControl
{
    /// <summary>
    /// A saved piece of window layout (sizes, splitters, columns), stored with its type name.
    /// </summary>
    public interface ILayoutSettings
    {
        string Id { get; set; }
        string SettingType { get; }
        void Load(IValueContainer container);
        void Save(IValueContainer container);
    }
}
