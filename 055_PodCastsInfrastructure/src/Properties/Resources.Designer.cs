namespace PodCasts.Infrastructure.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PodCasts.Infrastructure.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentCulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Access denied.
        /// </summary>
        public static string ACCESS_DENIED {
            get {
                return ResourceManager.GetString("ACCESS_DENIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancelled.
        /// </summary>
        public static string CANCELLED {
            get {
                return ResourceManager.GetString("CANCELLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not Online.
        /// </summary>
        public static string CANT_ONLINE {
            get {
                return ResourceManager.GetString("CANT_ONLINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can now close the tab or window..
        /// </summary>
        public static string ClosePageResponseBody {
            get {
                return ResourceManager.GetString("ClosePageResponseBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This is demo edition.
        /// </summary>
        public static string DEMO {
            get {
                return ResourceManager.GetString("DEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Client Failed to timecode storage.
        /// </summary>
        public static string DST_STAMP_CLNT {
            get {
                return ResourceManager.GetString("DST_STAMP_CLNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Resolver Failed to timecode storage.
        /// </summary>
        public static string DST_STAMP_RSLV {
            get {
                return ResourceManager.GetString("DST_STAMP_RSLV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File already exists.
        /// </summary>
        public static string EXISTS {
            get {
                return ResourceManager.GetString("EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Media formats incompatible.
        /// </summary>
        public static string IMCOMP_FMT {
            get {
                return ResourceManager.GetString("IMCOMP_FMT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Metadata update.
        /// </summary>
        public static string METADATA_UPDATE {
            get {
                return ResourceManager.GetString("METADATA_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get archive profile.
        /// </summary>
        public static string NO_ARC_PROFILE {
            get {
                return ResourceManager.GetString("NO_ARC_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get broadcast profile.
        /// </summary>
        public static string NO_BRV_PROFILE {
            get {
                return ResourceManager.GetString("NO_BRV_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No error.
        /// </summary>
        public static string NOERROR {
            get {
                return ResourceManager.GetString("NOERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Offline.
        /// </summary>
        public static string OFFLINE {
            get {
                return ResourceManager.GetString("OFFLINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to open stream.
        /// </summary>
        public static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Private.
        /// </summary>
        public static string Private {
            get {
                return ResourceManager.GetString("Private", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Public.
        /// </summary>
        public static string Public {
            get {
                return ResourceManager.GetString("Public", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t read.
        /// </summary>
        public static string READ {
            get {
                return ResourceManager.GetString("READ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancelled storage scan.
        /// </summary>
        public static string SCAN_CANCELLED {
            get {
                return ResourceManager.GetString("SCAN_CANCELLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to delete original media instance.
        /// </summary>
        public static string SRC_DELETE {
            get {
                return ResourceManager.GetString("SRC_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source contains no audio.
        /// </summary>
        public static string SRC_NOAUDIO {
            get {
                return ResourceManager.GetString("SRC_NOAUDIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source media format is not supported.
        /// </summary>
        public static string SRC_NOT_SUPP {
            get {
                return ResourceManager.GetString("SRC_NOT_SUPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source contains no video.
        /// </summary>
        public static string SRC_NOVIDEO {
            get {
                return ResourceManager.GetString("SRC_NOVIDEO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to find media streams.
        /// </summary>
        public static string SRC_RESOLVE {
            get {
                return ResourceManager.GetString("SRC_RESOLVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source media file does not have stamps.
        /// </summary>
        public static string SRC_STAMP {
            get {
                return ResourceManager.GetString("SRC_STAMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Storage is overflow.
        /// </summary>
        public static string SRC_STORAGE {
            get {
                return ResourceManager.GetString("SRC_STORAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to start writing.
        /// </summary>
        public static string START_WRITE {
            get {
                return ResourceManager.GetString("START_WRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown argumant to CPMedia FE.
        /// </summary>
        public static string UNK_ARGUMENT {
            get {
                return ResourceManager.GetString("UNK_ARGUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown media format type.
        /// </summary>
        public static string UNK_MIME_TYPE {
            get {
                return ResourceManager.GetString("UNK_MIME_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown error.
        /// </summary>
        public static string UNKNOWN {
            get {
                return ResourceManager.GetString("UNKNOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unlisted.
        /// </summary>
        public static string Unlisted {
            get {
                return ResourceManager.GetString("Unlisted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t write.
        /// </summary>
        public static string WRITE {
            get {
                return ResourceManager.GetString("WRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to create media writer.
        /// </summary>
        public static string WRITER {
            get {
                return ResourceManager.GetString("WRITER", resourceCulture);
            }
        }
    }
}
