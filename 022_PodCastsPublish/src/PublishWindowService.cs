/*
 * Opens at most one publish window for a chosen video file and tears it down either after user
 * confirmation or forcibly. Show checks the license and falls back to an open-file dialog rooted
 * at the configured record directory. It then builds the window with a view model that gets
 * ForceCloseWindow as its close callback, and hooks OnClosingWindow. A close started by the user
 * asks a question while the window is hidden; a close from Dispose or from the view model skips
 * the question. Both paths dispose the view model, unhook Closing, run the close action and clear
 * _window.
 */
using Solrovan.Sys;
using PodCasts.Infrastructure.Domain;
using PodCasts.Publish.Properties;
using PodCasts.Publish.ViewModels;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Publish
{
	public class PublishWindowService : IDisposable
	{
		private readonly IVideoEditor _videoEditor;
		private readonly Action _onOpenAction;
		private readonly Action _onCloseAction;

		private Window _window;

		public PublishWindowService(IVideoEditor video_editor, Action on_open_action = null, Action on_close_action = null)
		{
			_videoEditor = video_editor;
			_onOpenAction = on_open_action;
			_onCloseAction = on_close_action;
		}

		public void Dispose()
		{
			ForceCloseWindow();
		}

		private void ForceCloseWindow()
		{
			if (_window == null)
				return;

			BeforeClosing();
			_window.Close();
			AfterClosing();
		}

		private void BeforeClosing()
		{
			(_window.DataContext as IDisposable)?.Dispose();
			// The handler is removed before Close in ForceCloseWindow, so a forced close does not
			// ask the user.
			_window.Closing -= OnClosingWindow;
		}

		private void AfterClosing()
		{
			_onCloseAction?.Invoke();
			// Clearing the field lets Show tell a closed window from one the user chose to keep
			// open.
			_window = null;
		}

		private void OnClosingWindow(object sender, CancelEventArgs e)
		{
			using (new WindowHider(_window))
			{
				var accepted = MessageBoxHelper.AskToExecuteAction(Resources.PublishWindowCloseQuestion, () =>
				{
					BeforeClosing();
					AfterClosing();
				});

				// Declining cancels the close, and disposing the WindowHider makes the window
				// visible again.
				if (!accepted)
					e.Cancel = true;
			}
		}

		public void Show(string filename = null)
		{
			if (!HasLicense())
				return;

			const string filter = "", initial_dir = "";
			if (filename == null || !File.Exists(filename))
			{
				var recording_dir = Settings.ConfigRepository.Load()?.CommonSettings?.DefaultRecordDirectory;
				// The configured directory is used only when it is set and exists; otherwise the
				// dialog gets an empty string.
				string rec_dir = !string.IsNullOrEmpty(recording_dir) && Directory.Exists(recording_dir) ? recording_dir : string.Empty;
				filename = Settings.Models.Templates.VideoFileTypeHelper.SelectOpenFilename(null, null, rec_dir, initial_dir);
			}

			if (string.IsNullOrEmpty(filename))
				return;

			// An open window is closed with the user's question; if the user keeps it, none opens.
			_window?.Close();
			if (_window != null)
				return;

			_window = new Views.PublishWindow
			{
				Title = Resources.PodCastsPublish,
				DataContext = new PublishWindowViewModel(filename, _videoEditor, ForceCloseWindow)
			};

			_onOpenAction?.Invoke();
			_window.Closing += OnClosingWindow;

			// The window still opens when no video editor exists; the only effect is a logged
			// warning.
			if (!_videoEditor.Exists)
				PluginLog.LogWarning(Resources.VideoEditingIsNotAvailable);

			_window.Show();
		}

		public bool HasLicense()
		{
			const string licence = "component:PodCasts.Settings.ExtenderPlugin";
			const string allowAllLicence = "AllowAllPlugins";

			// The license is refused only when both checks return 0, so either one being nonzero
			// is enough.
			if (Configuration.CheckLicense(licence) == 0 && Configuration.CheckLicense(allowAllLicence) == 0)
			{
				PluginLog.LogError("PublishWindowService: No License");
				return false;
			}

			return true;
		}
	}
}
