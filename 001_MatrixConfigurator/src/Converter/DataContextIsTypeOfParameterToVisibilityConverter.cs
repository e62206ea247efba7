using System;
using System.Windows;
using System.Windows.Data;

namespace MatrixConfigurator.Converter
{
    /// <summary>
    /// Shows the element only when the value's exact runtime type equals the Type parameter;
    /// subclasses collapse.
    /// </summary>
    class DataContextIsTypeOfParameterToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // First make sure we can do the conversion
            if (value == null || !(parameter is Type))
            // Return collapsed if we can't do the conversion
                return Visibility.Collapsed;
            // Return visible if the value type is equal
            // to the parameter otherwise collapsed
            if (value.GetType() == (Type)parameter)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value">The visibility that was returned</param>
        /// <param name="targetType">The requested target type</param>
        /// <param name="parameter">The piece of data to check against</param>
        /// <param name="culture">The cultural information</param>
        /// <returns>Never returns; always throws NotSupportedException</returns>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
