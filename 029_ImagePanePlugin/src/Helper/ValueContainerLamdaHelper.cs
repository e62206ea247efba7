/*
 * Extension methods that read and write typed values in an IValueContainer under a property name.
 * The lambda overloads turn an expression such as () => SelectedCategory into the name
 * "SelectedCategory" through Prism's PropertySupport. They then call the string overloads, which
 * check their arguments and work with the container.
 */
using System;
using System.Linq.Expressions;

using Microsoft.Practices.Prism.ViewModel;

using Solrovan;

namespace ImagePane.Plugin.Helper
{
    public static class ValueContainerLamdaHelper
    {
        public static bool GetValue<T>(this IValueContainer valueContainer, ref T field, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            return GetValue(valueContainer, ref field, propertyName);
        }

        public static bool GetValue<T>(this IValueContainer valueContainer, ref T field, string propertyName) where T : IConvertible
        {
            if (valueContainer == null || string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("IValueContainer or PropertyName can not be a null when you call GetValue<T>(this IValueContainer valueContainer, ref T field, string propertyName)");
            
            var value = valueContainer.GetValue(propertyName);
            bool result = false;
            // Only a non-null value already of type T is copied; for example a stored 5 read as
            // string returns false and leaves field unchanged.
            if (value!=null && value is T)
            {
                result =  true;
                field = (T)value;
            }

            return result;
        }

        public static bool GetValueWithDefault<T>(this IValueContainer valueContainer, ref T field, T defaultValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            // The result is true when the stored value was used and false when defaultValue was
            // written into field instead.
            var error = GetValue(valueContainer, ref  field, propertyExpression);
            if (!error)
                field = defaultValue;

            return error;
        }

        public static bool SetValue<T>(this IValueContainer valueContainer, ref T field, T newValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            bool needUpdate = false;
            // Compared with Equals, so an equal value skips both the field update and the
            // container write; the result tells whether anything was written.
            if (!Equals(field, newValue))
            {
                needUpdate = true;
                field = newValue;
               
                SetValue(valueContainer, newValue, propertyExpression);
            }

            return needUpdate;
        }

        public static void SetValue<T>(this IValueContainer valueContainer, T newValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            SetValue(valueContainer, newValue, propertyName);
        }

        public static void SetValue<T>(this IValueContainer valueContainer, T newValue, string propertyName) where T : IConvertible
        {
            if (valueContainer == null || string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("IValueContainer or PropertyName can not be a null when you call SetValue<T>(this IValueContainer valueContainer, T newValue, string propertyName)");

            // Unlike GetValue, no type check happens here; the value goes to the container as
            // given.
            valueContainer.SetValue(propertyName, newValue);
        }
    }
}
