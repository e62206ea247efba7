using System;

namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// The log that the mail sender writes to; message_type is a LogMsgType.
    /// </summary>
    public interface IDebugLogWrapper
    {
        void Write(int message_type, string theme, string body);
        void AssertAndLog(string message, Exception ex);
    }
}
