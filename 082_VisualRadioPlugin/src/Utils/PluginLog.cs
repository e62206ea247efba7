using System.Runtime.CompilerServices;
using CommonUtils.Log.Helpers;
using Solrovan.Sys;
using System;
using System.IO;

namespace VisualRadioPlugin.Utils
{
    /// <summary>
    /// Логирование плагина
    /// </summary>
    internal static class PluginLog
    {
        private const string LOG_ID = "VisualRadioWpfPlugin";

        /// <summary>
        /// Осуществить запись в лог
        /// </summary>
        /// <param name="type">Типо события лога</param>
        /// <param name="sub_id">Идентификатор события лога</param>
        /// <param name="message">Текст сообщения</param>
        public static void Log(EVT_LOG_TYPE type, string sub_id, string message)
        {
            DebugLog.DoDbgLog(LOG_ID, sub_id, message, type);
        }

        /// <summary>
        /// Осуществить запись в лог с типом EVT_DEBUG
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        public static void LogDebug(string message,
            [CallerFilePath] string file_path = null,
            [CallerMemberName] string member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.EVT_DEBUG, file_path, member_name, message);
        }

        /// <summary>
        /// Осуществить запись в лог с типом EVT_TEXT
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        public static void LogText(string message,
            [CallerFilePath] string file_path = null,
            [CallerMemberName] string member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.EVT_TEXT, file_path, member_name, message);
        }

        /// <summary>
        ///  Осуществить запись в лог с типом EVT_WARN
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        public static void LogWarning(string message,
            [CallerFilePath] string file_path = null,
            [CallerMemberName] string member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.EVT_WARN, file_path, member_name, message);
        }

        /// <summary>
        /// ///  Осуществить запись в лог с типом EVT_ERROR
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        public static void LogError(string message,

            [CallerFilePath] string file_path = null,
            [CallerMemberName] string member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.EVT_ERROR, file_path, member_name, message);
        }

        /// <summary>
        /// Осуществить запись в лог с типом EVT_ERROR исключения
        /// </summary>
        /// <param name="exception">Исключения</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        public static void LogException(Exception exception,
            [CallerFilePath] string file_path = null,
            [CallerMemberName] string member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.EVT_ERROR, file_path, member_name, ExceptionExpander.Expand(exception));
        }


        #region Private Methods

        /// <summary>
        ///  Сгенерировать SUB_ID и осуществить запись в лог
        /// </summary>
        /// <param name="type">Тип события лога</param>
        /// <param name="file_path">Адрес вызвавшего файл (заполняется автоматически)</param>
        /// <param name="member_name">Имя вызвавшего члена класса (заполняется автоматически)</param>
        private static void GenerateSubIdAndLog(EVT_LOG_TYPE type,
            string file_path,
            string member_name,
            string message)
        {
            // The sub-id takes the form "File.cs->Member", for example
            // "PanasonicCamera.cs->GetEngineValue". It is built from the caller info the compiler
            // supplies.
            string subId = Path.GetFileName(file_path) + @"->" + member_name;
            Log(type, subId, message);
        }

        #endregion
    }
}
