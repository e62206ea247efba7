/*
 * Holds three directory paths as JSON-serializable settings. Because of MemberSerialization.OptIn,
 * only the members marked JsonProperty are read and written, under the camel-case names given.
 * Each setter skips a value equal to the current one, and otherwise stores it and calls
 * OnPropertyChanged from BaseNotifier.
 */
using CommonUtils;
using Newtonsoft.Json;

namespace PodCasts.Settings.Models.Common
{
    /// <summary>
    /// Общие параметры
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class CommonSettings : BaseNotifier
    {
        private string _defaultRecordDirectory;
        /// <summary>
        /// Директория по умолчанию для сохранения видео файлов
        /// </summary>
        [JsonProperty(PropertyName = "defaultRecordDirectory")]
        public string DefaultRecordDirectory
        {
            get { return _defaultRecordDirectory; }
            set
            {
                // String equality here is ordinal and case-sensitive, so "D:\Rec" replacing
                // "d:\rec" counts as a change and notifies. Setting null over null returns without
                // notifying.
                if (value == _defaultRecordDirectory)
                {
                    return;
                }
                _defaultRecordDirectory = value;
                // Called only after the field is updated, so a handler that reads the property
                // gets the new value.
                OnPropertyChanged();
            }
        }

        private string _sourceArchiveDirectory;
        /// <summary>
        /// Директория с файлами для напольнения контента 
        /// </summary>
        [JsonProperty(PropertyName = "sourceArchiveDirectory")]
        public string SourceArchiveDirectory
        {
            get { return _sourceArchiveDirectory; }
            set
            {
                // Same equality guard as above; repeated assignments of an unchanged path raise no
                // event.
                if (value == _sourceArchiveDirectory)
                {
                    return;
                }
                _sourceArchiveDirectory = value;
                OnPropertyChanged();
            }
        }

        private string _defaultRenderDirectory;
        /// <summary>
        /// Директория по умолчанию для рендеринга видео файлов
        /// </summary>
        [JsonProperty(PropertyName = "defaultRenderDirectory")]
        public string DefaultRenderDirectory
        {
            get { return _defaultRenderDirectory; }
            set
            {
                if (value == _defaultRenderDirectory)
                {
                    return;
                }
                // Stored as given; the path is not checked for existence or normalized.
                _defaultRenderDirectory = value;
                OnPropertyChanged();
            }
        }
    }
}
