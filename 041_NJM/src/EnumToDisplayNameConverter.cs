/*
 * Turns enum values into display text, using each member's DisplayName attribute where present and
 * the member name otherwise. Combined flag values are converted part by part and rejoined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace NJM
{
    public class EnumToDisplayNameConverter : EnumConverter
    {
        public EnumToDisplayNameConverter(Type type) : base(type)
        {

        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destination_type)
        {
            // Any target type other than string is handled by the stock EnumConverter.
            if (destination_type != typeof(String))
                return base.ConvertTo(context, culture, value, destination_type);
            if (value == null)
                return string.Empty;
            var type = value.GetType();
            // For a value that is not an enum, the DisplayName of a member of its type named like
            // value.ToString() is used, or the empty string.
            if (!type.IsEnum)
                return GetDisplayName(type.GetMember(value.ToString())) ?? string.Empty;
            // A flags value formats as "Read, Write"; each trimmed part is looked up separately
            // and joined with ", ". A part with no matching member or no attribute, such as an
            // unnamed "5", is kept as written.
            IEnumerable<string> display_names = value.ToString().Split(',').Select(s => s.Trim());
            return string.Join(", ", display_names.Select(enum_value => { var members = type.GetMember(enum_value); return (members.Length > 0 ? GetDisplayName(members) : null) ?? enum_value.ToString(); }));
        }

        private static string GetDisplayName(MemberInfo[] member)
        {
            // Only the first matching member is examined, and inherited attributes are included.
            var attribute = member[0].GetCustomAttribute<DisplayNameAttribute>(true);
            return attribute?.DisplayName;
        }
    }
}
