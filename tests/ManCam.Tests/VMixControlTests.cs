using System.Linq;
using Solrovan.ManCamSystem.RemoteControl;
using Solrovan.ManCamSystem.RemoteControl.Managers;
using Solrovan.Plugins;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// vMix control (004): the vMix panel's manager (VMixRemoteControlManager, as 061/078 use it)
    /// switches streaming, recording, the CG overlay and emergency mode, and the camera manager
    /// plays a lower third.
    /// </summary>
    public class VMixControlTests
    {
        [Fact]
        public void PanelCommandsAndLowerThirdReachVmixAsItsFunctions()
        {
            using (var host = new ManCamHost())
            {
                var vmix = host.Peer(new HttpPeer());
                host.Start("[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin");
                var panel = new VMixRemoteControlManager();
                panel.Activate(new RemoteControlManagerSettings((IPluginSitePersist)host.Host.Plugins.Single()));
                string confirmed = null;
                panel.OnUpdateSpecificDriverStateEventHandler += (name, state) => confirmed = name + " " + state;

                panel.SetStreamMode(true);
                Assert.StartsWith("GET /api/?function=StartStreaming", vmix.Next("function="));
                Assert.True(ManCamHost.PumpUntil(() => confirmed == "set_stream_mode True"));
                panel.SetStreamMode(false);
                Assert.StartsWith("GET /api/?function=StopStreaming", vmix.Next("function="));
                panel.SetRecMode(true);
                Assert.StartsWith("GET /api/?function=StartRecording", vmix.Next("function="));
                panel.SetRecMode(false);
                Assert.StartsWith("GET /api/?function=StopRecording", vmix.Next("function="));
                panel.SetCgMode(true);
                Assert.StartsWith("GET /api/?function=OverlayInput1&input=CG", vmix.Next("function="));
                panel.SetEmergencyMode(true);
                Assert.StartsWith("GET /api/?function=CutDirect&input=Emergency", vmix.Next("function="));
                Assert.StartsWith("GET /api/?function=OverlayInput1Off", vmix.Next("function="));
                Assert.StartsWith("GET /api/?function=OverlayInput2Off", vmix.Next("function="));
                panel.SetEmergencyMode(false);
                Assert.StartsWith("GET /api/?function=CutDirect&input=", vmix.Next("function="));
                // The overlay that was on before the emergency comes back.
                Assert.StartsWith("GET /api/?function=OverlayInput1&input=CG", vmix.Next("function="));

                panel.SetAutoLowerMode(true);
                Assert.True(ManCamHost.PumpUntil(() => confirmed == "set_auto_lower_mode True"));
                // As the camera manager sends a scene's caption action with the camera's texts.
                ManCamHost.Fire("remote_play_titration", "VisualRadioPlugin", "VMixDriverManagerPlugin",
                    "cmd", "UpdateTitrationText", "action_name", "LowerThird", "text", "Anna Host;Morning show");
                Assert.StartsWith("GET /api/?function=settext&input=LowerThird&selectedindex=0&value=Anna%20Host", vmix.Next("function="));
                Assert.StartsWith("GET /api/?function=settext&input=LowerThird&selectedindex=1&value=Morning%20show", vmix.Next("function="));
                Assert.StartsWith("GET /api/?function=OverlayInput2&input=LowerThird", vmix.Next("function="));
                panel.Deactivate();
            }
        }
    }
}
