using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace MdbTasks.Tests
{
    /// <summary>
    /// A database server of the test's own on 127.0.0.1: it speaks as much TDS as SqlClient needs
    /// to sign in and read rows (no encryption), and answers each query with the rows that the
    /// test's function gives for its text (columns of int, string, DateTime and byte[] values).
    /// </summary>
    public sealed class TdsPeer : IDisposable
    {
        public class Result
        {
            public string[] Names;
            public Type[] Types;
            public List<object[]> Rows = new List<object[]>();
        }

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, Result> _answer;

        public TdsPeer(Func<string, Result> answer)
        {
            _answer = answer;
            _listener.Start();
            Task.Run(() => Serve());
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                var _ = Task.Run(() => Session(client));
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var (type, payload) = Read(stream);
                        if (type == 0x12)
                            // PRELOGIN: version, encryption not supported, no instance, no MARS.
                            Write(stream, new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2, 0, 0 });
                        else if (type == 0x10)
                            Write(stream, LoginAck());
                        else
                        {
                            // The query text is UTF-16 in an SQL batch or an sp_executesql call.
                            var text = Encoding.Unicode.GetString(payload) + Encoding.Unicode.GetString(payload, 1, payload.Length - 1);
                            Write(stream, Rows(_answer(text)));
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        private static (byte, byte[]) Read(Stream stream)
        {
            var payload = new MemoryStream();
            byte type, status;
            do
            {
                var header = Exactly(stream, 8);
                type = header[0];
                status = header[1];
                payload.Write(Exactly(stream, ((header[2] << 8) | header[3]) - 8), 0, ((header[2] << 8) | header[3]) - 8);
            } while ((status & 1) == 0);
            return (type, payload.ToArray());
        }

        private static byte[] Exactly(Stream stream, int count)
        {
            var buf = new byte[count];
            for (int at = 0; at < count;)
            {
                int n = stream.Read(buf, at, count - at);
                if (n == 0)
                    throw new IOException("client closed");
                at += n;
            }
            return buf;
        }

        private static void Write(Stream stream, byte[] payload)
        {
            for (int at = 0, id = 1; at < payload.Length || at == 0; id++)
            {
                int n = Math.Min(4000, payload.Length - at);
                var header = new byte[] { 4, (byte)(at + n == payload.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0 };
                stream.Write(header, 0, 8);
                stream.Write(payload, at, n);
                at += n;
                if (n == 0)
                    break;
            }
        }

        private static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private static void Done(BinaryWriter w, ushort status, long count)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(count);
        }

        private static byte[] LoginAck()
        {
            var body = new MemoryStream();
            var b = new BinaryWriter(body);
            b.Write((byte)1);
            b.Write(new byte[] { 0x74, 0, 0, 4 });
            BVarChar(b, "TdsPeer");
            b.Write(new byte[] { 15, 0, 0, 0 });
            var all = new MemoryStream();
            var w = new BinaryWriter(all);
            w.Write((byte)0xAD);
            w.Write((ushort)body.Length);
            w.Write(body.ToArray());
            // The database the connection is in.
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + 2 * 3));
            w.Write((byte)1);
            BVarChar(w, "MDB");
            BVarChar(w, "");
            // Its collation, which SqlClient sends with text parameters (Latin1_General_CI_AS).
            w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            Done(w, 0, 0);
            return all.ToArray();
        }

        private static byte[] Rows(Result result)
        {
            var all = new MemoryStream();
            var w = new BinaryWriter(all);
            w.Write((byte)0x81);
            w.Write((ushort)result.Names.Length);
            for (int i = 0; i < result.Names.Length; i++)
            {
                w.Write(0u);
                w.Write((ushort)1);
                if (result.Types[i] == typeof(int))
                    w.Write(new byte[] { 0x26, 4 });
                else if (result.Types[i] == typeof(DateTime))
                    w.Write(new byte[] { 0x6F, 8 });
                else if (result.Types[i] == typeof(byte[]))
                    w.Write(new byte[] { 0xA5, 0x40, 0x1F });
                else
                    // nvarchar(4000), Latin1_General_CI_AS
                    w.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                BVarChar(w, result.Names[i]);
            }
            foreach (var row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    var value = row[i];
                    if (result.Types[i] == typeof(string) || result.Types[i] == typeof(byte[]))
                    {
                        if (value == null)
                            w.Write((ushort)0xFFFF);
                        else
                        {
                            var bytes = value as byte[] ?? Encoding.Unicode.GetBytes((string)value);
                            w.Write((ushort)bytes.Length);
                            w.Write(bytes);
                        }
                    }
                    else if (value == null)
                        w.Write((byte)0);
                    else if (value is int number)
                    {
                        w.Write((byte)4);
                        w.Write(number);
                    }
                    else
                    {
                        var time = (DateTime)value;
                        w.Write((byte)8);
                        w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                        w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                    }
                }
            }
            Done(w, 0x10, result.Rows.Count);
            return all.ToArray();
        }
    }
}
