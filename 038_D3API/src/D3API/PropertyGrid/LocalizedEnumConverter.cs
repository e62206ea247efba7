using System;
using System.ComponentModel;
using System.Globalization;
using NetHelpers;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Enum converter for the property grid that shows each member by the DisplayName attribute on its
    /// field (LocalizedDisplayName, EnumDisplayName), or by its name when the field has none.
    /// </summary>
    public class LocalizedEnumConverter : EnumConverter
    {
        public LocalizedEnumConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Combined flags and undefined numbers have no field, so they keep the base text.
            if (destinationType == typeof(string) && value is Enum && Enum.IsDefined(EnumType, value))
                return ((Enum)value).GetDisplayName();

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                foreach (Enum item in Enum.GetValues(EnumType))
                {
                    if (item.GetDisplayName() == text)
                        return item;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
