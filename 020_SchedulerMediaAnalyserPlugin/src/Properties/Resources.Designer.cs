namespace SchedulerMediaAnalyser.Plugin.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   (Properties/Resources.resx: the part's titles, the texts of the check result and its icon.)
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SchedulerMediaAnalyser.Plugin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap AudioFile {
            get {
                object obj = ResourceManager.GetObject("AudioFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality control is completed: no defects found.
        /// </summary>
        internal static string AudioControlIsCompleted {
            get {
                return ResourceManager.GetString("AudioControlIsCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality control is completed: defects found.
        /// </summary>
        internal static string AudioControlWithError {
            get {
                return ResourceManager.GetString("AudioControlWithError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The audio has been modified since the last audio quality control.
        /// </summary>
        internal static string AudioHasModified {
            get {
                return ResourceManager.GetString("AudioHasModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality control.
        /// </summary>
        internal static string AudioQualityControl {
            get {
                return ResourceManager.GetString("AudioQualityControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checks the audio of media items in the chosen categories for defects.
        /// </summary>
        internal static string AudioQualityControlDescription {
            get {
                return ResourceManager.GetString("AudioQualityControlDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AudioQualityControlResult.
        /// </summary>
        internal static string AudioQualityControlResult {
            get {
                return ResourceManager.GetString("AudioQualityControlResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality.
        /// </summary>
        internal static string AudioQualityPage {
            get {
                return ResourceManager.GetString("AudioQualityPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality control.
        /// </summary>
        internal static string ComponentTitle {
            get {
                return ResourceManager.GetString("ComponentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        internal static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string HelpUri {
            get {
                return ResourceManager.GetString("HelpUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio quality control.
        /// </summary>
        internal static string TestPassed {
            get {
                return ResourceManager.GetString("TestPassed", resourceCulture);
            }
        }
    }
}
