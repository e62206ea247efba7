using Solrovan.Practices.Prism.Extender;

namespace MdbHistoryBrowser.ViewModels
{
    /// <summary>
    /// The browser's data contract namespace, which its filters are saved under.
    /// </summary>
    public static class MdbHistoryBrowserViewModel
    {
        public const string Namespace = Constants.DefaultNameSpace;
    }
}
