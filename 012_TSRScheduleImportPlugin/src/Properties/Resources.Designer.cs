namespace TSRScheduleImportPlugin.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TSRScheduleImportPlugin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import TSR schedule.
        /// </summary>
        public static string ActionTitle {
            get { return ResourceManager.GetString("ActionTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Imports the commercial spots of a day from the TSR database into a schedule.
        /// </summary>
        public static string ActionDescription {
            get { return ResourceManager.GetString("ActionDescription", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TSR database connection string.
        /// </summary>
        public static string ImportTsrSchSettings_ConnectionString_Title {
            get { return ResourceManager.GetString("ImportTsrSchSettings_ConnectionString_Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Day (days from today).
        /// </summary>
        public static string ImportTsrSchSettings_DayOffset_Title {
            get { return ResourceManager.GetString("ImportTsrSchSettings_DayOffset_Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TSR schedule (station).
        /// </summary>
        public static string ImportTsrSchSettings_TsrScheduleId_Title {
            get { return ResourceManager.GetString("ImportTsrSchSettings_TsrScheduleId_Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule.
        /// </summary>
        public static string ImportTsrSchSettings_D2ScheduleId_Title {
            get { return ResourceManager.GetString("ImportTsrSchSettings_D2ScheduleId_Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block template.
        /// </summary>
        public static string ImportTsrSchSettings_BlockTemplateName_Title {
            get { return ResourceManager.GetString("ImportTsrSchSettings_BlockTemplateName_Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule {0} for {1} is absent or has no commercial blocks.
        /// </summary>
        public static string txt_D2_Schedule_absent {
            get { return ResourceManager.GetString("txt_D2_Schedule_absent", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule {0} for {1} already has TSR spots.
        /// </summary>
        public static string txt_D2_Schedule_already {
            get { return ResourceManager.GetString("txt_D2_Schedule_already", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No TSR schedule {0} found for {1}.
        /// </summary>
        public static string txt_No_TSR_schedule_found {
            get { return ResourceManager.GetString("txt_No_TSR_schedule_found", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Errors while importing the TSR schedule into {0} for {1}.
        /// </summary>
        public static string txt_Import_errors {
            get { return ResourceManager.GetString("txt_Import_errors", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to NOT FOUND: .
        /// </summary>
        public static string txt_Not_found {
            get { return ResourceManager.GetString("txt_Not_found", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The block found at {0} is not commercial.
        /// </summary>
        public static string txt_Found_block_is_not_commercial_0 {
            get { return ResourceManager.GetString("txt_Found_block_is_not_commercial_0", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No suitable block for the spots at .
        /// </summary>
        public static string txt_No_suitable_block_for_spot {
            get { return ResourceManager.GetString("txt_No_suitable_block_for_spot", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not create a block for the spots at .
        /// </summary>
        public static string txt_Can_not_create_block_for_spot {
            get { return ResourceManager.GetString("txt_Can_not_create_block_for_spot", resourceCulture); }
        }
    }
}
