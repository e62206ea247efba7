using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace EltaLix
{
    /// <summary>
    /// Информация для строки таблицы
    /// </summary>
    public class ReportRow
    {
        #region Constructor

        /// <summary>
        /// Lists start empty, so callers can add to them without a null check.
        /// </summary>
        public ReportRow()
        {
            SpotCellInfos = new List<SpotCellInfo>();
            SpotDiscountIds = new List<int>();
        }

        #endregion

        #region Общее

        /// <summary>
        /// Выходной (блок будет выделен отдельным стилем)
        /// </summary>
        public bool IsWeekend { get; set; }

        /// <summary>
        /// Bonus rows get the yellow block style and a suffix on their position text.
        /// </summary>
        public bool IsBonus { get; set; }

        public System.TimeSpan Time { get; set; }

        public int BaseCostId { get; set; }

        public UsedDiscount SeasonDiscount { get; set; }

        /// <summary>
        /// Позиция без учета бонуса
        /// </summary>
        public string PositionWithoutBonus { get; set; }
        
        /// <summary>
        /// Позиция
        /// </summary>
        public string Position 
        {
            // The bonus suffix is added when the value is read, so PositionWithoutBonus must hold
            // the bare text.
            get {
                if (!IsBonus)
                    return PositionWithoutBonus;
                else
                    return PositionWithoutBonus + " (Бонусный прокат)";
            } 
        }
        #endregion

        #region Блоки

        /// <summary>
        /// Блоки, попавшие на рядок таблицы
        /// </summary>
        public List<SpotCellInfo> SpotCellInfos { get; set; }

        #endregion

        #region Информационные колонки

        /// <summary>
        /// Скидки
        /// </summary>
        public List<int> SpotDiscountIds { get; set; }

        /// <summary>
        /// Кол-во ТРПов
        /// </summary>
        public int MediaCount { get; set; }

        /// <summary>
        /// Тариф
        /// </summary>
        public double Tariff { get; set; }

        /// <summary>
        /// Позиционная надбавка
        /// </summary>
        public double Positional { get; set; }

        /// <summary>
        /// Дополнительная надбавка
        /// </summary>
        public double Additional { get; set; }

        /// <summary>
        /// Сезонный коэффициент
        /// </summary>
        public double Seasonal { get; set; }
        /// <summary>
        /// Региональный коэффициент
        /// </summary>
        public double Regional { get; set; }

        /// <summary>
        /// Цена за эфир
        /// </summary>
        public double Cost { get; set; }

        /// <summary>
        /// Скидки
        /// </summary>
        public double Discount { get; set; }


        /// <summary>
        /// Чистая цена
        /// </summary>
        public double NetCost { get; set; }
        #endregion
    }
}
