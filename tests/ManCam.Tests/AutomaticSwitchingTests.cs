using System;
using System.Linq;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// Automatic camera switching of the scene manager (004): the signal detector's status of a
    /// microphone switches vMix to the camera the active scene maps it to.
    /// </summary>
    public class AutomaticSwitchingTests
    {
        private static HttpPeer Start(ManCamHost host, string automatic_mode)
        {
            var vmix = host.Peer(new HttpPeer());
            host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                "automaticmode " + automatic_mode, "cameradelay 0",
                "[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin");
            return vmix;
        }

        [Fact]
        public void ActiveMicrophoneSwitchesToItsCameraAfterTheScenesDelay()
        {
            using (var host = new ManCamHost())
            {
                var vmix = Start(host, "1");
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));

                var spoke = DateTime.Now;
                ManCamHost.MicrophoneActive("host_mic");
                Assert.Contains("input=Host", vmix.Next("CutDirect"));
                // The scene's ChangeToActiveMic is 1000 ms.
                Assert.True(DateTime.Now - spoke >= TimeSpan.FromMilliseconds(900));
            }
        }

        [Fact]
        public void ManualModeDoesNotSwitch()
        {
            using (var host = new ManCamHost())
            {
                var vmix = Start(host, "0");
                ManCamHost.MicrophoneActive("host_mic");
                ManCamHost.PumpUntil(() => false, 2500);
                Assert.DoesNotContain(vmix.Requests, r => r.Contains("CutDirect"));
            }
        }
    }
}
