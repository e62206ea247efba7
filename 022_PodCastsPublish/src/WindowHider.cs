/*
 * Collapses a window for the lifetime of a using block and makes it visible again on disposal,
 * whatever its earlier visibility was.
 */
using System;
using System.Windows;

namespace PodCasts.Publish
{
	public sealed class WindowHider : IDisposable
	{
		private readonly Window _window;

		public WindowHider(Window window)
		{
			_window = window;
			_window.Visibility = Visibility.Collapsed;
		}

		public void Dispose()
		{
			_window.Visibility = Visibility.Visible;
		}
	}
}
