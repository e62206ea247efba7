namespace MdbHistoryBrowser.ViewModels.Filters
{
    public enum DataFilterEnum
    {
        Before,
        After,
        Between,
        Not,
    }
}
