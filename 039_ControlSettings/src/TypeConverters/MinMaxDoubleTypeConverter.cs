/*
 * Parses text entered for a double property and clamps it to the MinimumValue and MaximumValue
 * attributes found on that property's descriptor; a bound whose attribute is absent is not
 * applied.
 */
using System.Globalization;
using ControlSettings.Attributes;

namespace ControlSettings.TypeConverters
{
    class MinMaxDoubleTypeConverter : System.ComponentModel.DoubleConverter
    {
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string input is left entirely to DoubleConverter, so no clamping happens.
            if (value.GetType() != typeof(string))
            {
                return base.ConvertFrom(context, culture, value);
            }

            var min = context.PropertyDescriptor.Attributes[typeof(MinimumValueAttribute)] as MinimumValueAttribute;
            var max = context.PropertyDescriptor.Attributes[typeof(MaximumValueAttribute)] as MaximumValueAttribute;

            // Unparsable text is handed to the base converter without clamping.
            if (!double.TryParse((string)value, NumberStyles.Any, culture, out var d))
            {
                return base.ConvertFrom(context, culture, value);
            }

            // With bounds 0 and 100, "-5" becomes 0 and "250" becomes 100.
            if (min != null && d < min.Value)
            {
                d = min.Value;
            }

            if (max != null && d > max.Value)
            {
                d = max.Value;
            }

            return d;
        }
    }

}
