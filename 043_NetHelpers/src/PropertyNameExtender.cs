/*
 * Gives a property's display name from its DisplayNameAttribute constructor argument, falling back
 * to the property name.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace NetHelpers
{
    public static class PropertyNameExtender
    {
        /// <summary>
        /// Only attributes whose type is exactly DisplayNameAttribute match. Subclasses such as
        /// LocalizedDisplayNameAttribute are skipped, and the property name is returned instead.
        /// </summary>
        public static string GetPropertyDisplayName(this PropertyInfo info)
        {
            var da = info.GetCustomAttributesData().FirstOrDefault(c => c.AttributeType == typeof(DisplayNameAttribute));
            if (da != null && da.ConstructorArguments.Count>0)
                return da.ConstructorArguments[0].Value as string;
            return info.Name;
        }
    }
}
