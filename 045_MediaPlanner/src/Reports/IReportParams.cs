using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Параметры, передаваемые в отчет
    /// </summary>
    public interface IDialogReportParams
    {
        /// <summary>
        /// Показывать ли окно с параметрами
        /// </summary>
        DialogResult ShowDialog();
    }

    /// <summary>
    /// Параметры отчета
    /// </summary>
    public interface IReportParams
    {
        /// <summary>
        /// Возвращает значение по ключу
        /// </summary>
        /// <param name="key">Ключ</param>
        string GetValue(string key);

        /// <summary>
        /// Возвращает таблицу параметров
        /// </summary>
        Dictionary<string, System.Xml.XmlDocument> GetTable();

        /// <summary>
        /// Passes the report to refresh the parameter window.
        /// </summary>
        void UpdateWindowParams(Report report);

        bool IsDevided { get; }

        string ReportName { get; }
    }
}
