using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Solrovan.Practices.Prism.Extender.Controls
{
    /// <summary>
    /// Клас размешения столбцов и колонок в таблице
    /// </summary>
    public class GridViewColumnStarsWidth
    {
        /// <summary>
        /// Переменная ширин
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.RegisterAttached(
            name: "Width",
            propertyType: typeof(string),
            ownerType: typeof(GridViewColumnStarsWidth),
            defaultMetadata: new PropertyMetadata(
                defaultValue: string.Empty,
                propertyChangedCallback: OnSetWidthCallback
            )
        );

        /// <summary>
        /// Переменная GridViewColumnStarsBehaviourProperty
        /// </summary>
        public static readonly DependencyProperty GridViewColumnStarsBehaviourProperty =
            DependencyProperty.RegisterAttached(
                name: "GridViewColumnStarsBehaviour",
                propertyType: typeof(GridViewColumnStarsWidth),
                ownerType: typeof(GridViewColumnStarsWidth),
                defaultMetadata: null
            );

        /// <summary>
        /// Колонка таблицы, ширина которой задается
        /// </summary>
        private GridViewColumn _element;

        /// <summary>
        /// Символ звездочки
        /// </summary>
        private const string _starsProp = "*";

        /// <summary>
        /// Метод получения ширины
        /// </summary>
        /// <param name="obj"> Колонка таблицы</param>
        /// <returns> Возвращает ширину в звездочках </returns>
        public static string GetWidth(GridViewColumn obj)
        {
            return (string)obj.GetValue(WidthProperty);
        }

        /// <summary>
        /// Метод установка ширины
        /// </summary>
        /// <param name="obj"> Колонка таблицы</param>
        /// <param name="value"> Значение ширины</param>
        public static void SetWidth(GridViewColumn obj, string value)
        {
            obj.SetValue(WidthProperty, value);
        }

        /// <summary>
        /// Метод установки ширины по набору значений
        /// </summary>
        /// <param name="dependencyObject"> Зависимый объект</param>
        /// <param name="e"> Свойства объекта</param>
        private static void OnSetWidthCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            GridViewColumn element;
            // Values attached to anything but a GridViewColumn are ignored.
            if ((element = dependencyObject as GridViewColumn) == null)
            {
                return;
            }

            GridViewColumnStarsWidth behavior;
            // One behaviour object per column, created on first set and reused.
            if ((behavior = element.GetValue(GridViewColumnStarsBehaviourProperty) as GridViewColumnStarsWidth) == null)
            {
                behavior = new GridViewColumnStarsWidth(element);
                element.SetValue(GridViewColumnStarsBehaviourProperty, behavior);
            }

            // Only stores the weight; widths change on the next ListView resize.
            behavior.WidthInStars = e.NewValue as string;
        }

        /// <summary>
        /// Конструктор ширин ГридВиюКолонокЗвездная
        /// </summary>
        /// <param name="element"> Колонка таблицы</param>
        private GridViewColumnStarsWidth(GridViewColumn element)
        {
            if ((_element = element) == null)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Свойство Ширины внутри Звезд
        /// </summary>
        public string WidthInStars { get; private set; }

        /// <summary>
        /// Свойство для получения доли ширины колонки
        /// </summary>
        public double Percentage
        {
            get
            {
                // "*" and "1*" are both weight 100.
                if (string.Equals(WidthInStars, _starsProp) || string.Equals(WidthInStars, "1" + _starsProp))
                {
                    return 100.0;
                }

                double percent;
                // The number before the star is scaled by 100: "2*" gives 200, "0.5*" gives 50.
                if (WidthInStars.EndsWith(_starsProp) && double.TryParse(
                    WidthInStars.Substring(startIndex: 0, length: WidthInStars.Length - 1),
                    NumberStyles.Float, CultureInfo.InvariantCulture, out percent))
                {
                    return percent * 100.0;
                }

                // Anything unparsable counts as one star.
                return 100.0;
            }
        }

        /// <summary>
        /// Установка свойств ширины
        /// </summary>
        /// <param name="allowedSpace"> Дозволеное пространство</param>
        /// <param name="totalPercent"> Общая ширина</param>
        public void SetWidth(double allowedSpace, double totalPercent)
        {
            // A zero total would divide by zero, so nothing is set.
            if (allowedSpace < 0.0 || totalPercent == 0.0)
            {
                return;
            }

            // Example: 600 free units, weight 200 of total 300, gives width 400.
            var w = allowedSpace * this.Percentage / totalPercent;
            _element.SetValue(GridViewColumn.WidthProperty, value: w);
        }
    }
}
