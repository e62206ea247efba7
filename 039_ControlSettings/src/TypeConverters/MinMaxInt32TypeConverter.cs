/*
 * Parses text entered for an int property and clamps it to the MinimumValue and MaximumValue
 * attributes on that property's descriptor, leaving non-string or unparsable input to
 * Int32Converter.
 */
using System.Globalization;
using ControlSettings.Attributes;

namespace ControlSettings.TypeConverters
{
    class MinMaxInt32TypeConverter : System.ComponentModel.Int32Converter
    {
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value.GetType() != typeof(string))
            {
                return base.ConvertFrom(context, culture, value);
            }

            var min = context.PropertyDescriptor.Attributes[typeof(MinimumValueAttribute)] as MinimumValueAttribute;
            var max = context.PropertyDescriptor.Attributes[typeof(MaximumValueAttribute)] as MaximumValueAttribute;

            if (!int.TryParse((string)value, NumberStyles.Any, culture, out var d))
            {
                return base.ConvertFrom(context, culture, value);
            }

            // Bounds are cast to int; the 0 fallback never takes effect because each check below
            // also requires the attribute to be present.
            var minInt32 = min != null ? (int)min.Value : 0;
            var maxInt32 = max != null ? (int)max.Value : 0;

            if (min != null && d < minInt32)
            {
                d = minInt32;
            }

            if (max != null && d > maxInt32)
            {
                d = maxInt32;
            }

            // With bounds 0 and 10, "12" returns 10 and "-3" returns 0.
            return d;
        }
    }

}
