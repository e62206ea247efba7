namespace MediaIntegration.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MediaIntegration.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Agreed.
        /// </summary>
        public static string Agreed {
            get {
                return ResourceManager.GetString("Agreed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All blocks.
        /// </summary>
        public static string AllowedBlocks_All {
            get {
                return ResourceManager.GetString("AllowedBlocks_All", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All media.
        /// </summary>
        public static string AllowedBlocks_AllMedia {
            get {
                return ResourceManager.GetString("AllowedBlocks_AllMedia", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        public static string AllowedBlocks_Blocked {
            get {
                return ResourceManager.GetString("AllowedBlocks_Blocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only linked blocks.
        /// </summary>
        public static string AllowedBlocks_OnlyLinked {
            get {
                return ResourceManager.GetString("AllowedBlocks_OnlyLinked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Approved.
        /// </summary>
        public static string Approved {
            get {
                return ResourceManager.GetString("Approved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        public static string Blocked {
            get {
                return ResourceManager.GetString("Blocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change status from '{0}' to '{1}'.
        /// </summary>
        public static string ChangeStatusTooltipTemplate {
            get {
                return ResourceManager.GetString("ChangeStatusTooltipTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Closed.
        /// </summary>
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create media plan.
        /// </summary>
        public static string CreateMediaPlan {
            get {
                return ResourceManager.GetString("CreateMediaPlan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New API user.
        /// </summary>
        public static string DefaultApiUserName {
            get {
                return ResourceManager.GetString("DefaultApiUserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Input data errors:.
        /// </summary>
        public static string InputDataErrorsDD {
            get {
                return ResourceManager.GetString("InputDataErrorsDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media plan reserve interval limit, hours.
        /// </summary>
        public static string MediaPlanReserveIntervalLimit {
            get {
                return ResourceManager.GetString("MediaPlanReserveIntervalLimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media planning days limit.
        /// </summary>
        public static string MediaPlanningDaysLimit {
            get {
                return ResourceManager.GetString("MediaPlanningDaysLimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generate a new API key? The current key will stop working..
        /// </summary>
        public static string MessageChangeApiKey {
            get {
                return ResourceManager.GetString("MessageChangeApiKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changing the network removes the schedules and allowed blocks of the user. Continue?.
        /// </summary>
        public static string MessageChangeNetworkAndEmptySchedulesAndAllowedBlocks {
            get {
                return ResourceManager.GetString("MessageChangeNetworkAndEmptySchedulesAndAllowedBlocks", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete the API user?.
        /// </summary>
        public static string MessageDeleteApiUser {
            get {
                return ResourceManager.GetString("MessageDeleteApiUser", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete the schedule?.
        /// </summary>
        public static string MessageDeleteSchedule {
            get {
                return ResourceManager.GetString("MessageDeleteSchedule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error loading category data.
        /// </summary>
        public static string MessageErrorLoadCategoryData {
            get {
                return ResourceManager.GetString("MessageErrorLoadCategoryData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error loading data.
        /// </summary>
        public static string MessageErrorLoadData {
            get {
                return ResourceManager.GetString("MessageErrorLoadData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error saving data.
        /// </summary>
        public static string MessageErrorSaveData {
            get {
                return ResourceManager.GetString("MessageErrorSaveData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify media plan.
        /// </summary>
        public static string ModifyMediaPlan {
            get {
                return ResourceManager.GetString("ModifyMediaPlan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify media plan spots.
        /// </summary>
        public static string ModifyMediaPlanSpots {
            get {
                return ResourceManager.GetString("ModifyMediaPlanSpots", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network.
        /// </summary>
        public static string Network {
            get {
                return ResourceManager.GetString("Network", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A value must be selected:.
        /// </summary>
        public static string NextValueMustBeSelectedDD {
            get {
                return ResourceManager.GetString("NextValueMustBeSelectedDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On air.
        /// </summary>
        public static string OnAir {
            get {
                return ResourceManager.GetString("OnAir", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The phonogram category must be of type:.
        /// </summary>
        public static string PhonogramCategoryMustBeOfTypeDD {
            get {
                return ResourceManager.GetString("PhonogramCategoryMustBeOfTypeDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reserved.
        /// </summary>
        public static string Reserved {
            get {
                return ResourceManager.GetString("Reserved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedules:.
        /// </summary>
        public static string SchedulesDD {
            get {
                return ResourceManager.GetString("SchedulesDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fri.
        /// </summary>
        public static string day_Fri {
            get {
                return ResourceManager.GetString("day_Fri", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mon.
        /// </summary>
        public static string day_Mon {
            get {
                return ResourceManager.GetString("day_Mon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sat.
        /// </summary>
        public static string day_Sat {
            get {
                return ResourceManager.GetString("day_Sat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sun.
        /// </summary>
        public static string day_Sun {
            get {
                return ResourceManager.GetString("day_Sun", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thu.
        /// </summary>
        public static string day_Thu {
            get {
                return ResourceManager.GetString("day_Thu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tue.
        /// </summary>
        public static string day_Tue {
            get {
                return ResourceManager.GetString("day_Tue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wed.
        /// </summary>
        public static string day_Wed {
            get {
                return ResourceManager.GetString("day_Wed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Any day.
        /// </summary>
        public static string day_any {
            get {
                return ResourceManager.GetString("day_any", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1st week.
        /// </summary>
        public static string week_1st {
            get {
                return ResourceManager.GetString("week_1st", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 2nd week.
        /// </summary>
        public static string week_2nd {
            get {
                return ResourceManager.GetString("week_2nd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 3rd week.
        /// </summary>
        public static string week_3rd {
            get {
                return ResourceManager.GetString("week_3rd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 4th week.
        /// </summary>
        public static string week_4th {
            get {
                return ResourceManager.GetString("week_4th", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 5th week.
        /// </summary>
        public static string week_5th {
            get {
                return ResourceManager.GetString("week_5th", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Any week.
        /// </summary>
        public static string week_Any {
            get {
                return ResourceManager.GetString("week_Any", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Even week.
        /// </summary>
        public static string week_Even {
            get {
                return ResourceManager.GetString("week_Even", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Odd week.
        /// </summary>
        public static string week_Odd {
            get {
                return ResourceManager.GetString("week_Odd", resourceCulture);
            }
        }
    }
}
