using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Solrovan;
using Solrovan.Sys;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

// The plug-in's licence and the host's bus are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualRadio.Tests
{
    /// <summary>
    /// A VISCA camera of the test's own on 127.0.0.1: keeps each packet it gets (as hex), answers
    /// a command with acknowledge and completion and an inquiry from its table (null: hangs up).
    /// </summary>
    public sealed class ViscaCameraPeer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<string> _packets = new BlockingCollection<string>();

        public ViscaCameraPeer()
        {
            _listener.Start();
            Task.Run(() => Serve());
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public Dictionary<string, string> Inquiries { get; } = new Dictionary<string, string>();

        public string Next(int timeout_ms = 5000)
        {
            string packet;
            return _packets.TryTake(out packet, timeout_ms) ? packet : null;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    Task.Run(() => Talk(client));
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Talk(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var packet = new List<byte>();
                try
                {
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        packet.Add((byte)b);
                        if (b != 0xFF)
                            continue;
                        var hex = BitConverter.ToString(packet.ToArray()).Replace("-", " ");
                        packet.Clear();
                        _packets.Add(hex);
                        // The driver starts to wait for the reply just after it has sent.
                        Thread.Sleep(30);
                        string reply;
                        var known = Inquiries.TryGetValue(hex, out reply);
                        // An inquiry answered null: the camera hangs up.
                        if (known && reply == null)
                            break;
                        var bytes = (known ? reply : "90 41 FF 90 51 FF").Split(' ').Select(x => Convert.ToByte(x, 16)).ToArray();
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    /// <summary>
    /// The test's own grant of the plug-in's licences: the host's configuration, but every
    /// licence asked for counts 1, until disposed.
    /// </summary>
    public sealed class GrantedLicence : IConfiguration, IDisposable
    {
        private readonly IConfiguration _host = SolrovanEnvironment.ConfigurationImpl;

        public GrantedLicence()
        {
            SolrovanEnvironment.ConfigurationImpl = this;
        }

        public void Dispose()
        {
            SolrovanEnvironment.ConfigurationImpl = _host;
        }

        public int CheckLicense(string license) { return 1; }
        public bool IsDJinLite() { return _host.IsDJinLite(); }
        public bool IsDJinLiteLite() { return _host.IsDJinLiteLite(); }
        public bool IsDJinSynergy() { return _host.IsDJinSynergy(); }
        public int GetCurrentCulture() { return _host.GetCurrentCulture(); }
        public string GetCurrentRootPath() { return _host.GetCurrentRootPath(); }
        public string GetSystemPath() { return _host.GetSystemPath(); }
        public void SavePrivateParameters() { _host.SavePrivateParameters(); }
        public ISpfConfiguration GetSharedSettings() { return _host.GetSharedSettings(); }
        public IValueContainer GetSettingsNode(Type settings_type) { return _host.GetSettingsNode(settings_type); }
        public IValueContainerXmlSerialize CreateValueContainer(string name) { return _host.CreateValueContainer(name); }
    }

    /// <summary>
    /// samples/visualradio.cfg in a folder of the test's own, with the plug-in's config file
    /// (PluginConfigs/VisualRadioConfig/PluginConfig.json) beside its SYSTEM folder; deleted when
    /// disposed.
    /// </summary>
    public sealed class SampleFolder : IDisposable
    {
        private static readonly string SampleConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples", "visualradio.cfg");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "visualradio-" + Guid.NewGuid().ToString("N"));

        public SampleFolder(PluginConfig config)
        {
            var config_dir = Path.Combine(_dir, "PluginConfigs", "VisualRadioConfig");
            Directory.CreateDirectory(config_dir);
            Directory.CreateDirectory(Path.Combine(_dir, "SYSTEM"));
            File.Copy(SampleConfig, HostConfig);
            File.WriteAllText(Path.Combine(config_dir, "PluginConfig.json"), JsonConvert.SerializeObject(config));
        }

        public string HostConfig => Path.Combine(_dir, "visualradio.cfg");

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>
    /// An HTTP camera of the test's own on 127.0.0.1: keeps each request it gets ("GET /path" or
    /// "POST /path body") and answers it 200 with the body its answer gives and its Headers.
    /// </summary>
    public sealed class HttpCameraPeer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<string> _requests = new BlockingCollection<string>();
        private readonly Func<string, string> _answer;

        public HttpCameraPeer(Func<string, string> answer)
        {
            _answer = answer;
            _listener.Start();
            Task.Run(() => Serve());
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public string Headers { get; set; } = "";

        public string Next(int timeout_ms = 5000)
        {
            string request;
            return _requests.TryTake(out request, timeout_ms) ? request : null;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    Task.Run(() => Talk(client));
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Talk(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var request = string.Join(" ", reader.ReadLine().Split(' ').Take(2));
                string line;
                var length = 0;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                }
                var body = new char[length];
                reader.ReadBlock(body, 0, length);
                if (length > 0)
                    request += " " + new string(body);

                _requests.Add(request);
                var content = _answer(request);
                var bytes = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\n{Headers}Content-Type: text/plain\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n{content}");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    /// <summary>
    /// Collects the events of a local bus.
    /// </summary>
    public sealed class LocalCatcher : ILocalEventSubscriber
    {
        private readonly BlockingCollection<ILocalEvent> _events = new BlockingCollection<ILocalEvent>();

        public LocalCatcher(ILocalEventManager manager)
        {
            manager.Subscribe(this);
        }

        public string LocalSubscriberName => nameof(LocalCatcher);

        public void OnLocalEvent(ILocalEvent incoming)
        {
            _events.Add(incoming);
        }

        public T Next<T>(int timeout_ms = 5000, Func<T, bool> fits = null) where T : class, ILocalEvent
        {
            var end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (_events.TryTake(out var evt, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (evt is T found && (fits == null || fits(found)))
                    return found;
            return null;
        }

        public void Dispose()
        {
        }
    }
}
