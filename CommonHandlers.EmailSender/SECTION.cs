namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// Log section names of the mail sender.
    /// </summary>
    public static class SECTION
    {
        public const string MAIN = "EmailSender";
    }
}
