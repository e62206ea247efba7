namespace CommonHandlers.EmailSender
{
    public enum LogMsgType
    {
        ERROR,
        WARN,
        INFO,
    }
}
