namespace PodCasts.Settings.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью таких средств, как ResGen или Visual Studio.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PodCasts.Settings.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   подстановки ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Добавление профиля публикации.
        /// </summary>
        public static string AddingPublishProfile {
            get {
                return ResourceManager.GetString("AddingPublishProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление шаблона видео.
        /// </summary>
        public static string AddingVideoTemplate {
            get {
                return ResourceManager.GetString("AddingVideoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Архивная папка исходных файлов.
        /// </summary>
        public static string ArchiveDirectoryOfSourceFilesDD {
            get {
                return ResourceManager.GetString("ArchiveDirectoryOfSourceFilesDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Битрейт аудио.
        /// </summary>
        public static string AudioBitRateDD {
            get {
                return ResourceManager.GetString("AudioBitRateDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Происходит соединение с браузером.
        /// </summary>
        public static string BrowserConnectionInProgress {
            get {
                return ResourceManager.GetString("BrowserConnectionInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете очистить путь к видео-ролику?.
        /// </summary>
        public static string CleanClipPathQuestion {
            get {
                return ResourceManager.GetString("CleanClipPathQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Видео-ролик внутри подкаста.
        /// </summary>
        public static string ClosingClipDD {
            get {
                return ResourceManager.GetString("ClosingClipDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие.
        /// </summary>
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позволяет публиковать подкасты на различные сервисы.
        /// </summary>
        public static string ComponentDescription {
            get {
                return ResourceManager.GetString("ComponentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки Подкастов.
        /// </summary>
        public static string ComponentTitle {
            get {
                return ResourceManager.GetString("ComponentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединиться.
        /// </summary>
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для получения доступных регионов предварительно осуществите соединение со своим аккаунтом..
        /// </summary>
        public static string ConnectToGetRegions {
            get {
                return ResourceManager.GetString("ConnectToGetRegions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория по умолчанию.
        /// </summary>
        public static string DefaultCategoryDD {
            get {
                return ResourceManager.GetString("DefaultCategoryDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка для запуска Pro Tools и сохранения сессии с записями.
        /// </summary>
        public static string DefaultRecordDirectoryDD {
            get {
                return ResourceManager.GetString("DefaultRecordDirectoryDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка сохранения готовых видеороликов.
        /// </summary>
        public static string DefaultRenderDestinationDirectoryDD {
            get {
                return ResourceManager.GetString("DefaultRenderDestinationDirectoryDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете удалить этот шаблон?.
        /// </summary>
        public static string DeleteTemplateQuestion {
            get {
                return ResourceManager.GetString("DeleteTemplateQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаленные данные нельзя будет восстановить!.
        /// </summary>
        public static string DeleteWarningUndoneAction {
            get {
                return ResourceManager.GetString("DeleteWarningUndoneAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string DescriptionDD {
            get {
                return ResourceManager.GetString("DescriptionDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование профиля публикации.
        /// </summary>
        public static string EditingPublishProfile {
            get {
                return ResourceManager.GetString("EditingPublishProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование шаблона видео.
        /// </summary>
        public static string EditingVideoTemplate {
            get {
                return ResourceManager.GetString("EditingVideoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при попытке соединения с Google OAuth 2.0.
        /// </summary>
        public static string ErrorConnectionToGoogleOAuth2 {
            get {
                return ResourceManager.GetString("ErrorConnectionToGoogleOAuth2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота кадров.
        /// </summary>
        public static string FrameRateDD {
            get {
                return ResourceManager.GetString("FrameRateDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string NameDD {
            get {
                return ResourceManager.GetString("NameDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый профиль.
        /// </summary>
        public static string NewProfile {
            get {
                return ResourceManager.GetString("NewProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый шаблон.
        /// </summary>
        public static string NewVideoTemplate {
            get {
                return ResourceManager.GetString("NewVideoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Видео-ролик в начале подкаста.
        /// </summary>
        public static string OpeningClipDD {
            get {
                return ResourceManager.GetString("OpeningClipDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция отменена из за возникновения таймаута. Проверьте соединение с Интернетом и попробуйте еще раз.
        /// </summary>
        public static string OperationCanceledDueToTimeout {
            get {
                return ResourceManager.GetString("OperationCanceledDueToTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В адресную строку браузера введен адрес страницы. Пройдите процесс авторизации.
        /// </summary>
        public static string PassAuthorizationInTheBrowser {
            get {
                return ResourceManager.GetString("PassAuthorizationInTheBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь до исполняемого файла видео редактора.
        /// </summary>
        public static string PathToVideoEditorDD {
            get {
                return ResourceManager.GetString("PathToVideoEditorDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь до исполняемого файла видео рендерера.
        /// </summary>
        public static string PathToVideoRendererDD {
            get {
                return ResourceManager.GetString("PathToVideoRendererDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили.
        /// </summary>
        public static string ProfilesDD {
            get {
                return ResourceManager.GetString("ProfilesDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки профиля.
        /// </summary>
        public static string ProfileSettingsDD {
            get {
                return ResourceManager.GetString("ProfileSettingsDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код региона.
        /// </summary>
        public static string RegionCodeDD {
            get {
                return ResourceManager.GetString("RegionCodeDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регион.
        /// </summary>
        public static string RegionDD {
            get {
                return ResourceManager.GetString("RegionDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение.
        /// </summary>
        public static string ResolutionDD {
            get {
                return ResourceManager.GetString("ResolutionDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку.
        /// </summary>
        public static string SelectDirectory {
            get {
                return ResourceManager.GetString("SelectDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите файл.
        /// </summary>
        public static string SelectFile {
            get {
                return ResourceManager.GetString("SelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение успешно установлено.
        /// </summary>
        public static string SuccessfulConnection {
            get {
                return ResourceManager.GetString("SuccessfulConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны.
        /// </summary>
        public static string TemplatesDD {
            get {
                return ResourceManager.GetString("TemplatesDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки шаблона.
        /// </summary>
        public static string TemplateSettingsDD {
            get {
                return ResourceManager.GetString("TemplateSettingsDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клип в конце подкаста.
        /// </summary>
        public static string ToEndDD {
            get {
                return ResourceManager.GetString("ToEndDD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны видео-кодирования.
        /// </summary>
        public static string VideoEncodingSetingsTemplates {
            get {
                return ResourceManager.GetString("VideoEncodingSetingsTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клипы по расписанию.
        /// </summary>
        public static string VideoTemplates {
            get {
                return ResourceManager.GetString("VideoTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное расширение файла.
        /// </summary>
        public static string WrongExtensionOfFile {
            get {
                return ResourceManager.GetString("WrongExtensionOfFile", resourceCulture);
            }
        }
    }
}
