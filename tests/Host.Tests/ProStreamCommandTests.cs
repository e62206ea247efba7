using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Host;
using Solrovan;
using Solrovan.Events;
using Xunit;

namespace Host.Tests
{
    public class ProStreamCommandTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly TcpListener _omnia = new TcpListener(IPAddress.Loopback, 0);

        public void Dispose()
        {
            _host.Shutdown();
            _omnia.Stop();
        }

        private string NextUpdate()
        {
            var accept = _omnia.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            using (var client = accept.Result)
                return new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd();
        }

        [Fact]
        public void CommandGoesOutWithTheCurrentTitle()
        {
            _omnia.Start();
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + ((IPEndPoint)_omnia.LocalEndpoint).Port, "player PLAYER1", "metadata_elems MUSIC", "type omnia", "enablecmd 1" });

            var play = EventManager.CreateDigiEvent();
            play.Type = "NOTIFY";
            play.Sender = "PLAYER1";
            play.Receiver = "ProStream";
            var elem = play.CreateNode("PROGRESS");
            elem.SetValue("ELEMS", 1);
            elem = elem.CreateNode("ELEM_0");
            elem.SetValue("NAME", "Song B");
            elem.SetValue("ARTIST", "Artist A");
            elem.SetValue("ELEM_TYPE", (int)MediaType.eMusic);
            Assert.True(EventManager.FireEvent(play));
            NextUpdate();

            var cmd = EventManager.CreateDigiEvent();
            cmd.Type = "DU_CMD_OUT";
            cmd.Sender = "DU_MAN";
            cmd.Receiver = "NOTIFY";
            cmd.SetValue("DU_CMD", Encoding.Default.GetBytes("CMD42"));
            Assert.True(EventManager.FireEvent(cmd));

            Assert.Contains("<TITLE><![CDATA[Song B%CMD42]]></TITLE>", NextUpdate());
        }
    }
}
