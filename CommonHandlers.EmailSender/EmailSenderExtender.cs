using System;
using System.Net.Mail;
using System.Threading;

namespace CommonHandlers.EmailSender
{
    public static class EmailSenderExtender
    {
        /// <summary>
        /// Queues a mail to one or more addresses separated by ',' or ';'.
        /// </summary>
        public static void Queue(this IEmailSender sender, string to, string subject, string body, Attachment attachment = null)
        {
            sender.SendMail(CreateMessage(to, subject, body, attachment), SendType.Queued, CancellationToken.None);
        }

        /// <summary>
        /// Sends at once; an SMTP failure is thrown to the caller.
        /// </summary>
        public static void SendBlocking(this IEmailSender sender, string to, string subject, string body, Attachment attachment, CancellationToken ct)
        {
            sender.SendMail(CreateMessage(to, subject, body, attachment), SendType.Blocking, ct);
        }

        /// <summary>
        /// Adds each address of the ',' or ';' separated list to msg.To; false when none was given.
        /// A malformed address throws FormatException.
        /// </summary>
        public static bool SetRecepientsInMsg(string multiadress_string, MailMessage msg)
        {
            if (string.IsNullOrEmpty(multiadress_string))
                return false;
            foreach (var addr in multiadress_string.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (addr.Trim().Length > 0)
                    msg.To.Add(new MailAddress(addr.Trim()));
            }
            return msg.To.Count > 0;
        }

        private static MailMessage CreateMessage(string to, string subject, string body, Attachment attachment)
        {
            var msg = new MailMessage { Subject = subject, Body = body };
            SetRecepientsInMsg(to, msg);
            if (attachment != null)
                msg.Attachments.Add(attachment);
            return msg;
        }
    }
}
