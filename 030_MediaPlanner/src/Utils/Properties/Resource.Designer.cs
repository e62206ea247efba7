namespace Utils.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utils.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to Insert spot.
        /// </summary>
        public static string Str_SCSpotInsert {
            get {
                return ResourceManager.GetString("Str_SCSpotInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spot.
        /// </summary>
        public static string Str_SCSpotDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spots.
        /// </summary>
        public static string Str_SCSpotsDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotsDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace spots.
        /// </summary>
        public static string Str_SCSpotReplace {
            get {
                return ResourceManager.GetString("Str_SCSpotReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play spot.
        /// </summary>
        public static string Str_SCSpotPlay {
            get {
                return ResourceManager.GetString("Str_SCSpotPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as released.
        /// </summary>
        public static string Str_SCSpotAsExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsExitState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as not released.
        /// </summary>
        public static string Str_SCSpotAsUnExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnExitState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as common.
        /// </summary>
        public static string Str_SCSpotAsCommonState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsCommonState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as bonus.
        /// </summary>
        public static string Str_SCSpotAsBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsBonused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmark spot as bonus.
        /// </summary>
        public static string Str_SCSpotAsUnBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnBonused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to all positions in the hour.
        /// </summary>
        public static string Str_SCSpotToAllPositionInHour {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to all positions in the day.
        /// </summary>
        public static string Str_SCSpotToAllPositionInDay {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the first position.
        /// </summary>
        public static string Str_SCSpotToFirstPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToFirstPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the second position.
        /// </summary>
        public static string Str_SCSpotToSecondPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToSecondPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the third position.
        /// </summary>
        public static string Str_SCSpotToThirdPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToThirdPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the last position.
        /// </summary>
        public static string Str_SCSpotToLastPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToLastPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 1.
        /// </summary>
        public static string Str_HorizontalViewType1 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 2.
        /// </summary>
        public static string Str_HorizontalViewType2 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 3.
        /// </summary>
        public static string Str_HorizontalViewType3 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 4.
        /// </summary>
        public static string Str_HorizontalViewType4 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all spots in the row.
        /// </summary>
        public static string Str_SelectAllHorizontalSpots {
            get {
                return ResourceManager.GetString("Str_SelectAllHorizontalSpots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show empty rows.
        /// </summary>
        public static string Str_ShowGridEmptyRows {
            get {
                return ResourceManager.GetString("Str_ShowGridEmptyRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show conflict rows.
        /// </summary>
        public static string Str_ShowGridConflictRows {
            get {
                return ResourceManager.GetString("Str_ShowGridConflictRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot first.
        /// </summary>
        public static string Str_InsertSpotFirst {
            get {
                return ResourceManager.GetString("Str_InsertSpotFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot second.
        /// </summary>
        public static string Str_InsertSpotSecond {
            get {
                return ResourceManager.GetString("Str_InsertSpotSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot third.
        /// </summary>
        public static string Str_InsertSpotThird {
            get {
                return ResourceManager.GetString("Str_InsertSpotThird", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot fourth.
        /// </summary>
        public static string Str_InsertSpotFourth {
            get {
                return ResourceManager.GetString("Str_InsertSpotFourth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot fifth.
        /// </summary>
        public static string Str_InsertSpotFifth {
            get {
                return ResourceManager.GetString("Str_InsertSpotFifth", resourceCulture);
            }
        }
    }
}
