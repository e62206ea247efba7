namespace Solrovan.Plugins.AnnounceComposerIntegration.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Solrovan.Plugins.AnnounceComposerIntegration.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddAnnounce {
            get {
                return ResourceManager.GetString("AddAnnounce", resourceCulture);
            }
        }
        
        internal static string Alert {
            get {
                return ResourceManager.GetString("Alert", resourceCulture);
            }
        }
        
        internal static string AnnounceText {
            get {
                return ResourceManager.GetString("AnnounceText", resourceCulture);
            }
        }
        
        internal static string BlockDeleted {
            get {
                return ResourceManager.GetString("BlockDeleted", resourceCulture);
            }
        }
        
        internal static byte[] ComposerTemplate {
            get {
                return ((byte[])(ResourceManager.GetObject("ComposerTemplate", resourceCulture)));
            }
        }
        
        internal static string DescAddAnnounce {
            get {
                return ResourceManager.GetString("DescAddAnnounce", resourceCulture);
            }
        }
        
        internal static string DescExportToComposer {
            get {
                return ResourceManager.GetString("DescExportToComposer", resourceCulture);
            }
        }
        
        internal static string ElementDeleted {
            get {
                return ResourceManager.GetString("ElementDeleted", resourceCulture);
            }
        }
        
        internal static string ExportToComposer {
            get {
                return ResourceManager.GetString("ExportToComposer", resourceCulture);
            }
        }
    }
}
