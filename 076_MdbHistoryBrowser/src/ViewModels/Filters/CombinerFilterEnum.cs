namespace MdbHistoryBrowser.ViewModels.Filters
{
    public enum CombinerFilterEnum
    {
        And,
        Or,
    }
}
