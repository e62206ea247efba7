using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// Shows enum values by their Description attribute, including localized ones.
    /// </summary>
    public class EnumToDescriptionConverter : EnumConverter
    {
        public EnumToDescriptionConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destination_type)
        {
            if (destination_type == typeof(string) && value != null)
            {
                var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
                var attribute = (DescriptionAttribute)member?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault();
                if (attribute != null)
                    return attribute.Description;
            }

            return base.ConvertTo(context, culture, value, destination_type);
        }
    }
}
