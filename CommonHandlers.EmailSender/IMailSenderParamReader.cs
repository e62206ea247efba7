namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// Reads the SMTP parameters from wherever the program keeps them.
    /// </summary>
    public interface IMailSenderParamReader
    {
        SmtpParams Read();
    }
}
