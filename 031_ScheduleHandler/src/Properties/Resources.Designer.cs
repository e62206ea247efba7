namespace ScheduleHandler.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ScheduleHandler.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block handler: ID/jingle substitution.
        /// </summary>
        internal static string ComponentName {
            get { return ResourceManager.GetString("ComponentName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replaces or removes the IDs and jingles of a schedule block by category maps.
        /// </summary>
        internal static string ComponentDescription {
            get { return ResourceManager.GetString("ComponentDescription", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replaces or removes the IDs and jingles of a schedule block by category maps (not licensed: read only).
        /// </summary>
        internal static string ComponentDescriptionReadonly {
            get { return ResourceManager.GetString("ComponentDescriptionReadonly", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to about:blank.
        /// </summary>
        internal static string url_Help {
            get { return ResourceManager.GetString("url_Help", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block handlers.
        /// </summary>
        internal static string Str_HandlersLabel {
            get { return ResourceManager.GetString("Str_HandlersLabel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ID/jingle substitution.
        /// </summary>
        internal static string Str_BlockHandlerDebugLog {
            get { return ResourceManager.GetString("Str_BlockHandlerDebugLog", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block handler settings: .
        /// </summary>
        internal static string Str_HandlerEditorDlgTitle {
            get { return ResourceManager.GetString("Str_HandlerEditorDlgTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Handler name:.
        /// </summary>
        internal static string Str_HandlerNameLabel {
            get { return ResourceManager.GetString("Str_HandlerNameLabel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap add {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add", resourceCulture); }
        }

        internal static System.Drawing.Bitmap change {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("change", resourceCulture); }
        }

        internal static System.Drawing.Bitmap remove {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save_preset {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_preset", resourceCulture); }
        }

        internal static System.Drawing.Bitmap select_preset {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("select_preset", resourceCulture); }
        }
    }
}
