/*
 * Passes the bound value to the view unchanged and turns edited text back into a double.
 */
using System;
using System.Windows.Data;

namespace MatrixConfigurator.Converter
{
    [ValueConversion(typeof(string), typeof(double))]
    class StringToDoubleConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            double doubleValue = 0d;

            var stringValue = value as string;
            // Null, non-string or empty input yields 0.
            if (string.IsNullOrEmpty(stringValue))
                return doubleValue;

            var normStr = stringValue.Trim();
            // Parses with the current culture, not the culture argument; text that fails to parse
            // leaves 0, so " 12 " gives 12 but "abc" gives 0.
            double.TryParse(normStr, out doubleValue);

            return doubleValue;
        }
        #endregion
    }
}
