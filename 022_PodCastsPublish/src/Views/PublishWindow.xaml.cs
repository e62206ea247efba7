/*
 * Code-behind for the publish window. It hooks the native message loop and re-enables the window
 * whenever it receives a disable message, so it stays usable.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Publish.Views
{
	public partial class PublishWindow : Window
	{
		private const int WM_ENABLE = 0x0A;
		private bool _enableWindowInternal;

		public PublishWindow()
		{
			InitializeComponent();
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			(PresentationSource.FromVisual(this) as HwndSource)
				?.AddHook(WndProc);
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == WM_ENABLE)
			{
				var enable = wParam.ToInt32() != 0;
				// The flag skips the WM_ENABLE that its own EnableWindow call produces, which
				// prevents a re-enable loop.
				if (_enableWindowInternal)
				{
					_enableWindowInternal = false;
				}
				else if (!enable)
				{
					_enableWindowInternal = true;
					WinApiHelper.EnableWindow(hwnd, true);
				}
			}

			// It returns zero without setting handled, so WPF still processes every message.
			return IntPtr.Zero;
		}
	}
}
