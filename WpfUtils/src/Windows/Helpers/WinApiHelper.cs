using System;
using System.Runtime.InteropServices;

namespace WpfUtils.Windows.Helpers
{
    /// <summary>
    /// Win32 calls the windows need.
    /// </summary>
    public static class WinApiHelper
    {
        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hwnd, bool enable);
    }
}
