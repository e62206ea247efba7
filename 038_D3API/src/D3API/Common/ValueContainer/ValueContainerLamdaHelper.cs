using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using D3API.Common.Helpers;
using Solrovan;

namespace D3API.Common.ValueContainer
{
    /// <summary>
    /// Список хелпер методов для lamda
    /// </summary>
    public static class ValueContainerLamdaHelper
    {
        /// <summary>
        /// Загружает данные из контейнера
        /// </summary>
        /// <param name="field">Record that should be updated</param>
        /// <param name="propertyExpression">Expression used to get record name</param>
        public static bool TryGetValue<T>(this IValueContainer valueContainer, ref T field, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            // The member name taken from a lambda such as () => Volume becomes the container key.
            var propertyName = PropertySupport.GetPropertyName(propertyExpression);
            return TryGetValue<T>(valueContainer, ref field, propertyName);
        }

        /// <summary>
        /// Загружает данные из контейнера
        /// </summary>
        /// <param name="field">Record that should be updated</param>
        /// <param name="propertyName">Record name</param>
        public static bool TryGetValue<T>(this IValueContainer valueContainer, ref T field, string propertyName) where T : IConvertible
        {
            if (valueContainer == null || string.IsNullOrEmpty(propertyName))
            {
                // Both a null container and an empty name throw this exception.
                throw new ArgumentNullException("IValueContainer or PropertyName can not be a null when you call TryGetValue<T>(this IValueContainer valueContainer, ref T field, string propertyName)");
            }
            bool isSuccess = false;
            object propertyValue;
            // A null value from the container counts as not found, and field is left as it was.
            if ((propertyValue = valueContainer.GetValue(propertyName)) != null)
            {
                isSuccess = true;
                if (propertyValue is T)
                {
                    field = (T)propertyValue;
                }
                else
                {
                    // Conversion from another type is allowed but logged through an assert; a
                    // value that cannot be converted makes ChangeType throw.
                    field = (T)Convert.ChangeType(propertyValue, typeof(T));
                    FentetorException.AssertAndLog("Called (T)Convert.ChangeType(propertyValue, typeof(T))");
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Загружает данные из контейнера
        /// </summary>
        /// <param name="field">Record that should be updated</param>
        /// <param name="propertyExpression">Expression used to get record name</param>
        /// <param name="defaultValue">If some problems with loading, field has default value</param>
        public static bool TryGetValueWithDefault<T>(this IValueContainer valueContainer, ref T field, T defaultValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            var isSuccess = TryGetValue(valueContainer, ref field, propertyExpression);
            // The default overwrites field only when the value is missing, not when conversion
            // throws.
            if (!isSuccess)
            {
                field = defaultValue;
            }
            return isSuccess;
        }

        /// <summary>
        /// Загружает данные из контейнера
        /// </summary>
        /// <param name="field">Record that should be updated</param>
        /// <param name="propertyName">Record name</param>
        /// <param name="defaultValue">If some problems with loading, field has default value</param>
        public static bool TryGetValueWithDefault<T>(this IValueContainer valueContainer, ref T field, T defaultValue, string propertyName) where T : IConvertible
        {
            var isSuccess = TryGetValue(valueContainer, ref field, propertyName);
            if (!isSuccess)
            {
                field = defaultValue;
            }
            return isSuccess;
        }

        /// <summary>
        /// Сохраняет данные в контейнер
        /// </summary>
        /// <param name="field">Record that should be updated</param>
        /// <param name="newValue">New value</param>
        /// <param name="propertyExpression">Expression used to get record name</param>
        public static bool SetValue<T>(this IValueContainer valueContainer, ref T field, T newValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            var isSuccess = false;
            // The container is written only when the value differs; it returns true only when it
            // changed.
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                isSuccess = true;
                field = newValue;
                SetValue(valueContainer, newValue, propertyExpression);
            }
            return isSuccess;
        }

        /// <summary>
        /// Сохраняет данные в контейнер
        /// </summary>
        /// <param name="newValue">New value</param>
        /// <param name="propertyExpression">Expression used to get record name</param>
        public static void SetValue<T>(this IValueContainer valueContainer, T newValue, Expression<Func<T>> propertyExpression) where T : IConvertible
        {
            var propertyName = PropertySupport.GetPropertyName(propertyExpression);
            SetValue<T>(valueContainer, propertyName, newValue);
        }

        /// <summary>
        /// Сохраняет данные в контейнер
        /// </summary>
        /// <param name="propertyName">Record name</param>
        /// <param name="newValue">New value</param>
        public static void SetValue<T>(this IValueContainer valueContainer, string propertyName, T newValue) where T : IConvertible
        {
            if (valueContainer == null || string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("IValueContainer or PropertyName can not be a null when you call SetValue<T>(this IValueContainer valueContainer, T newValue, string propertyName)");
            }
            // The value is stored as an object, so value types are boxed.
            valueContainer.SetValue(propertyName, newValue);
        }
    }
}
