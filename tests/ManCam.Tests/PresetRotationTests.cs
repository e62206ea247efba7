using System.Linq;
using System.Reflection;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.ManCamSystem.Objects;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// PTZ preset rotation of the scene manager (004): when the switch leaves a camera, the
    /// camera-control service recalls the camera's least-used preset.
    /// </summary>
    public class PresetRotationTests
    {
        [Fact]
        public void CameraSwitchedAwayFromRecallsItsLeastUsedPreset()
        {
            using (var peer = new CameraControlPeer())
            using (var host = new ManCamHost())
            {
                var vmix = host.Peer(new HttpPeer());
                var wide = "User\\SceneManagerSettings\\Rule_0\\DeviceMap_2\\";
                host.Host.Settings.SetValue(wide + "VaddioCameraPresetsCount", "2");
                foreach (var i in new[] { 0, 1 })
                    host.Host.Settings.SetValue(wide + "VaddioCameraPreset_" + i + "\\CameraPresetId", "wide-" + i);
                peer.SetAddressIn(host);
                host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                    "automaticmode 1", "cameradelay 0",
                    "[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin");
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));
                // The scene manager has joined the service.
                Assert.True(ManCamHost.PumpUntil(() => peer.ListsServed == 1, 20000));

                // The wide shot's presets as the scene manager counts them: wide-0 recalled more
                // often than wide-1, but longer ago.
                var settings = (SceneManagerSettings)typeof(SceneManagerPlugin).GetField("Settings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host.Plugin<SceneManagerPlugin>());
                var presets = settings.SceneManager.GetActiveScene().GetVirtualDevice("cam_wide").CameraPresets.Cast<DevicePresetProxyDynamic>().ToList();
                presets[0].SwitchCount = 2;
                presets[1].SwitchCount = 1;

                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
                Assert.Equal("wide-1", peer.NextRecalled());

                // Back on the wide shot when nobody speaks, then away from it again: both used as
                // often now, the one recalled longer ago.
                ManCamHost.MicrophoneActive("guest_mic", false);
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));
                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
                Assert.Equal("wide-0", peer.NextRecalled());
            }
        }
    }
}
