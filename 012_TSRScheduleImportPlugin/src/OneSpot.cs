using System;
using Solrovan.AirSchedule;
using System.Data.SqlClient;
using Solrovan;
using Solrovan.Sys;
using Solrovan.SolrovanMeta.MainEditor;
using Solrovan.ExtProperty;
using TSRScheduleImportPlugin.Properties;
using NetHelpers;
using System.Diagnostics.CodeAnalysis;

namespace TSRScheduleImportPlugin
{
    /// <summary>
    /// Информация о РР блоке
    /// </summary>
    class OneSpot
    {
        /// <summary>
        /// Id в таблице Spt
        /// </summary>
        public int id;

        /// <summary>
        /// Позиция ррекламы
        /// </summary>
        public int pos;

        /// <summary>
        /// Id номер в Ат
        /// </summary>
        public string id_number;

        /// <summary>
        /// Имя в Мдб, используем для диагностики
        /// </summary>
        public string name;

        /// <summary>
        /// Id спота в таблице спотов в ЯТ
        /// </summary>
        public int spot_id;

        /// <summary>
        /// Время показа
        /// </summary>
        public DateTime time;

        /// <summary>
        /// Прочитанный элемент Мдб
        /// </summary>
        public IMediaElem MdbItem;

        /// <summary>
        /// Спонсорство
        /// </summary>
        public bool sponsor;
    }
}
