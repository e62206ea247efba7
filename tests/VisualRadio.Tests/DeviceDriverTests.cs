using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Panasonic;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Drivers.ViscaJvc;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// A camera's preset applied through the devices component of the scene manager, started from
    /// samples/visualradio.cfg over a config with the camera, as a scene or an action asks for it;
    /// each driver talks to a camera of the test's own.
    /// </summary>
    public class DeviceDriverTests
    {
        /// <summary>
        /// The devices component's answer to a request for the camera's one preset; the host then
        /// shuts the plug-in down, with no error.
        /// </summary>
        private static LocalEventType? ApplyPreset(DeviceConfig device, BaseDevicePreset preset)
        {
            device.Presets.Add(new DevicePresetConfig { Id = 1, Preset = preset });
            device.SerializePresets();
            using (var folder = new SampleFolder(new PluginConfig { ConfigVersion = "1", Devices = { device } }))
            using (var host = new PluginHost())
            {
                host.Load(folder.HostConfig);
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;
                var local = new LocalCatcher(plugin.EventManager);
                var guid = Guid.NewGuid();
                plugin.EventManager.FireEvent(new DeviceSetPresetEvent(null, LocalEventType.Request, guid, device.Id, 1));
                var reply = local.Next<DeviceSetPresetEvent>(10000, e => e.Guid == guid && e.Type != LocalEventType.Request);
                host.Shutdown();
                Assert.Empty(host.Errors);
                return reply?.Type;
            }
        }

        [Fact]
        public void ACameraWhoseDriverTheFactoryRefusesIsAnsweredFailed()
        {
            // VISCA addresses go from 1 to 7.
            var device = new DeviceConfig { Id = 1, Name = "Cam 8", ProtocolType = CameraProtocolType.Visca, IpAddress = "127.0.0.1", Port = "5678", CameraId = 8 };
            Assert.Equal(LocalEventType.Failed, ApplyPreset(device, new ViscaPreset()));
        }

        [Fact]
        public void PanasonicCameraIsAskedItsPowerAndMovedToThePresetOverHttp()
        {
            // A query of model or power is answered with its value, any other command echoed.
            using (var camera = new HttpCameraPeer(request =>
            {
                var cmd = Uri.UnescapeDataString(Regex.Match(request, "cmd=([^&]*)").Groups[1].Value);
                return cmd == "QID" ? "OID:AW-HE130" : cmd == "QSV" ? "QSV:1.00" : cmd == "#O" ? "p1" : cmd.TrimStart('#');
            }))
            {
                var device = new DeviceConfig { Id = 1, Name = "Pana", ProtocolType = CameraProtocolType.Panasonic, IpAddress = "127.0.0.1", Port = camera.Port.ToString() };
                var preset = new PanasonicCameraPreset { PanPosition = 0x8000, TiltPosition = 0x7000, PlaybackSpeed = 30, ZoomPosition = 0x555, FocusAuto = true, AutoMode = true };
                Assert.Equal(LocalEventType.Done, ApplyPreset(device, preset));
                Assert.Equal(new[]
                {
                    "GET /cgi-bin/aw_cam?cmd=QID&res=1", "GET /cgi-bin/aw_cam?cmd=QSV&res=1",
                    "GET /cgi-bin/aw_ptz?cmd=%23O&res=1", "GET /cgi-bin/aw_ptz?cmd=%23APS800070001D2&res=1", "GET /cgi-bin/aw_ptz?cmd=%23AXZ555&res=1",
                    "GET /cgi-bin/aw_ptz?cmd=%23D11&res=1", "GET /cgi-bin/aw_cam?cmd=XSF:4&res=1"
                }, Enumerable.Range(0, 7).Select(i => camera.Next()));
            }
        }

        [Theory]
        [InlineData("SessionID=s1")]
        [InlineData("SessionID=s1; path=/")]
        public void JvcCameraRecallsItsPresetByJsonOverHttpInItsSession(string session_cookie)
        {
            using (var camera = new HttpCameraPeer(request => request.StartsWith("POST") ? "{\"Response\":{\"Requested\":\"SetPTZPreset\",\"Result\":\"Success\"}}" : ""))
            {
                // A camera that asks no login: Mono's HttpClient fails on a Digest challenge.
                camera.Headers = "Set-Cookie: " + session_cookie + "\r\n";
                var device = new DeviceConfig { Id = 1, Name = "JVC", ProtocolType = CameraProtocolType.ViscaJvc, IpAddress = "127.0.0.1", Port = camera.Port.ToString() };
                Assert.Equal(LocalEventType.Done, ApplyPreset(device, new ViscaJvcPreset { CameraPresetId = 3 }));
                Assert.Equal("GET /api.php", camera.Next());
                Assert.Equal("POST /cgi-bin/api.cgi {\"Request\":{\"Command\":\"SetPTZPreset\",\"SessionID\":\"s1\",\"Params\":{\"No\":3,\"Operation\":\"Move\"}}}", camera.Next());
            }
        }
    }
}
