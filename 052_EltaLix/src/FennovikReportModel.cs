/*
 * Report data model holding the plan header and media list, the planned period with regions, the
 * table rows, the extra columns and the bottom price table. No constructor sets anything, so every
 * list and BottomTableInfo stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using ReportService.Interfaces;

namespace EltaLix
{
    public class FennovikReportModel : IReportModel
    {
        #region Шапка информации из плана

        public string Name { get; set;}
        public string ContractNum { get; set;}
        public DateTime ContractDate { get; set;}
        public string CovenanteeName { get; set;}
        public string TM { get; set; }
        public string Position { get; set; }
        public string Reading { get; set; } 
        public IEnumerable<MediaInfo> MediaList { get; set; }
        #endregion

        #region Плановый период
        /// <summary>
        /// BeginDate and EndDate are set independently; nothing here checks their order.
        /// </summary>
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }

        public List<string> Regions { get; set; } 
        #endregion

        #region Табличная часть

        public List<ReportRow> Rows { get; set; }
        #endregion

        #region Дополнительные колонки в таблицы вне зависимости от содержания рядка

        public List<AdditionalInfoColumn> AdditionalColumns { get; set; }

        #endregion

        #region Итоговая таблица цен

        public BottomTableInfo BottomTableInfo { get; set; }

        #endregion
    }
}
