using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Solrovan.AirSchedule;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.ManCamSystem.Objects.Driver.Panasonic;
using Solrovan.ManCamSystem.Objects.Driver.ViscaJvc;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The PTZ camera drivers (004) behind the camera-control driver, over the cameras of the
    /// sample's schedule folder as the camera-control server (VaddioDriverPlugin, whose WCF host
    /// can't open under Mono) takes them: a preset recall reaches each camera in its protocol.
    /// </summary>
    public class PtzTests
    {
        [Fact]
        public void PresetRecallReachesPanasonicJvcAndViscaCameras()
        {
            using (var host = new ManCamHost())
            {
                var panasonic = host.Peer(new HttpPeer());
                var jvc = host.Peer(new HttpPeer(r => r.StartsWith("POST") ? "{\"Response\":{\"Result\":\"Success\",\"Requested\":\"SetPTZPreset\"}}" : "", "Set-Cookie: SESSIONID=s1\r\n"));
                var visca = host.Peer(new TcpPeer());
                host.Start();
                // The folder's advanced node (mancam/Studio/advanced.xml), as schedule_name reads it.
                var devices = new Schedule(ScheduleManager.GetScheduleFolders(true).Single(f => f.Name == "Studio")).VideoDevices;
                Assert.Equal(new[] { CameraProtocolType.Panasonic, CameraProtocolType.ViscaJvc, CameraProtocolType.Visca }, devices.Select(d => d.ProtocolType).ToArray());
                devices[0].Port = panasonic.Port.ToString();
                devices[1].Port = jvc.Port.ToString();
                devices[2].Port = visca.Port.ToString();
                var driver = new CameraControlDriver(host.Host.Plugins.FirstOrDefault(), devices);
                var cameras = driver.GetDevices();
                // The service calls the driver on threads of its own.
                Action<int, IDevicePreset> recall = (camera, preset) => Task.Run(() =>
                {
                    driver.SetActiveCamera(cameras[camera]);
                    driver.SelectPreset(preset);
                });

                recall(0, new PanasonicPreset { PanPosition = 0x8000, TiltPosition = 0x8000, FocusAuto = true, IrisAuto = true, WhiteBalanceAuto = true });
                Assert.StartsWith("GET /cgi-bin/aw_ptz?cmd=%23APC80008000", panasonic.Next("aw_ptz"));

                recall(1, new ViscaJvcPreset { CameraPresetId = 3 });
                Assert.Equal("GET /api.php", jvc.Next("GET"));
                var post = jvc.Next("POST");
                Assert.StartsWith("POST /cgi-bin/api.cgi {\"Request\":{\"Command\":\"SetPTZPreset\",\"SessionID\":\"s1\"", post);
                Assert.Contains("\"No\":3", post);

                recall(2, new ViscaPreset { PanSpeed = 12, TiltSpeed = 10, FocusAuto = true, IrisAuto = true });
                Assert.True(ManCamHost.PumpUntil(() => visca.Received.Length >= 15));
                Assert.StartsWith("81 01 06 02 0C 0A", TcpPeer.Hex(visca.Received));
                driver.Dispose();
            }
        }

        [Fact]
        public void CameraControlServerOnABusyPortSaysItCannotOpen()
        {
            var busy = new TcpListener(IPAddress.Loopback, 0);
            busy.Start();
            var log = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(log);
            try
            {
                using (var host = new ManCamHost())
                {
                    host.Start("[CameraControl] Solrovan.ManCamSystem.Driver.VaddioDriverPlugin, SolrovanManCamSystem",
                        "address 127.0.0.1", "port " + ((IPEndPoint)busy.LocalEndpoint).Port, "schedule_name Studio");
                    Assert.True(ManCamHost.PumpUntil(() => log.ToString().Contains("Can`t open Device Driver service")));
                }
            }
            finally
            {
                Console.SetError(stderr);
                busy.Stop();
            }
        }
    }
}
