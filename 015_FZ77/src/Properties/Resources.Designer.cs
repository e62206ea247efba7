namespace FZ77.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   (Properties/Resources.resx: messages of the report and the default attribute names)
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FZ77.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The media database has no attribute "{0}": reported items are not marked.
        /// </summary>
        internal static string AttributeMissing {
            get {
                return ResourceManager.GetString("AttributeMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The audio log folder is not found.
        /// </summary>
        internal static string AudioLogFolderNotFound {
            get {
                return ResourceManager.GetString("AudioLogFolderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error converting "{0}": {1}.
        /// </summary>
        internal static string ConvertingError {
            get {
                return ResourceManager.GetString("ConvertingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creator.
        /// </summary>
        internal static string Creator {
            get {
                return ResourceManager.GetString("Creator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The creator attribute is empty.
        /// </summary>
        internal static string CreatorAttributIsEmpty {
            get {
                return ResourceManager.GetString("CreatorAttributIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element {0} is not found in the media database.
        /// </summary>
        internal static string ElementNotFound {
            get {
                return ResourceManager.GetString("ElementNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element "{0}" ({1}) has no audio stream.
        /// </summary>
        internal static string ElementStreamIsEmptyExceptionMessage {
            get {
                return ResourceManager.GetString("ElementStreamIsEmptyExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of an on-air recording that was not started, at {0}.
        /// </summary>
        internal static string EndOfUnstartedOnair {
            get {
                return ResourceManager.GetString("EndOfUnstartedOnair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file exceeds the disk size.
        /// </summary>
        internal static string ExceedsDiskSizeLimit {
            get {
                return ResourceManager.GetString("ExceedsDiskSizeLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The start of the interval must not be after its end.
        /// </summary>
        internal static string FromMustBeLessThanUntil {
            get {
                return ResourceManager.GetString("FromMustBeLessThanUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The audio log folder path must be a full path.
        /// </summary>
        internal static string InvalidAudioLogFolderPath {
            get {
                return ResourceManager.GetString("InvalidAudioLogFolderPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid bitrate.
        /// </summary>
        internal static string InvalidBitrate {
            get {
                return ResourceManager.GetString("InvalidBitrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The creator attribute must not begin or end with a blank.
        /// </summary>
        internal static string InvalidCreatorAttribute {
            get {
                return ResourceManager.GetString("InvalidCreatorAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The disk size must be at least 10 MB.
        /// </summary>
        internal static string InvalidDiskSize {
            get {
                return ResourceManager.GetString("InvalidDiskSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The on-air property must not begin or end with a blank.
        /// </summary>
        internal static string InvalidOnairProperty {
            get {
                return ResourceManager.GetString("InvalidOnairProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The output folder path must be a full path.
        /// </summary>
        internal static string InvalidOutputFolderPath {
            get {
                return ResourceManager.GetString("InvalidOutputFolderPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The submitted attribute must not begin or end with a blank.
        /// </summary>
        internal static string InvalidSubmittedAttribute {
            get {
                return ResourceManager.GetString("InvalidSubmittedAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template path must be a full path.
        /// </summary>
        internal static string InvalidTemplatePath {
            get {
                return ResourceManager.GetString("InvalidTemplatePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnAir.
        /// </summary>
        internal static string Onair {
            get {
                return ResourceManager.GetString("Onair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On-air recordings overlap at {0}.
        /// </summary>
        internal static string OnairOverlaping {
            get {
                return ResourceManager.GetString("OnairOverlaping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The on-air property is empty.
        /// </summary>
        internal static string OnairPropertyIsEmpty {
            get {
                return ResourceManager.GetString("OnairPropertyIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report complete in {0}.
        /// </summary>
        internal static string ProcessComplete {
            get {
                return ResourceManager.GetString("ProcessComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of schedule "{0}" started, output folder {1}.
        /// </summary>
        internal static string ProcessStart {
            get {
                return ResourceManager.GetString("ProcessStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Submitted.
        /// </summary>
        internal static string Submitted {
            get {
                return ResourceManager.GetString("Submitted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The submitted attribute is empty.
        /// </summary>
        internal static string SubmittedAttributeIsEmpty {
            get {
                return ResourceManager.GetString("SubmittedAttributeIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template file is not found.
        /// </summary>
        internal static string TemplateNotFound {
            get {
                return ResourceManager.GetString("TemplateNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
