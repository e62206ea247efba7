namespace Solrovan.Plugins
{
    /// <summary>
    /// A plug-in shown as a window; the host asks before it closes it.
    /// </summary>
    public interface IWindowPlugin : IWindow
    {
        bool CanDestroyWindow();
    }
}
