/*
 * Adapts the queued mail sender to this application's logging and settings. EmailSender re-reads
 * the SMTP settings through the parameter reader at construction and before every send. It swaps
 * them into the queued sender only when they differ, and drops messages silently while
 * notifications are off or the settings are unusable.
 */
using CommonHandlers.EmailSender;
using CommonHandlers.Properties;
using Solrovan.Sys;
using System;
using System.Net.Mail;
using System.Threading;

namespace Solrovan.Plugins.EmailSender
{
    public class EmailDebugLog:IDebugLogWrapper
    {
        public EmailDebugLog()
        {
        }
        /// <summary>
        /// Maps levels down one step: ERROR stays ERROR, WARN becomes INFO, INFO becomes VERBOSE,
        /// and any other value logs as UNDEF.
        /// </summary>
        public void Write(int message_type, string theme, string body)
        {
            EVT_LOG_TYPE msg_type = EVT_LOG_TYPE.UNDEF;
            if(message_type == (int)LogMsgType.ERROR)
                msg_type = EVT_LOG_TYPE.ERROR;
            else if(message_type == (int)LogMsgType.WARN)
                msg_type = EVT_LOG_TYPE.INFO;
            else if(message_type == (int)LogMsgType.INFO)
                msg_type = EVT_LOG_TYPE.VERBOSE;
            
            DebugLog.DoDbgLog(SECTION.MAIN, theme, body, msg_type);
        }
        public void AssertAndLog(string message, Exception ex)
        {
            DigiException.AssertAndLog(message, ex);
        }
    }

    public class EmailSender : IEmailSender
    {
        private QueuedEmailSender _impl;
        private IMailSenderParamReader _paramReader;

        public EmailSender(IMailSenderParamReader param_reader)
        {
            _paramReader = param_reader;
            _impl = new QueuedEmailSender(new EmailDebugLog());
            UpdateSmtpParams();
            // Logs a configuration hint at construction when notifications are on but the settings
            // are not valid; SendMail later stays silent in that case.
            if (ServerParams != null && ServerParams.EnableNotification && !ServerParams.ValidToUse)
            {
                DebugLog.DoDbgLog(SECTION.MAIN, "EmailSender", Resources.EmailParamsConfig, EVT_LOG_TYPE.UNDEF);
            }
        }

        public SmtpParams ServerParams
        {
            get
            {
                return _impl.ServerParams;
            }

            set
            {
                _impl.ServerParams = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _impl.Enabled;
            }
        }

        public void SendMail(MailMessage msg, SendType send_type, CancellationToken ct)
        {
            UpdateSmtpParams();
            // No exception or log here: a missing, disabled or invalid configuration simply
            // discards the message.
            if (ServerParams == null || !ServerParams.EnableNotification || !ServerParams.ValidToUse)
                return;
            _impl.SendMail(msg, send_type, ct);
        }

        private void UpdateSmtpParams()
        {
            SmtpParams new_params = _paramReader.Read();
            // Comparing first keeps the current parameter object in place when the values read are
            // unchanged.
            if (!new_params.Equals(ServerParams))
                ServerParams = new_params;
        }
    }
}
