using System;
using System.ComponentModel;
using System.Globalization;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Converter named on string properties of the property-grid settings classes: an empty entry
    /// or a null value is the empty string, never null.
    /// </summary>
    public class EmptyStringTypeConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value == null ? string.Empty : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destination_type)
        {
            if (value == null && destination_type == typeof(string))
                return string.Empty;
            return base.ConvertTo(context, culture, value, destination_type);
        }
    }
}
