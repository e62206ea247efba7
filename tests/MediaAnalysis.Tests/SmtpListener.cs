using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// An SMTP peer on 127.0.0.1 that accepts one message and keeps the lines it was sent.
    /// </summary>
    class SmtpListener
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Lines = new List<string>();
        public Task Done;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public SmtpListener()
        {
            _listener.Start();
            Done = Task.Run(() =>
            {
                using (var client = _listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream))
                using (var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 test");
                    bool data = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Lines.Add(line);
                        if (data)
                        {
                            if (line == ".") { data = false; writer.WriteLine("250 ok"); }
                            continue;
                        }
                        var cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("EHLO")) writer.WriteLine("250 test");
                        else if (cmd.StartsWith("DATA")) { data = true; writer.WriteLine("354 go"); }
                        else if (cmd.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
                _listener.Stop();
            });
        }
    }
}
