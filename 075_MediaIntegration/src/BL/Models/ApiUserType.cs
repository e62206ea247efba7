using System.ComponentModel;
using MediaIntegration.Utils;

namespace MediaIntegration.BL.Models
{
    /// <summary>
    /// Register API User Type on which Licence
    /// </summary>
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum ApiUserType
    {
        /// <summary>
        /// None has an empty description, so it shows as a blank entry.
        /// </summary>
        [Description("")]
        None,


		[Description("MELVENOR")]
		MelveNor,


        [Description("JalvoLin Solutions")]
        JalvoLin,

		[Description("ZalreDor")]
		ZalreDor,

        [Description("MediaBox")]
        MediaBox,

        // Name the API user view model uses for no type
        [Description("")]
        Unknown = None
    }
}
