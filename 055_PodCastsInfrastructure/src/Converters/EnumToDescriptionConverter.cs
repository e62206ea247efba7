/*
 * Turns enum values into display text for enums that name it as their TypeConverter. Conversion to
 * string reads the member's DescriptionAttribute, including subclasses that compute their text.
 * Any other target type falls back to the normal enum conversion.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace PodCasts.Infrastructure.Converters
{
    public class EnumToDescriptionConverter : EnumConverter
    {
        public EnumToDescriptionConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destination_type)
        {
            if (destination_type == typeof(string))
            {
                if (value != null)
                {
                    var fi = value.GetType().GetMember(value.ToString())[0];
                    var attributes = (DescriptionAttribute)fi.GetCustomAttributes(typeof(DescriptionAttribute), false)
                        .FirstOrDefault();
                    if (attributes != null)
                    {
                        return attributes.Description;
                    }
                }

                // A null value and a member without a description both yield an empty string, not
                // the member name.
                return string.Empty;
            }

            return base.ConvertTo(context, culture, value, destination_type);
        }
    }
}
