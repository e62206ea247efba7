using System;

namespace Solrovan.Sys
{
    #region EVT_LOG_TYPE Enum
    /// <summary>
    /// Types 1, 2, 4 and 8 are distinct bits. DL_NONE is -1, all bits set, so it must not be
    /// combined with them.
    /// </summary>
    public enum EVT_LOG_TYPE
    {
        DL_NONE  = -1,
        DL_TEXT  = 1,
        DL_OK    = 2,
        DL_WARN  = 4,
        DL_ERROR = 8
    }
    #endregion

    /// <summary>
    /// Diagnostic log and assertion sink; Register names a variable for the log, disabled by
    /// default.
    /// </summary>
    public interface IDebugLog
    {
        //метод осуществляет диагностический вывод в виде сообщений в журнал событий
        void DoDbgLog(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type);
        // This test asserts the truth of the condition it is passed.If the assertion fails, 
        // the assertion has failed. The text message will be displayed in console if application 
        // is run under VisualStudio and message box will appear with Abort, Retry and Ignore buttons.
        void Assert( bool condition, string message1, string message2);

        // Enables/Disables releas assertion (in release build)
        void EnableReleaseAssertion(bool enable);

        // Регистрирует переменную в системе лога
        // id - имя переменной в коде
        // user_name - имя переменной для пользователя
        void Register(string id, string user_name, bool enabled=false);
        

    }
}
