/*
 * Turns a tree depth into a left margin of 19 units per level, e.g. level 2 gives
 * Thickness(38,0,0,0); the value must be a boxed int, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace MatrixConfigurator.Converter
{
    public class LevelToIndentConverter : IValueConverter
    {
        private const double c_IndentSize = 19.0;
        public object Convert(object o, Type type, object parameter,
        CultureInfo culture)
        {
            return new Thickness((int)o * c_IndentSize, 0, 0, 0);
        }
        public object ConvertBack(object o, Type type, object parameter,
        CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
