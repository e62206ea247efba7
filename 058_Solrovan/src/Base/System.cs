/*
 * Turns enum values into display text through their description attributes, and declares shared
 * result, aspect-ratio and file-format enums whose extra names are aliases of the same values.
 * Because an alias shares its value, Enum.ToString may yield any of the names, so
 * GetEnumDescription searches all constants with that value and prefers one whose first attribute
 * is a description.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Solrovan.Helpers;
using D3API.Properties;

namespace Solrovan.Base
{
    public static class Attributes
    {
        /// <summary>
        /// Returns the first attribute only when it is a DescriptionAttribute, else the enum name;
        /// of the names a value has, one with a description gives it. Any failure returns
        /// "Unknown".
        /// </summary>
        public static string GetEnumDescription(object obj)
        {
            try
            {
                // GetFields on an enum type also returns the instance value__ field; IsLiteral is
                // tested first, so GetValue(null) runs only on the constants.
                var field = obj.GetType().GetFields().FirstOrDefault(f => f.IsLiteral && f.GetValue(null).Equals(obj) && f.GetCustomAttributes(false).FirstOrDefault() is DescriptionAttribute);
                // Without a described match, falls back to the field named by ToString; a null
                // result there throws inside the try.
                object[] attrs = (field ?? obj.GetType().GetField(obj.ToString())).GetCustomAttributes(false);
                if (attrs.Length != 0)
                {
                    var description = attrs[0] as DescriptionAttribute;
                    if (description != null)
                        return description.Description;
                }
                return obj.ToString();
            }
            catch
            {
                return "Unknown";
            }
        }
    }
}

namespace Solrovan
{
    /// <summary>
    /// Fail, Failed and Cancel share 0 with Error and Unnecessary shares 2 with WithoutEffect, so
    /// comparisons cannot tell an alias from its target.
    /// </summary>
    public enum ActionResult
    {
        [LocalizedDescription("ActionResultError", typeof(Resources))]
        Error = 0,
        [LocalizedDescription("ActionResultSuccess", typeof(Resources))]
        Success = 1,
        [LocalizedDescription("ActionResultWithoutEffect", typeof(Resources))]
        WithoutEffect = 2,
        [LocalizedDescription("Undefined", typeof(Resources))]
        Undefined = 3,

        // Names other parts use
        [LocalizedDescription("ActionResultError", typeof(Resources))]
        Fail = Error,
        [LocalizedDescription("ActionResultError", typeof(Resources))]
        Failed = Error,
        /// <summary>
        /// 012: the import was broken off by errors.
        /// </summary>
        [LocalizedDescription("ActionResultError", typeof(Resources))]
        Cancel = Error,
        [LocalizedDescription("ActionResultWithoutEffect", typeof(Resources))]
        Unnecessary = WithoutEffect,
    }

    public enum AspectRatio
    {
        Ar4x3 = 0,
        Ar16x9 = 1,

        // Names other parts use
        Standard = Ar4x3,
        SixteenToNine = Ar16x9,
    }

    /// <summary>
    /// The lower-case names hold the same values, so parsing either spelling gives the same value.
    /// </summary>
    public enum FileFormat
    {
        [LocalizedDescription("FileFormatXML", typeof(Resources))]
        XML = 0,
        [LocalizedDescription("FileFormatJSON", typeof(Resources))]
        JSON = 1,
        [LocalizedDescription("FileFormatTXT", typeof(Resources))]
        TXT = 2,

        // Names other parts use
        [LocalizedDescription("FileFormatXML", typeof(Resources))]
        simple_xml = XML,
        [LocalizedDescription("FileFormatJSON", typeof(Resources))]
        json = JSON,
        [LocalizedDescription("FileFormatTXT", typeof(Resources))]
        txt = TXT,
    }

    public interface IDescription
    {
        string Title { get; }
        string Description { get; }
    }
}
