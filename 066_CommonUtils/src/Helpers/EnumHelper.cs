/*
 * Maps ints to enum values, and enum values to display text taken from their DescriptionAttribute,
 * falling back to the member name. GetAllValuesAndDescriptions walks every value of an enum type,
 * pairs each with its text through BuildValueDescription and returns a materialized list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CommonUtils.Helpers {

    public static class EnumHelper {

        public static TEnum ParseEnum<TEnum>(this int value, TEnum default_result = default(TEnum)) {
            Type enum_type = typeof(TEnum);
            // Only declared values pass; any other int, such as an undeclared combination, returns
            // default_result.
            bool is_value_valid = Enum.IsDefined(enum_type, value);
            return is_value_valid ? (TEnum)Enum.ToObject(enum_type, value) : default_result;
        }

        public static string GetDescription(this Enum value) {
            // Looks up the member's field by its name and reads only attributes declared directly
            // on that field.
            object[] description_attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return description_attributes.Any() ? ((DescriptionAttribute)description_attributes.First()).Description : value.ToString();
        }

        public static IEnumerable<ValueDescription> GetAllValuesAndDescriptions(Type type) {
            if (!type.IsEnum) {
                throw new ArgumentException("type must be an enum type");
            }
            return Enum.GetValues(type).Cast<Enum>().Select(BuildValueDescription).ToList();
        }

        public static ValueDescription BuildValueDescription(this Enum e) {
            return new ValueDescription {
                Value = e,
                Description = e.GetDescription()
            };
        }

    }

    public class ValueDescription {
        public Enum Value { get; set; }
        public string Description { get; set; }
    }

}
