namespace Solrovan.Plugins
{
    /// <summary>
    /// A window the host places in its own: parent_hwnd is the host's window (handle or control).
    /// </summary>
    public interface IWindow
    {
        bool CreateChildWnd(object parent_hwnd);
        void SetWindowPosSize(int x, int y, int cx, int cy);
        void DestroyWindow();
    }
}
