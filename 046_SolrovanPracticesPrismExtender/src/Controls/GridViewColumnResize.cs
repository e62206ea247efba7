using System.Windows;
using System.Windows.Controls;

namespace Solrovan.Practices.Prism.Extender.Controls
{
    /// <summary>
    /// Клас ресайза ширины колонок таблечного элемента
    /// </summary>
    public class GridViewColumnResize
    {
        /// <summary>
        /// Свойство ресайза колонки
        /// </summary>
        public static readonly DependencyProperty AllowResizableColumnsProperty = DependencyProperty.RegisterAttached(
            name: "AllowResizableColumns", // Наименовавания доступных колонок по ресайзу
            propertyType: typeof(bool), // Определение типа то есть является ли доступной ресайза
            ownerType: typeof(GridViewColumnResize), // Собственник таблечного ресайза контрола 
            defaultMetadata: new PropertyMetadata(
                defaultValue: false, //  Всегда оставлвем по умолчанию без ресайза таблечных элементов
                propertyChangedCallback: ResizeChangedCallback
            )
        );

        /// <summary>
        /// Вспомагательная переменная
        /// </summary>
        private const double _margin = 35;

        /// <summary>
        /// Метод установки для колонок ресайза
        /// </summary>
        /// <param name="item"> Таблица ListView</param>
        /// <param name="value"> Разрешен ли ресайз</param>
        public static void SetAllowResizableColumns(ListView item, bool value)
        {
            item.SetValue(AllowResizableColumnsProperty, value);
        }

        /// <summary>
        /// Метод получения признака ресайза колонок
        /// </summary>
        /// <param name="item"> Таблица ListView</param>
        /// <returns> Возвращает признак ресайза колонок таблицы ListView</returns>
        public static bool GetAllowResizableColumns(ListView item)
        {
            return (bool)item.GetValue(AllowResizableColumnsProperty);
        }

        /// <summary>
        /// Обработчик изменения признака ресайза колонок
        /// </summary>
        /// <param name="d"> Объект зависимости</param>
        /// <param name="e"> Аргументы изменения свойства</param>
        private static void ResizeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //проверка параметров - если таблица не НУЛЕВАЯ
            var view = d as ListView;

            if (view == null)
            {
                return;
            }

            // если ресайз включен - подписываемся на события таблицы, иначе отписываемся
            if ((bool)e.NewValue)
            {
                // Setting true again adds a second subscription.
                view.Unloaded += UnloadedHandler;// Отписка при выгрузке
                view.Loaded += LoadedHandler;
                view.SizeChanged += SizeChangedHandler;// Метод обработки размеров
            }
            else
            {
                view.Unloaded -= UnloadedHandler;// Отключение отписки при выгрузке
                view.Loaded -= LoadedHandler;
                view.SizeChanged -= SizeChangedHandler;// Метод отключения обработки хар-к размеров
            }
        }

        /// <summary>
        /// Обработчик выгрузки таблечного элемента
        /// </summary>
        /// <param name="sender"> Таблица ListView</param>
        /// <param name="e"> Аргументы события</param>
        private static void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            var view = sender as ListView;
            if (view == null)
            {
                return;
            }

            // Detaches on unload; reattached when the list is loaded again.
            view.SizeChanged -= SizeChangedHandler; // Удаляем определение размеров ресайзинга таблечных элементов
        }

        private static void LoadedHandler(object sender, RoutedEventArgs e)
        {
            var view = sender as ListView;
            if (view == null)
            {
                return;
            }

            view.SizeChanged -= SizeChangedHandler;
            view.SizeChanged += SizeChangedHandler;
        }

        /// <summary>
        /// Событие обработки изменения размеров с динамическим ресайзингом
        /// </summary>
        /// <param name="sender"> Таблица ListView</param>
        /// <param name="ea"> Аргументы изменения размера</param>
        private static void SizeChangedHandler(object sender, SizeChangedEventArgs ea)
        {
            //ресайзинг таблечных элементов только если их размер изменяется 
            if (!ea.WidthChanged)
            {
                // Height-only changes do not affect column widths.
                return;
            }

            //проверка таблечного элемента, который должен появиться после обновления не нулевым!
            var view = sender as ListView;
            if (view == null)
            {
                return;
            }

            // Попытка безопасного преобразования таблечного представления по колонкам 
            GridView gridView;
            if ((gridView = view.View as GridView) == null)
            {
                return;
            }

            // Detached while resizing so width changes made here cannot re-enter.
            view.SizeChanged -= SizeChangedHandler;
            double totalPercent = 0;
            // Space left for star columns after the margin and each fixed-width column.
            double allowedSpace = view.ActualWidth - _margin;
            foreach (GridViewColumn column in gridView.Columns)
            {
                //Попытка безопасного преобразования во вью колонки для их безопасности
                GridViewColumnStarsWidth behavior;
                if ((behavior = column.GetValue(GridViewColumnStarsWidth.GridViewColumnStarsBehaviourProperty) as
                    GridViewColumnStarsWidth) != null)
                {
                    totalPercent += behavior.Percentage;
                }
                else if ((allowedSpace = allowedSpace - column.ActualWidth) < 0)
                {
                    view.SizeChanged += SizeChangedHandler;
                    return;
                }
            }

            // Widths are set only after the total is known, so each gets its share of the same
            // space.
            foreach (GridViewColumn column in gridView.Columns)
            {
                //Попытка безопасного преобразования во вью колонки для их безопасности
                GridViewColumnStarsWidth behavior;
                if ((behavior = column.GetValue(GridViewColumnStarsWidth.GridViewColumnStarsBehaviourProperty) as
                    GridViewColumnStarsWidth) != null)
                {
                    behavior.SetWidth(allowedSpace, totalPercent);
                }
            }

            // Reattached on every exit path that detached it.
            view.SizeChanged += SizeChangedHandler;
        }
    }
}
