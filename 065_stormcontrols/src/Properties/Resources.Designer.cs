namespace storm.controls
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of storm.controls (Properties/Resources.resx, resource "storm.controls.Resources").
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("storm.controls.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to (Default).</summary>
        internal static string Str_Default => ResourceManager.GetString("Str_Default", Culture);

        /// <summary>Looks up a localized string similar to (Custom).</summary>
        internal static string Str_Custom => ResourceManager.GetString("Str_Custom", Culture);

        /// <summary>Looks up a localized string similar to Black.</summary>
        internal static string Str_Color_Black => ResourceManager.GetString("Str_Color_Black", Culture);

        /// <summary>Looks up a localized string similar to White.</summary>
        internal static string Str_Color_White => ResourceManager.GetString("Str_Color_White", Culture);

        /// <summary>Looks up a localized string similar to Green.</summary>
        internal static string Str_Color_Green => ResourceManager.GetString("Str_Color_Green", Culture);

        /// <summary>Looks up a localized string similar to Olive.</summary>
        internal static string Str_Color_Olive => ResourceManager.GetString("Str_Color_Olive", Culture);

        /// <summary>Looks up a localized string similar to Navy.</summary>
        internal static string Str_Color_Navy => ResourceManager.GetString("Str_Color_Navy", Culture);

        /// <summary>Looks up a localized string similar to Purple.</summary>
        internal static string Str_Color_Purple => ResourceManager.GetString("Str_Color_Purple", Culture);

        /// <summary>Looks up a localized string similar to Silver.</summary>
        internal static string Str_Color_Silver => ResourceManager.GetString("Str_Color_Silver", Culture);

        /// <summary>Looks up a localized string similar to Gray.</summary>
        internal static string Str_Color_Gray => ResourceManager.GetString("Str_Color_Gray", Culture);

        /// <summary>Looks up a localized string similar to Red.</summary>
        internal static string Str_Color_Red => ResourceManager.GetString("Str_Color_Red", Culture);

        /// <summary>Looks up a localized string similar to Yellow.</summary>
        internal static string Str_Color_Yellow => ResourceManager.GetString("Str_Color_Yellow", Culture);

        /// <summary>Looks up a localized string similar to Blue.</summary>
        internal static string Str_Color_Blue => ResourceManager.GetString("Str_Color_Blue", Culture);

        /// <summary>Looks up a localized string similar to Magenta.</summary>
        internal static string Str_Color_Magenta => ResourceManager.GetString("Str_Color_Magenta", Culture);

        /// <summary>Looks up a localized string similar to Cyan.</summary>
        internal static string Str_Color_Cyan => ResourceManager.GetString("Str_Color_Cyan", Culture);

        /// <summary>Looks up a localized string similar to (All).</summary>
        internal static string Str_Filter_All => ResourceManager.GetString("Str_Filter_All", Culture);

        /// <summary>Looks up a localized string similar to (Blanks).</summary>
        internal static string Str_Filter_Blanks => ResourceManager.GetString("Str_Filter_Blanks", Culture);

        /// <summary>Looks up a localized string similar to The grid is read-only..</summary>
        internal static string Str_GridReadOnly => ResourceManager.GetString("Str_GridReadOnly", Culture);

        /// <summary>Looks up a localized string similar to Count.</summary>
        internal static string Str_Count => ResourceManager.GetString("Str_Count", Culture);

        /// <summary>Looks up a localized string similar to Cost.</summary>
        internal static string Str_Cost => ResourceManager.GetString("Str_Cost", Culture);
    }
}
