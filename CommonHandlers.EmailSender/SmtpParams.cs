namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// SMTP server, sender address, login and notice switches.
    /// </summary>
    public class SmtpParams
    {
        public string Host;
        public ushort Port;
        public bool EnableSSL;
        public string MailAddressFrom;
        public string MailAuthLogin;
        public string MailAuthPassword;
        public string MailCriticalNotification;
        public bool EnableNotification;

        /// <summary>
        /// A server, a port and a sender address are needed to send.
        /// </summary>
        public bool ValidToUse => !string.IsNullOrEmpty(Host) && Port != 0 && !string.IsNullOrEmpty(MailAddressFrom);

        public override bool Equals(object obj)
        {
            var other = obj as SmtpParams;
            return other != null && Host == other.Host && Port == other.Port && EnableSSL == other.EnableSSL
                && MailAddressFrom == other.MailAddressFrom && MailAuthLogin == other.MailAuthLogin
                && MailAuthPassword == other.MailAuthPassword && MailCriticalNotification == other.MailCriticalNotification
                && EnableNotification == other.EnableNotification;
        }

        public override int GetHashCode()
        {
            return (Host ?? "").GetHashCode() ^ Port;
        }
    }
}
