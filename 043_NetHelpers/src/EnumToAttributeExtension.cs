/*
 * Turns enum values into text. GetDescription and GetDisplayName read the single
 * DescriptionAttribute or DisplayNameAttribute on the value's field, and fall back to the value's
 * ToString when it is missing or empty. EnumDisplayNameAttribute derives from
 * DisplayNameAttribute, so GetDisplayName returns its resource text.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace NetHelpers
{
    public static class EnumToAttributeExtension
    {
        public static string GetDescription(this Enum enm)
        {
            var attr = GetSingleAttribute<DescriptionAttribute>(enm);

            if (attr != null && !string.IsNullOrEmpty(attr.Description))
            {
                return attr.Description;
            }
            return enm.ToString();
        }

        public static string GetDisplayName(this Enum enm)
        {
            var attr = GetSingleAttribute<DisplayNameAttribute>(enm);
            if (attr != null && !string.IsNullOrEmpty(attr.DisplayName))
            {
                return attr.DisplayName;
            }
            return enm.ToString();
        }

        /// <summary>
        /// Combined flag values or undefined numbers produce no matching field name, so GetField
        /// returns null and no attribute is returned.
        /// </summary>
        private static T GetSingleAttribute<T>(Enum enm) where T : Attribute
        {
            var type = enm.GetType();
            var memInfo = type.GetField(enm.ToString());
            // SingleOrDefault throws if the field carries more than one attribute of type T.
            return memInfo?.GetCustomAttributes(typeof(T), false).SingleOrDefault() as T;
        }
    }
}
