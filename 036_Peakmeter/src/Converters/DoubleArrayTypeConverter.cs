using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Peakmeter.Converters
{
    /// <summary>
    /// double[] to and from text such as "0, -6, -12" (the scale labels), with invariant numbers.
    /// </summary>
    public class DoubleArrayTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            return text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim()).Where(s => s.Length > 0)
                .Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture))
                .ToArray();
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var values = value as double[];
            if (destinationType == typeof(string) && values != null)
                return string.Join(", ", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
