/*
 * Exposes a WPF window's native handle where Windows Forms APIs expect an IWin32Window.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace ValueRemoteSource.Client.Helpers
{
	class Wpf32Window : System.Windows.Forms.IWin32Window
	{
		public Wpf32Window(Window wpfWindow)
		{
			// The handle is read once here; it is IntPtr.Zero if the window has none yet.
			Handle = new WindowInteropHelper(wpfWindow).Handle;
		}

		public IntPtr Handle { get; private set;}
	}
}
