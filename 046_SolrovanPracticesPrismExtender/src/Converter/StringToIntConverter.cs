using System;
using System.Globalization;
using System.Windows.Data;

namespace Solrovan.Practices.Prism.Extender.Converter
{
    /// <summary>
    /// Класс конвертации из строки в число
    /// </summary>
    [ValueConversion(typeof(string), typeof(int))]
    public class StringToIntConverter : IValueConverter
    {
        /// <summary>
        /// Метод прямой конвертации, возвращает значение без изменений
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип цели</param>
        /// <param name="parameter">Объект параметра конфигурации</param>
        /// <param name="culture">Текущий региональный объект</param>
        /// <returns>Исходное значение</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the source value through unchanged; only the target-to-source direction
            // converts.
            return value;
        }

        /// <summary>
        /// Метод конвертации строки в целочислительный формат
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип цели</param>
        /// <param name="parameter">Объект параметра конфигурации</param>
        /// <param name="culture">Текущий региональный объект</param>
        /// <returns>Целочислительное число</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null input throws on the cast; text that does not parse, including overflow, becomes
            // 0.
            int result = 0;
            // Only outer whitespace is trimmed: " 42 " gives 42, "4 2" gives 0.
            int.TryParse(((string)value).Trim(), out result);
            return result;
        }
    }
}
