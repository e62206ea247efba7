namespace MdbHistoryBrowser.ViewModels.Filters
{
    public enum ComboBoxFilterEnum
    {
        Equal,
        Not,
    }
}
