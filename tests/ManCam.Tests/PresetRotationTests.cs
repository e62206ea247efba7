using System.Linq;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.ManCamSystem.Objects;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// PTZ preset rotation of the scene manager (004): when the switch leaves a camera, the
    /// camera's least-used preset is the one recalled next.
    /// </summary>
    public class PresetRotationTests
    {
        [Fact]
        public void CameraSwitchedAwayFromRecallsItsLeastUsedPreset()
        {
            using (var host = new ManCamHost())
            {
                var vmix = host.Peer(new HttpPeer());
                var wide = "User\\SceneManagerSettings\\Rule_0\\DeviceMap_2\\";
                host.Host.Settings.SetValue(wide + "VaddioCameraPresetsCount", "3");
                foreach (var i in new[] { 0, 1, 2 })
                    host.Host.Settings.SetValue(wide + "VaddioCameraPreset_" + i + "\\CameraPresetId", "wide-" + i);
                host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                    "automaticmode 1", "cameradelay 0",
                    "[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin");
                var settings = ManCamHost.Field<SceneManagerSettings>(host.Plugin<SceneManagerPlugin>(), "Settings");
                var presets = settings.SceneManager.GetActiveScene().DeviceMapItems[2].CameraPresets.Cast<DevicePresetProxyDynamic>().ToList();
                presets[0].SwitchCount = 2;
                presets[1].SwitchCount = 0;
                presets[2].SwitchCount = 1;
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));

                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));

                Assert.True(ManCamHost.PumpUntil(() => presets[1].SwitchCount == 1));
                Assert.Equal(new long[] { 2, 1, 1 }, presets.Select(p => p.SwitchCount));
            }
        }
    }
}
