namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// The media item properties the filter offers: a history row of the property has the member's
    /// name as its Name. NameValue (any name with a value) comes last, after a separator.
    /// </summary>
    public enum FilteredProperties
    {
        Name,
        FileName,
        Type,
        Artists,
        Authors,
        Categories,
        Vocal,
        NameValue,
    }
}
