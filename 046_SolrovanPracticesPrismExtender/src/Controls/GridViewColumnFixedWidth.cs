using System.Windows;
using System.Windows.Controls;

namespace Solrovan.Practices.Prism.Extender.Controls
{
    /// <summary>
    /// Колонка таблицы с фиксированной шириной
    /// </summary>
    public class GridViewColumnFixedWidth : GridViewColumn
    {
        /// <summary>
        /// Значения ширины
        /// </summary>
        public static readonly DependencyProperty FixedWidthProperty;

        /// <summary>
        /// Статический конструктор колонки с фиксированной шириной
        /// </summary>
        static GridViewColumnFixedWidth()
        {
            // NaN by default, until FixedWidth is set.
            FixedWidthProperty = DependencyProperty.Register(
                name: "FixedWidth",
                propertyType: typeof(double),
                ownerType: typeof(GridViewColumnFixedWidth),
                typeMetadata: new FrameworkPropertyMetadata(
                    defaultValue: double.NaN, // значение по умолчанию NaN
                    propertyChangedCallback: FixedWidthChangedCallback
                )
            );
            // Every Width assignment is coerced to FixedWidth, so dragging or setting Width cannot
            // change the column.
            WidthProperty.OverrideMetadata(
                forType: typeof(GridViewColumnFixedWidth),
                typeMetadata: new FrameworkPropertyMetadata(propertyChangedCallback: null, coerceValueCallback: WidthCoerceValueCallback)
            );
        }

        /// <summary>
        /// Метод принудительной установки ширины
        /// </summary>
        /// <param name="d"> Объект зависимости</param>
        /// <param name="baseValue"> Основное промежуточное значение</param>
        /// <returns> Объект вывода значения</returns>
        private static object WidthCoerceValueCallback(DependencyObject d, object baseValue)
        {
            GridViewColumnFixedWidth gridViewColumn;
            if ((gridViewColumn = d as GridViewColumnFixedWidth) == null)
            {
                // Other types are coerced to zero width.
                return 0.0;
            }

            return gridViewColumn.FixedWidth;
        }

        /// <summary>
        /// Обработчик изменения фиксированной ширины
        /// </summary>
        /// <param name="d"> Объект зависимости</param>
        /// <param name="e"> Аргументы изменения свойства</param>
        private static void FixedWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewColumnFixedWidth gridViewColumn;
            if ((gridViewColumn = d as GridViewColumnFixedWidth) != null)
            {
                // Recoerces Width so a new FixedWidth takes effect at once.
                gridViewColumn.CoerceValue(WidthProperty);
            }
        }

        /// <summary>
        /// Свойство фиксированной ширины колонки
        /// </summary>
        public double FixedWidth
        {
            get
            {
                return (double)GetValue(FixedWidthProperty);
            }

            set
            {
                SetValue(FixedWidthProperty, value);
            }
        }
    }
}
