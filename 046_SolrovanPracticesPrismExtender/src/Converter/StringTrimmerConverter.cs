using System;
using System.Globalization;
using System.Windows.Data;

namespace Solrovan.Practices.Prism.Extender.Converter
{
    /// <summary>
    /// Клас конвертации из строки в саму строку
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class StringTrimmerConverter : IValueConverter
    {
        /// <summary>
        /// Метод прямой конвертации, возвращает значение без изменений
        /// </summary>
        /// <param name="value"> Значение</param>
        /// <param name="targetType"> Тип</param>
        /// <param name="parameter"> Параметр</param>
        /// <param name="culture"> Текущая культура</param>
        /// <returns> Исходное значение</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The display direction is left untouched.
            return value;
        }

        /// <summary>
        /// Метод конвертации строки в строку
        /// </summary>
        /// <param name="value"> Значение</param>
        /// <param name="targetType"> Тип цели</param>
        /// <param name="parameter"> Параметр</param>
        /// <param name="culture"> Текущая культура</param>
        /// <returns> Строка со значением без подстановок и лишних пробелов</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Trims outer whitespace only; a null value throws on the cast.
            return ((string)value).Trim();
        }
    }
}
