namespace SinusGenerator.UI.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The dialogs' texts (titles, questions, validation errors).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SinusGenerator.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string similar to Sine generators.
        /// </summary>
        internal static string SinusGenerator
        {
            get { return ResourceManager.GetString("SinusGenerator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Sine detectors.
        /// </summary>
        internal static string SinusDetector
        {
            get { return ResourceManager.GetString("SinusDetector", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to New sine generator.
        /// </summary>
        internal static string NewSinusGenerator
        {
            get { return ResourceManager.GetString("NewSinusGenerator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit sine generator.
        /// </summary>
        internal static string EditSinusGenerator
        {
            get { return ResourceManager.GetString("EditSinusGenerator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Copy sine generator.
        /// </summary>
        internal static string CopySinusGenerator
        {
            get { return ResourceManager.GetString("CopySinusGenerator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to New sine detector.
        /// </summary>
        internal static string NewSinusDetector
        {
            get { return ResourceManager.GetString("NewSinusDetector", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit sine detector.
        /// </summary>
        internal static string EditSinusDetector
        {
            get { return ResourceManager.GetString("EditSinusDetector", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Copy sine detector.
        /// </summary>
        internal static string CopySinusDetector
        {
            get { return ResourceManager.GetString("CopySinusDetector", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Delete the selected item?.
        /// </summary>
        internal static string DeleteItemQuestion
        {
            get { return ResourceManager.GetString("DeleteItemQuestion", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Warning.
        /// </summary>
        internal static string Warning
        {
            get { return ResourceManager.GetString("Warning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The name cannot be empty.
        /// </summary>
        internal static string NameCannotBeEmpty
        {
            get { return ResourceManager.GetString("NameCannotBeEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to This name is already in use.
        /// </summary>
        internal static string ThisNameIsAlreadyInUse
        {
            get { return ResourceManager.GetString("ThisNameIsAlreadyInUse", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The device is not selected.
        /// </summary>
        internal static string DeviceIsNotSelect
        {
            get { return ResourceManager.GetString("DeviceIsNotSelect", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The frequency must be more than zero.
        /// </summary>
        internal static string FrequencyMustBeMoreThanZero
        {
            get { return ResourceManager.GetString("FrequencyMustBeMoreThanZero", resourceCulture); }
        }
    }
}
