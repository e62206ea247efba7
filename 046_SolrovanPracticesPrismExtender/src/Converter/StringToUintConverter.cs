using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Solrovan.Practices.Prism.Extender.Converter
{
    /// <summary>
    /// Класс конвертации из строки в беззнаковое целое число
    /// </summary>
    [ValueConversion(typeof(string), typeof(uint))]
    public class StringToUintConverter : IValueConverter
    {
        /// <summary>
        /// Метод конвертации
        /// </summary>
        /// <param name="value"> Значение</param>
        /// <param name="targetType"> Тип цели</param>
        /// <param name="parameter"> параметр</param>
        /// <param name="culture"> Текущий регион</param>
        /// <returns> Исходное значение</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the value through unchanged toward the target.
            return value;
        }

        /// <summary>
        /// Метод конвертации строки в беззнаковое целое число
        /// </summary>
        /// <param name="value"> Значение</param>
        /// <param name="targetType"> Тип цели</param>
        /// <param name="parameter"> параметр</param>
        /// <param name="culture"> Текущий регион</param>
        /// <returns> Конвертированое значение</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            uint result = 0;
            string valAsString = value as string;
            // Null, empty or non-string input gives 0.
            if (string.IsNullOrEmpty(valAsString))
            {
                return result;
            }

            // Every non-digit is removed first, so "-12a3" gives 123, and a value too large for
            // uint gives 0.
            uint.TryParse(Regex.Replace(valAsString, @"\D", string.Empty), out result);
            return result;
        }
    }
}
