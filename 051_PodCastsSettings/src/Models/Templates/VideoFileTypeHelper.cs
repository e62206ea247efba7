using Microsoft.Win32;
using PodCasts.Infrastructure.Domain;
using PodCasts.Settings.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PodCasts.Settings.Models.Templates
{
    /// <summary>
    /// Вспомогательный класс
    /// </summary>
    public static class VideoFileTypeHelper
    {
        /// <summary>
        /// Получить список расширений файлов без точки
        /// </summary>
        /// <returns>Получить список расширений файлов или пустой списк, если контейнеров не существует</returns>
        private static IEnumerable<string> GetExtensionsWithoutPeriod()
        {
            // Extensions come from the VideoContainer member names, lowercased, so renaming a
            // member changes the accepted extension and the filter text.
            return Enum.GetValues(typeof(VideoContainer)).Cast<VideoContainer>().
                Select(x => x.ToString()).Select(x => x.ToLowerInvariant());
        }

        /// <summary>
        /// Получить список расширений файлов с точкой
        /// </summary>
        /// <returns>Получить список расширений файлов или пустой списк, если контейнеров не существует</returns>
        private static IEnumerable<string> GetExtensionsWithPeriod()
        {
            // The leading period keeps a name that only ends in the same letters from matching,
            // and also anchors the EndsWith test on a real extension boundary.
            return GetExtensionsWithoutPeriod().Select(x => "." + x);
        }

        /// <summary>
        /// Существует ли расширение файла в известном списке
        /// </summary>
        /// <param name="filename">полный путь</param>
        /// <returns>true - существует, false - нет</returns>
        private static bool HasVideoFileExtension(string filename)
        {
            // Comparison ignores case, so "CLIP.MP4" passes even though the list is lowercase.
            return GetExtensionsWithPeriod().Any(ext => filename.EndsWith(ext, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Фильтр диалога сохранения файла
        /// </summary>
        /// <returns>запись для фильтра</returns>
        private static string GetFileDialogFilter()
        {
            // Each entry becomes a wildcard pattern, for example ".mp4" becomes "*.mp4".
            var as_all = GetExtensionsWithPeriod().Select(x => "*" + x).ToList();
            // The first filter pair lists every pattern at once, for example "All
            // files|*.mp4;*.avi", so it is the default selection in the dialog.
            var all_exts = "All files|" + string.Join(";", as_all);
            // Each extension then gets its own pair where the label and the pattern are the same
            // text, for example "*.mp4|*.mp4".
            var as_filter = as_all.Select(x => x + "|" + x);
            // The pairs are joined with "|" because the dialog expects alternating label and
            // pattern fields.
            return all_exts + "|" + string.Join("|", as_filter);
        }

        /// <summary>
        /// Открыть диалог выбора файла для загрузки с проверкой списка возможных расширений
        /// </summary>
        /// <param name="window">Окно владелец</param>
        /// <param name="title">Заголовок</param>
        /// <param name="initial_directory">Стартовая директория для диалога</param>
        /// <param name="filename">Стартовое имя файла</param>
        /// <returns>Выбранный файл или null, если была выполнена отмена или произошла ошибка</returns>
        public static string SelectOpenFilename(Window window, string title = null, string initial_directory = "", string filename = "")
        {
            //build dialog
            var dlg = GetOpenFileDialog(title, initial_directory, filename);
            //load
            bool? b = dlg.ShowDialog(window);
            // A null or false result means the user cancelled, so no warning is shown.
            if (!b.HasValue || b.Value == false)
            {
                return null;
            }
            //check
            if (HasVideoFileExtension(dlg.FileName))
            {
                // The dialog filter alone does not stop other extensions, because the user can
                // type any name, so the name is checked again here.
                return dlg.FileName;
            }
            //warning
            MessageBox.Show(window, Resources.WrongExtensionOfFile, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            // An unsupported extension is reported to the user and then treated like a cancel.
            return null;
        }

        /// <summary>
        /// Выберите имя файла для сохранения
        /// </summary>
        /// <param name="window">Окно владелец</param>
        /// <param name="title">Заголовок</param>
        /// <param name="initial_directory">Стартовая директория для диалога</param>
        /// <param name="filename">Стартовое имя файла</param>
        /// <returns>имя выбранного файлы или null, если была выполнена отмена или произошла ошибка</returns>
        public static string SelectSaveFilename(Window window, string title = null, string initial_directory = "", string filename = "")
        {
            //build dialog
            var dlg = GetSaveFileDialog(title, initial_directory, filename);
            //save
            bool? b = dlg.ShowDialog(window);
            if (!b.HasValue || b.Value == false)
            {
                // Cancel returns null, not the starting file name.
                return null;
            }
            //check
            if (HasVideoFileExtension(dlg.FileName))
            {
                // AddExtension appends the default extension only when the typed name has none, so
                // a name with another extension still reaches this check.
                return dlg.FileName;
            }
            //warning
            MessageBox.Show(window, Resources.WrongExtensionOfFile, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            return null;
        }

        /// <summary>
        /// Определить SaveFileDialog
        /// </summary>
        /// <param name="title">заголовок</param>
        /// <param name="initial_directory">начальная директория</param>
        /// <param name="filename">начальное имя файла</param>
        /// <returns>Объект диалога сохранения файла</returns>
        private static SaveFileDialog GetSaveFileDialog(string title = null, string initial_directory = "", string filename = "")
        {
            // With no title, the caller's null is passed to the dialog, unlike the open dialog,
            // which falls back to a resource string.
            var dlg = new SaveFileDialog
            {
                Title = title,
                InitialDirectory = initial_directory,
                FileName = filename,
                DefaultExt = GetExtensionsWithPeriod().FirstOrDefault() ?? string.Empty,
                AddExtension = true,
                OverwritePrompt = true,
                CheckPathExists = true,
                Filter = GetFileDialogFilter()
            };
            // The FirstOrDefault fallback to empty covers an enum with no members, in which case
            // no default extension is added.
            return dlg;
        }

        /// <summary>
        /// Определить OpenFileDialog
        /// </summary>
        /// <param name="title">заголовок</param>
        /// <param name="initial_directory">начальная директория</param>
        /// <param name="filename">начальное имя файла</param>
        /// <returns>Объект диалога открытия файла</returns>
        private static OpenFileDialog GetOpenFileDialog(string title = null, string initial_directory = "", string filename = "")
        {
            // CheckFileExists makes the dialog reject names that do not exist before this method
            // checks the extension.
            var dlg = new OpenFileDialog
            {
                Title = title ?? Resources.SelectFile,
                InitialDirectory = initial_directory,
                FileName = filename,
                Multiselect = false,
                DefaultExt = GetExtensionsWithPeriod().FirstOrDefault() ?? string.Empty,
                AddExtension = true,
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = GetFileDialogFilter()
            };
            return dlg;
        }
    }
}
