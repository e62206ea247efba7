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
        DL_ERROR = 8,

        // Names other parts use for DL_NONE
        All = DL_NONE,
        EVT_ALWAYS = DL_NONE,
        EVT_LOG_TYPE_ANY = DL_NONE,
        EVT_LOG_TYPE_UNMARKED = DL_NONE,
        EVT_UNKNOWN = DL_NONE,
        L_ALL = DL_NONE,
        UNDEF = DL_NONE,
        // Names other parts use for DL_TEXT
        Control = DL_TEXT,
        DBG = DL_TEXT,
        dbg = DL_TEXT,
        DBG_MSG = DL_TEXT,
        DBGSTR_DEBUG = DL_TEXT,
        DEBUG = DL_TEXT,
        Debug = DL_TEXT,
        Debug2 = DL_TEXT,
        DEBUG_LOG = DL_TEXT,
        ELT_Debug = DL_TEXT,
        ELT_Information = DL_TEXT,
        EVT_DEBUG = DL_TEXT,
        Evt_Debug = DL_TEXT,
        EVT_INFO = DL_TEXT,
        EVT_INFORM = DL_TEXT,
        EVT_SYS_WORK = DL_TEXT,
        EVT_TEXT = DL_TEXT,
        EVTLOG_TYPE_EVENT = DL_TEXT,
        IMP = DL_TEXT,
        INFO = DL_TEXT,
        Info = DL_TEXT,
        LOG_DEBUG = DL_TEXT,
        LOG_DEFAULT = DL_TEXT,
        LOG_INFO = DL_TEXT,
        NETWORK = DL_TEXT,
        RawLog = DL_TEXT,
        RECORD = DL_TEXT,
        TEXT = DL_TEXT,
        Text = DL_TEXT,
        VERBOSE = DL_TEXT,
        VRB = DL_TEXT,
        // Names other parts use for DL_OK
        olFIXED = DL_OK,
        // Names other parts use for DL_WARN
        EL_WARNING = DL_WARN,
        EVT_ALERT = DL_WARN,
        Evt_DebugWarning = DL_WARN,
        EVT_INFO_WARNING = DL_WARN,
        EVT_LOG_W = DL_WARN,
        EVT_WARN = DL_WARN,
        EVT_WARNING = DL_WARN,
        LOG_LEVEL_WARNING = DL_WARN,
        LOG_WARNING = DL_WARN,
        MSG_WRNING = DL_WARN,
        WARN = DL_WARN,
        WARNING = DL_WARN,
        Warning = DL_WARN,
        WRN = DL_WARN,
        // Names other parts use for DL_ERROR
        _ELT_ERROR = DL_ERROR,
        APP_ERR = DL_ERROR,
        CRITICAL = DL_ERROR,
        DBG_ERR = DL_ERROR,
        DBG_ERROR = DL_ERROR,
        DBGSTR_ERR = DL_ERROR,
        DIGIERR_ERROR = DL_ERROR,
        EL_ERROR = DL_ERROR,
        ELT_ERROR = DL_ERROR,
        ELT_FAIL = DL_ERROR,
        ERR = DL_ERROR,
        ERROR = DL_ERROR,
        Error = DL_ERROR,
        error = DL_ERROR,
        ERROR_LOG = DL_ERROR,
        ErrorText = DL_ERROR,
        ET_ERROR = DL_ERROR,
        EVT_CODE_RAMKA_ERROR = DL_ERROR,
        Evt_DebugError = DL_ERROR,
        EVT_ERR = DL_ERROR,
        EVT_ERROR = DL_ERROR,
        EVT_FATAL = DL_ERROR,
        EVT_LOG_ERROR = DL_ERROR,
        EVT_LOG_TYPE_ASSERT = DL_ERROR,
        EVT_LOG_TYPE_ERROR = DL_ERROR,
        EVT_LOG_TYPE_ERROR_LOGIC = DL_ERROR,
        EVT_LOGTYPE_ERROR = DL_ERROR,
        EVT_MSG_PROC_FAILED = DL_ERROR,
        EVT_PROTOCOL_ERROR = DL_ERROR,
        EVTE_DBGLOG_TYPE_CFG_ERROR = DL_ERROR,
        EVTE_DBGLOG_TYPE_ERROR = DL_ERROR,
        exception = DL_ERROR,
        fatal_error = DL_ERROR,
        Fault = DL_ERROR,
        GENERAL_ERROR = DL_ERROR,
        L_ERR = DL_ERROR,
        LOG_CRITICAL = DL_ERROR,
        LOG_ERROR = DL_ERROR,
        LOG_LEVEL_ERROR = DL_ERROR,
        LOG_TYPE_ERROR = DL_ERROR,
        MAX = DL_ERROR,
        MSG_ERROR = DL_ERROR,
        olERROR = DL_ERROR,
        PLG_ERR = DL_ERROR,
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
