namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// The kind of a value in a history group, in the order the detail tree shows them.
    /// </summary>
    public enum PhHistoryType
    {
        Fields,
        Properties,
        Attributes,
    }
}
