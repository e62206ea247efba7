/*
 * Stores and restores email fields in a value container under fixed keys, and reads SMTP settings
 * from a shared-settings node. LoadFrom reads the same four keys SaveTo writes, so saved
 * parameters round-trip, while keys absent from the container keep the given defaults.
 */
using CommonHandlers.EmailSender;
using Solrovan.Sys;

namespace Solrovan.Email
{
    public struct EmailParams
    {
        public string From;
        public string To;
        public string Subject;
        public string Body;
        public EmailParams(string from, string to, string subject, string body)
        {
            From = from;
            To = to;
            Subject = subject;
            Body = body;
        }
    }

    public static class EmailHelper
    {
        public static void SaveTo(IValueContainer dst, EmailParams email_params)
        {
            dst.SetValue("from", email_params.From);
            dst.SetValue("to", email_params.To);
            dst.SetValue("subject", email_params.Subject);
            dst.SetValue("body", email_params.Body);
        }

        public static EmailParams LoadFrom(IValueContainer src, EmailParams default_params)
        {
            EmailParams result = default_params;
            // A null stored value keeps the default; any other value goes through ToString, and a
            // null default stays null.
            result.From = (src.GetValue("from") ?? result.From)?.ToString();
            result.To = (src.GetValue("to") ?? result.To)?.ToString();
            result.Subject = (src.GetValue("subject") ?? result.Subject)?.ToString();
            result.Body = (src.GetValue("body") ?? result.Body)?.ToString();
            return result;
        }
    }

    public class MailSenderParamReader : IMailSenderParamReader
    {
        public MailSenderParamReader()
        {
        }

        /// <summary>
        /// Throws when shared settings cannot be obtained, but a missing SMTP node returns a
        /// default SmtpParams instead of failing.
        /// </summary>
        public SmtpParams Read()
        {
            SmtpParams result =new SmtpParams();
            IValueContainer sharedSettings = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings();
            if (sharedSettings == null)
                throw new System.Exception("Can`t get shared settings");
            
            IValueContainer node = sharedSettings.FindNode("SMTP_SERVER_PARAMS");
            if (node == null)
            {
                return result;
            }
            // The string casts throw InvalidCastException if a stored value is not a string; the
            // Convert calls turn a missing value into 0 or false, and a port above 65535 throws
            // OverflowException.
            result.Host = (string) node.GetValue("SmtpServerAddress");
            result.Port = System.Convert.ToUInt16(node.GetValue("SmtpServerPort"));
            result.EnableSSL = System.Convert.ToBoolean(node.GetValue("EnableSSL"));
            result.MailAddressFrom = (string) node.GetValue("MailFrom");
            result.MailAuthLogin = (string) node.GetValue("MailAuthLogin");
            result.MailAuthPassword = (string) node.GetValue("MailAuthPassword");
            result.MailCriticalNotification = (string) node.GetValue("MailCriticalNotification");
            result.EnableNotification = System.Convert.ToBoolean(node.GetValue("EnableNotification"));
            return result;
        }
    }
}
