namespace MdbHistoryBrowser.ViewModels.Filters
{
    /// <summary>
    /// The conditions are the names of the string methods the text filter calls (Equals, Contains,
    /// StartsWith, EndsWith); Not and IgnoreCase are options.
    /// </summary>
    public enum TextFilterEnum
    {
        Equals,
        Contains,
        StartsWith,
        EndsWith,
        Not,
        IgnoreCase,
    }
}
