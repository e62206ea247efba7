namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// Queued returns at once and sends on the sender's worker; Blocking sends before it returns.
    /// </summary>
    public enum SendType
    {
        Queued,
        Blocking,
    }
}
