using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Host;
using Solrovan.Events;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Components.Specific.Detectors.Events;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Brains;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Events;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Brains;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.BL.Models.Types;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The VisualRadio scene manager (082) as the host starts it from samples/visualradio.cfg, and
    /// its vMix mixer brain and scene brain on their local bus.
    /// </summary>
    public class VisualRadioTests
    {
        private static readonly string SampleConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples", "visualradio.cfg");

        [Fact]
        public void SignalDetectorStatusFromTheBusReachesTheLocalBusByChannel()
        {
            using (var host = new PluginHost())
            {
                host.Start(File.ReadAllLines(SampleConfig));
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;
                var local = new LocalCatcher(plugin.EventManager);

                // As 004's SignalDetector sends it: one "channel" node a detector, status 0 or 1.
                var evt = EventManager.CreateDigiEvent();
                evt.Type = "status";
                evt.Sender = "SignalDetectorManagerPlugin";
                evt.Receiver = "VisualRadioPlugin";
                var mic = evt.CreateNode("channel", "");
                mic.SetValue("id", "MIC1");
                mic.SetValue("status", 1);
                var player = evt.CreateNode("channel", "");
                player.SetValue("id", "PLAYER1");
                player.SetValue("status", 0);
                EventManager.FireEvent(evt);

                var states = local.Next<ExternalDetectorsStateChangedEvent>().DetectorStates;
                Assert.True(states["MIC1"]);
                Assert.False(states["PLAYER1"]);
            }
        }

        [Fact]
        public void VmixMixerBrainCutsToTheSourceOnTheMixerAtItsAddress()
        {
            var vmix = new TcpListener(IPAddress.Loopback, 0);
            vmix.Start();
            var request = Task.Run(() => ServeOnce(vmix));
            try
            {
                var mixer = new MixerConfig
                {
                    Id = 1, Name = "vMix", MixerType = MixerType.Vmix, IpAddress = "127.0.0.1", Port = ((IPEndPoint)vmix.LocalEndpoint).Port,
                    Sources = { new VideoSourceConfig { Id = 5, Name = "Camera 2" } }
                };
                using (var events = new LocalEventManager())
                using (new VmixMixerBrain(events))
                {
                    var local = new LocalCatcher(events);
                    var guid = Guid.NewGuid();
                    events.FireEvent(new MixerActionEvent(this, LocalEventType.Request, guid, MixerActionType.SetActiveSource,
                        new SetActiveSourceParams(mixer, 5, null, SourceTransition.Cut, 0)));

                    Assert.True(request.Wait(5000));
                    Assert.Equal("GET /api/?Function=CutDirect&Input=Camera%202 HTTP/1.1", request.Result);
                    var reply = local.Next<MixerActionEvent>(5000, e => e.Type != LocalEventType.Request);
                    Assert.Equal(LocalEventType.Done, reply.Type);
                    Assert.Equal(guid, reply.Guid);
                }
            }
            finally
            {
                vmix.Stop();
            }
        }

        [Fact]
        public void AutoModeAsksForTheSourceOfTheDetectorThatHearsASignal()
        {
            var mixer = new MixerConfig { Id = 1, MixerType = MixerType.Vmix, Sources = { new VideoSourceConfig { Id = 1, Name = "Cam1" }, new VideoSourceConfig { Id = 2, Name = "Cam2" } } };
            var scene = new SceneConfig { Id = 1, MixerId = 1 };
            scene.Sources.Add(new SceneSourceConfig { Id = 10, Type = SceneSourceType.ClosePlan, VideoSourceId = 1, DetectorIds = { 100 } });
            scene.Sources.Add(new SceneSourceConfig { Id = 20, Type = SceneSourceType.ClosePlan, VideoSourceId = 2, DetectorIds = { 200 } });
            var config = new SceneFullConfig(scene, mixer, new List<DetectorConfig> { new DetectorConfig { Id = 100 }, new DetectorConfig { Id = 200 } });
            var state = new SceneState(config) { AutoMode = true };
            state.DetectorStates[200].IsActive = true;

            using (var events = new LocalEventManager())
            {
                var local = new LocalCatcher(events);
                using (new VmixSceneBrain(events, config, state))
                {
                    var request = local.Next<SceneActionEvent>(5000, e => e.Type == LocalEventType.Request);
                    Assert.Equal(SceneRequestActionType.ChangeActiveSource, request.Action);
                    Assert.Equal(20, request.Param);
                }
            }
        }

        [Fact]
        public void AutoModeShowsTheActiveCloseUpNotAnActiveWideshotOfHigherPriority()
        {
            var mixer = new MixerConfig { Id = 1, MixerType = MixerType.Vmix, Sources = { new VideoSourceConfig { Id = 1, Name = "Cam1" }, new VideoSourceConfig { Id = 2, Name = "Wide" } } };
            var scene = new SceneConfig { Id = 1, MixerId = 1 };
            scene.Sources.Add(new SceneSourceConfig { Id = 10, Type = SceneSourceType.ClosePlan, VideoSourceId = 1, DetectorIds = { 100 } });
            scene.Sources.Add(new SceneSourceConfig { Id = 30, Type = SceneSourceType.WideshotPlan, Priority = SceneSourcePriority.High, VideoSourceId = 2, DetectorIds = { 300 } });
            var config = new SceneFullConfig(scene, mixer, new List<DetectorConfig> { new DetectorConfig { Id = 100 }, new DetectorConfig { Id = 300 } });
            var state = new SceneState(config) { AutoMode = true };
            state.DetectorStates[100].IsActive = true;
            state.DetectorStates[300].IsActive = true;

            using (var events = new LocalEventManager())
            {
                var local = new LocalCatcher(events);
                using (new VmixSceneBrain(events, config, state))
                {
                    var request = local.Next<SceneActionEvent>(5000, e => e.Type == LocalEventType.Request);
                    Assert.Equal(10, request.Param);
                }
            }
        }

        private static string ServeOnce(TcpListener listener)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var request_line = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                stream.Write(reply, 0, reply.Length);
                return request_line;
            }
        }
    }
}
