namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// The attribute filters: by an attribute's value text (String) or by the value's id (Integer).
    /// </summary>
    public enum FilteredAttributes
    {
        String,
        Integer,
    }
}
