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

                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
                Assert.Equal("wide-0", peer.NextRecalled());

                // Back on the wide shot when nobody speaks, then away from it again: the other
                // preset, used less, is recalled.
                ManCamHost.MicrophoneActive("guest_mic", false);
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));
                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
                Assert.Equal("wide-1", peer.NextRecalled());
            }
        }
    }
}
