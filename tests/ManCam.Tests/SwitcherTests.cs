using System;
using System.Collections.Concurrent;
using System.Linq;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// Skylark and ATEM (through the BMDSwitcherAPI stand-in) as camera switchers (004): they
    /// list their devices to the camera-control module and switch on its set_status.
    /// </summary>
    public class SwitcherTests : IDisposable
    {
        private readonly ManCamHost _host = new ManCamHost();
        private readonly BlockingCollection<IEvent> _events = new BlockingCollection<IEvent>();
        private readonly DelegateEventReceiver _panel;

        public SwitcherTests()
        {
            // The camera-control module the drivers answer.
            _panel = new DelegateEventReceiver(e => { _events.Add(e); return null; }, "SwitcherPanel");
        }

        public void Dispose()
        {
            _panel.Disconnect();
            _host.Dispose();
        }

        /// <summary>
        /// The next event of the type the panel got, skipping others; null when none comes.
        /// </summary>
        private IEvent Next(string type, int timeout_ms = 5000)
        {
            IEvent found = null;
            ManCamHost.PumpUntil(() =>
            {
                IEvent evt;
                while (found == null && _events.TryTake(out evt))
                    if (evt.Type == type)
                        found = evt;
                return found != null;
            }, timeout_ms);
            return found;
        }

        private static string[] Devices(IEvent list)
        {
            return list.Cast<IValueContainer>().Where(n => n.ContainerName == "device").Select(n => n.GetValue("id") + " " + n.GetValue("name")).ToArray();
        }

        [Fact]
        public void SkylarkListsItsClipMapAndPlaysTheChosenOne()
        {
            var skylark = _host.Peer(new HttpPeer(r => "<?xml version=\"1.0\"?><methodResponse><params><param><value><int>1</int></value></param></params></methodResponse>"));
            _host.Start("[Skylark] Solrovan.ManCamSystem.Driver.SkylarkDriverPlugin, SolrovanManCamSystem",
                "ip 127.0.0.1", "port " + skylark.Port, "graphicsclipmap cam1:" + skylark.Port + ",cam2:" + skylark.Port,
                "titrationmoduleaddr CaptionManagerPlugin", "cameracontrolmoduleaddr SwitcherPanel");
            _panel.Subscribe("devices_list", "SwitcherPanel", null, null);

            ManCamHost.Fire("get_device_list", "SwitcherPanel", "SkylarkManagerDriverPlugin");
            Assert.Equal(new[] { "cam1 Camera 1", "cam2 Camera 2" }, Devices(Next("devices_list")));

            ManCamHost.Fire("set_status", "SwitcherPanel", "SkylarkManagerDriverPlugin", "active_camera", "cam2");
            Assert.Contains("<methodName>start</methodName>", skylark.Next("POST"));
            Assert.Contains("<methodName>play_set_clip</methodName><params><param><value><string>cam2</string>", skylark.Next("POST"));
            Assert.Equal("cam2", Next("status").GetValue("active_camera"));
        }

        [Fact]
        public void AtemListsItsInputsAndTakesTheChosenOneToProgram()
        {
            var atem = _host.Peer(new TcpPeer("name ATEM Test\ninput 1 Camera 1\ninput 2 Camera 2\nprogram 1\npreview 2\nend\n",
                line => line.StartsWith("program ") ? line + "\n" : null));
            _host.Start("[ATEM] Solrovan.ManCamSystem.Driver.BMDriverPlugin, SolrovanManCamSystem",
                "ip 127.0.0.1:" + atem.Port, "cameracontrolmoduleaddr SwitcherPanel");
            _panel.Subscribe("devices_list", "SwitcherPanel", null, null);

            // The driver joins the bus and connects on a thread of its own; until then nobody
            // answers or its list is empty.
            string[] devices = null;
            Assert.True(ManCamHost.PumpUntil(() =>
            {
                ManCamHost.Fire("get_device_list", "SwitcherPanel", "BMDriverManagerPlugin");
                var list = Next("devices_list", 200);
                devices = list == null ? new string[0] : Devices(list);
                return devices.Length > 0;
            }, 10000));
            Assert.Equal(new[] { "1 Camera 1", "2 Camera 2" }, devices);

            ManCamHost.Fire("set_status", "SwitcherPanel", "BMDriverManagerPlugin", "active_camera", "2");
            Assert.True(atem.WaitFor("program 2\n"));
            Assert.Equal("2", Next("status").GetValue("active_camera"));
        }
    }
}
