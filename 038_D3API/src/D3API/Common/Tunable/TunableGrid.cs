using System;
using System.Linq;
using Solrovan;
using D3API.Tunable;

namespace D3API.Common.Tunable
{
    /// <summary>
    /// Класс служит для выбран Компонента по умолчанию, для работы с "контейнером настроек объекта(TunableObject.Settings)"
    /// </summary>
    public class TunableGrid : System.Windows.Forms.PropertyGrid, ITunable
    {
        /// <summary>
        /// Свойство для настроек объекта
        /// </summary>
        public object TunableSettings
        {
            // Gives the grid's selected object, which serves as the settings container.
            get
            {
                return this.SelectedObject;
            }
            set
            {
                //проверка, если с объектом(TunableSettings) было введено ограничение общей сортировки
                if (value != null)
                {
                    // A Requirement attribute with Name "Sort" and value "No" or "NoSort" turns
                    // off category sorting.
                    Requirement findData = value.GetType().GetCustomAttributes(true)
                        .Where(x => x.GetType() == typeof(Requirement)).Cast<Requirement>().FirstOrDefault(x => x.Name == "Sort");
                    if (findData != null)
                    {
                        // The sort mode is only ever switched off here and never restored, so a
                        // later object keeps NoSort.
                        if (findData.Value.ToString() == "No" || findData.Value.ToString() == "NoSort")
                            this.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                    }
                }
                // Set after the sort mode so the grid is built once with the right ordering.
                this.SelectedObject = value;
            }
        }

        /// <summary>
        /// Переопределение метода по освобождению управленеми ресурсов, связанных с элементом управления
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid owns the selected object and disposes it along with itself.
                if (SelectedObject is IDisposable)
                    (SelectedObject as IDisposable).Dispose();
                if (SelectedObject != null)
                    SelectedObject = null;
            }
            base.Dispose(disposing);
        }
    }
}
