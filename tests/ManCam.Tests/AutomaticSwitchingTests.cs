using System;
using System.Linq;
using Solrovan.AirSchedule;
using Solrovan.Events;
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
        public void VideoThePlayerPlaysSwitchesToTheCameraOfItsDetector()
        {
            using (var host = new ManCamHost())
            {
                // The player's detector (its module's address), on the guest camera beside the
                // guest microphone.
                var root = "User\\SceneManagerSettings\\";
                host.Host.Settings.SetValue(root + "DetectorList\\DetectorsCount", 3);
                host.Host.Settings.SetValue(root + "DetectorList\\Detector_2\\Id", "det-player");
                host.Host.Settings.SetValue(root + "DetectorList\\Detector_2\\Name", "Player");
                host.Host.Settings.SetValue(root + "DetectorList\\Detector_2\\DetectorId", "NotifyPlayer");
                host.Host.Settings.SetValue(root + "DetectorList\\Detector_2\\DetectorType", 1);
                host.Host.Settings.SetValue(root + "Rule_0\\DeviceMap_1\\DetectorsCount", "2");
                host.Host.Settings.SetValue(root + "Rule_0\\DeviceMap_1\\Detector_1\\DetectorId", "det-player");
                var vmix = Start(host, "1");
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));

                // The player notifies its progress in the studio clip (mancam/Studio/2030-01-01.txt).
                var block = ScheduleManager.GetScheduleFolder("Studio").OpenSchedule(new DateTime(2030, 1, 1)).Blocks.Cast<IScheduleBlock>().First();
                var evt = EventManager.CreateDigiEvent();
                evt.Type = "NOTIFY";
                evt.Sender = "NotifyPlayer";
                evt.Receiver = "VisualRadioPlugin";
                var progress = evt.CreateNode("PROGRESS", "");
                progress.SetValue("ELEMS", 1);
                var elem = progress.CreateNode("ELEM_0", "");
                elem.SetValue("ID", 2);
                elem.SetValue("BLK_FILE_NAME", block.FileName);
                elem.SetValue("NAME", "Studio clip");
                elem.SetValue("POS_S10", 100);
                EventManager.FireEvent(evt);
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
            }
        }

        [Fact]
        public void WithoutAWideShotToInsertTheCameraStillGoesFromSpeakerToSpeaker()
        {
            using (var host = new ManCamHost())
            {
                // The talk scene with its wide shot as an external view, asked to cut through a
                // wide shot.
                host.Host.Settings.SetValue("User\\SceneManagerSettings\\Rule_0\\DeviceMap_2\\CameraPlanType", "3");
                host.Host.Settings.SetValue("User\\SceneManagerSettings\\Rule_0\\ViewLogicParamNode\\IsSwitchWithCmnView", "1");
                var vmix = Start(host, "1");
                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));

                // The host's microphone outranks the guest's, still on.
                ManCamHost.MicrophoneActive("host_mic");
                Assert.Contains("input=Host", vmix.Next("CutDirect"));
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
