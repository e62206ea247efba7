using System.Net.Mail;
using System.Threading;

namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// Sends mail through the SMTP server that ServerParams names.
    /// </summary>
    public interface IEmailSender
    {
        SmtpParams ServerParams { get; set; }
        bool Enabled { get; }
        void SendMail(MailMessage msg, SendType send_type, CancellationToken ct);
    }
}
