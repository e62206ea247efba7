using System.Windows.Forms;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип отчета
    /// </summary>
    public enum ReportTypes
    {
        /// <summary>
        /// Справка в эфир
        /// </summary>
        AirCertificate,

        /// <summary>
        /// Платежное поручение
        /// </summary>
        RequestOnAccount,

        /// <summary>
        /// Отчет по зачету баланса
        /// </summary>
        CovenanteeBalance,

        /// <summary>
        /// Технический отчет
        /// </summary>
        Technical,

        /// <summary>
        /// Медиаплан
        /// </summary>
        MediaPlan,

        /// <summary>
        /// Расписание
        /// </summary>
        Schedule,

        /// <summary>
        /// Данные о заказах за период
        /// </summary>
        OrdersForPeriod,

        /// <summary>
        /// Плейлисты в эфире за период
        /// </summary>
        PlaylistForPeriod,

        /// <summary>
        /// Отчет о расположении рекламного материала
        /// </summary>
        PlaceForPeriod,

        /// <summary>
        /// Пользовательский отчет
        /// </summary>
        CustomReport,

        /// <summary>
        /// A stored type the planner does not know; such templates stay out of the reports menu.
        /// </summary>
        UnknownReportType,

        // The media plan report as 073's BPM export names it (its template makes it a workbook).
        MediaPlanExcel = MediaPlan
    }
}
