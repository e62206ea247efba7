namespace MdbHistoryBrowser
{
    /// <summary>
    /// The browser's name as its log entries give it.
    /// </summary>
    internal static class Client
    {
        public const string Title = "MdbHistoryBrowser";
    }
}
