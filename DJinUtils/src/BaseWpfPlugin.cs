using System;
using System.Windows.Controls;
using System.Windows.Interop;
using Solrovan.Plugins;

namespace DJinUtils
{
    /// <summary>
    /// Base of a host window plug-in whose window is a WPF view: the view from ViewFactory, with
    /// the view model ViewModelFactory makes for the plug-in's site as its DataContext, hosted in
    /// the host's window (a WinForms control, or a native window handle). Destroying the window
    /// disposes the view model.
    /// </summary>
    public abstract class BaseWpfPlugin : IBasePlugin, IWindowPlugin
    {
        private IPluginSite _site;
        private IDisposable _viewModel;
        private object _host;

        protected BaseWpfPlugin(string id, string title)
        {
            Id = id;
            Title = title;
        }

        public string Id { get; }

        public string Title { get; }

        protected abstract Func<UserControl> ViewFactory { get; }

        protected abstract Func<IPluginSite, IDisposable> ViewModelFactory { get; }

        public void SetSite(IPluginSite site)
        {
            _site = site;
        }

        public void Shutdown()
        {
            DestroyWindow();
            _site = null;
        }

        public bool CreateChildWnd(object parent_hwnd)
        {
            var view = ViewFactory();
            _viewModel = ViewModelFactory(_site);
            view.DataContext = _viewModel;

            if (parent_hwnd is System.Windows.Forms.Control control)
            {
                var element_host = new System.Windows.Forms.Integration.ElementHost { Child = view, Dock = System.Windows.Forms.DockStyle.Fill };
                control.Controls.Add(element_host);
                _host = element_host;
                return true;
            }

            if (parent_hwnd is IntPtr handle)
            {
                var source = new HwndSource(new HwndSourceParameters(Title) { ParentWindow = handle, WindowStyle = 0x40000000 | 0x10000000 }) { RootVisual = view };
                _host = source;
                return true;
            }

            return false;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            if (_host is System.Windows.Forms.Control control)
                control.SetBounds(x, y, cx, cy);
            else if (_host is HwndSource source)
                SetWindowPos(source.Handle, IntPtr.Zero, x, y, cx, cy, 0x0004);
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        public void DestroyWindow()
        {
            (_host as IDisposable)?.Dispose();
            _host = null;
            _viewModel?.Dispose();
            _viewModel = null;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr insert_after, int x, int y, int cx, int cy, uint flags);
    }
}
