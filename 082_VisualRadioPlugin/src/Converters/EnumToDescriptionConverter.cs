/*
 * Turns an enum value into the text of its DescriptionAttribute when the target is string. Other
 * targets fall back to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace VisualRadioPlugin.Converters
{
    public class EnumToDescriptionConverter : EnumConverter
    {
        public EnumToDescriptionConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destination_type)
        {
            if (destination_type != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destination_type);
            }
            if (value != null)
            {
                // Finds the enum member by the value's name and takes its first Description
                // attribute, without looking at inherited ones.
                var attr = value.GetType().GetMember(value.ToString())[0]
                    .GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                if (attr != null)
                {
                    return attr.Description;
                }
            }
            // A null value and a member with no Description both give an empty string, not the
            // enum name.
            return string.Empty;
        }
    }
}
