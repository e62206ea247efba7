namespace MdbHistoryBrowser.ViewModels.Filters
{
    public enum IntFilterEnum
    {
        LessThan,
        Equal,
        GreaterThan,
        Not,
    }
}
