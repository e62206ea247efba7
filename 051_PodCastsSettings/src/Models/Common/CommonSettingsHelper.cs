using PodCasts.Settings.Properties;
using System;
using System.Windows;
using System.Windows.Interop;
using WinForms = System.Windows.Forms;

namespace PodCasts.Settings.Models.Common
{

    /// <summary>
    /// Вспомогательный класс
    /// </summary>
    public static class CommonSettingsHelper
    {
        /// <summary>
        /// Выбрать директорию
        /// </summary>
        /// <param name="window">Окно владелец</param>
        /// <param name="selected_path">  текущая директория</param>
        /// <returns>путь к директории</returns>
        public static string SelectDirectory(Window window, string selected_path = "")
        {
            //get window
            WinForms.NativeWindow win = new WinForms.NativeWindow();
            // The WPF window handle is wrapped so the WinForms dialog can use it as its owner and
            // stay modal over that window.
            win.AssignHandle(new WindowInteropHelper(window).Handle);
            // set up parameters for browser
            WinForms.FolderBrowserDialog folder_browser_dialog = new WinForms.FolderBrowserDialog();
            //стартовый каталог
            folder_browser_dialog.SelectedPath = selected_path;
            // SelectedPath starts the browser at the current folder; an empty string leaves the
            // browser at its default position.
            folder_browser_dialog.Description = Resources.SelectDirectory;
            //кнопка создания новой папки
            folder_browser_dialog.ShowNewFolderButton = true;
            //корневая папка
            folder_browser_dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            //select file
            using (var folder_browser = folder_browser_dialog)
            {
                // Any result other than OK, including closing the dialog, falls through to the
                // original path.
                if (folder_browser.ShowDialog(win) == WinForms.DialogResult.OK)
                    return folder_browser.SelectedPath;
            }

            // Cancel returns the starting path, not null, so callers can assign the result back
            // without checking it.
            return selected_path;
        }
    }
}
