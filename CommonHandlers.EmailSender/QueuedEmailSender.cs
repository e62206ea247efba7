using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;

namespace CommonHandlers.EmailSender
{
    /// <summary>
    /// Sends mail over SMTP; queued messages go out one by one on a worker task.
    /// </summary>
    public class QueuedEmailSender
    {
        private readonly IDebugLogWrapper _log;
        private readonly ConcurrentQueue<Tuple<MailMessage, CancellationToken>> _queue = new ConcurrentQueue<Tuple<MailMessage, CancellationToken>>();
        private int _working;

        public QueuedEmailSender(IDebugLogWrapper log)
        {
            _log = log;
        }

        public SmtpParams ServerParams { get; set; }

        public bool Enabled => ServerParams != null && ServerParams.EnableNotification && ServerParams.ValidToUse;

        public void SendMail(MailMessage msg, SendType send_type, CancellationToken ct)
        {
            if (send_type == SendType.Blocking)
            {
                Send(msg, ct);
                return;
            }
            _queue.Enqueue(Tuple.Create(msg, ct));
            if (Interlocked.CompareExchange(ref _working, 1, 0) == 0)
                Task.Factory.StartNew(Drain);
        }

        private void Drain()
        {
            Tuple<MailMessage, CancellationToken> item;
            while (_queue.TryDequeue(out item))
            {
                try
                {
                    Send(item.Item1, item.Item2);
                }
                catch (Exception ex)
                {
                    _log.Write((int)LogMsgType.ERROR, "SendMail", ex.ToString());
                }
            }
            Interlocked.Exchange(ref _working, 0);
            if (!_queue.IsEmpty && Interlocked.CompareExchange(ref _working, 1, 0) == 0)
                Task.Factory.StartNew(Drain);
        }

        private void Send(MailMessage msg, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            var prm = ServerParams;
            if (msg.From == null)
                msg.From = new MailAddress(prm.MailAddressFrom);
            using (var client = new SmtpClient(prm.Host, prm.Port) { EnableSsl = prm.EnableSSL })
            {
                if (!string.IsNullOrEmpty(prm.MailAuthLogin))
                    client.Credentials = new NetworkCredential(prm.MailAuthLogin, prm.MailAuthPassword);
                client.Send(msg);
            }
            _log.Write((int)LogMsgType.INFO, "SendMail", "Sent to " + msg.To);
        }
    }
}
