/*
 * Extension methods that return an enum value's DescriptionAttribute text, or the value's name
 * when the attribute is absent or its text is empty.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace MatrixConfigurator.Helper
{
    public static class EnumDescription
    {
        public static string GetDescription(this Enum enm)
        {
            return enm.GetDescription<DescriptionAttribute>();
        }
        public static string GetDescription<T>(this Enum enm) where T : DescriptionAttribute
        {
            string enumString = enm.ToString();
            // The value must name one declared member, since the field is looked up by its name;
            // attributes of types derived from T are dropped by the exact-type filter.
            T attribute = enm.GetType()
            .GetField(enumString)
            .GetCustomAttributes(typeof(T), false)
            .Where(o => o.GetType() == typeof(T))
            .SingleOrDefault() as T;
            return attribute != null && !string.IsNullOrEmpty(attribute.Description)
            ? attribute.Description : enm.ToString();
        }
    }
}
