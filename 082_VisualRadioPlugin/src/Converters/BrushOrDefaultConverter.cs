using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace VisualRadioPlugin.Converters
{
    /// <summary>
    /// Конвертер Brush или Default кисти  
    /// </summary>
    public class BrushOrDefaultConverter : IValueConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// Конвертировать кисть
        /// </summary>
        /// <param name="value">Кисть</param>
        /// <param name="target_type">Тип в который будет конвертация (игнорируется)</param>
        /// <param name="parameter">Дополнительные параметры (игнорируется) </param>
        /// <param name="culture">Культура (игнорируется) </param>
        /// <returns></returns>
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture)
        {
            var brush = value as Brush;
            if (brush != null)
            {
                return brush;
            }
            // Anything that is not a Brush, including null, falls back to DefaultBrush, and to
            // Brushes.Transparent when no DefaultBrush is set.
            return DefaultBrush ?? Brushes.Transparent;
        }

        /// <summary>
        /// Кисть по умолчанию (если не задана, то Brushes.Transparent)
        /// </summary>
        public Brush DefaultBrush { get; set; }


        /// <summary>
        /// Конвертировать обратно (не поддерживается)
        /// </summary>
        /// <param name="value">Кисть</param>
        /// <param name="target_type">Тип в который будет конвертация (игнорируется)</param>
        /// <param name="parameter">Дополнительные параметры (игнорируется) </param>
        /// <param name="culture">Культура (игнорируется) </param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"></exception>
        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
