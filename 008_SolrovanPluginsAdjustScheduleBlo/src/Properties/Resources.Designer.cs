namespace Solrovan.Plugins.AdjustScheduleBlockSizes.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("Solrovan.Plugins.AdjustScheduleBlockSizes.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust commercial block sizes.
        /// </summary>
        internal static string ComponentTitle {
            get { return ResourceManager.GetString("ComponentTitle", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fits the commercial blocks of the main schedule to the largest sizes planned at the same times in the batch schedules.
        /// </summary>
        internal static string ComponentDescription {
            get { return ResourceManager.GetString("ComponentDescription", resourceCulture); }
        }
    }
}
