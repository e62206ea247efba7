using System.Linq;
using System.Windows.Forms;
using Solrovan.Actions;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.RemoteControl;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The remote panel (004) and its hot keys, which the host lists at the extension point
    /// "MainHotKeys": each mode hot key reaches the scene manager's camera manager.
    /// </summary>
    public class RemotePanelTests
    {
        [Fact]
        public void ModeHotKeysReachTheCameraManager()
        {
            using (var host = new ManCamHost())
            {
                host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                    "automaticmode 1",
                    "[RemoteControl] Solrovan.ManCamSystem.RemoteControl.RemoteControlPlugin, SolrovanManCamSystem");
                Assert.Empty(host.Host.Errors);
                var scenes = host.Show<SceneManagerPlugin>();
                var panel = host.Plugin<RemoteControlPlugin>();
                // The panel shows the active scene's cameras once the camera manager told it.
                Assert.True(ManCamHost.PumpUntil(() => ManCamHost.Field<GroupBox>(panel, "ControlButtonsPanel").Controls.Count == 3));
                var camera = ManCamHost.Field<object>(ManCamHost.Field<CameraManager>(scenes, "CamManager"), "SwitchLogic");
                var state = (UsingCamera)camera.GetType().GetProperty("CurrentCamera").GetValue(camera);
                var label = ManCamHost.Field<ToolStripStatusLabel>(scenes, "ModeTypeLabel");
                var keys = host.Host.Actions["MainHotKeys"];
                System.Action<string> press = uid => keys.Single(a => a.Info.UID == uid).Do(null, null);

                press("ManualMode");
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Manual mode"));
                Assert.False(state.AutomaticMode);
                press("AutomaticMode");
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Automatic mode"));
                press("RemoteOff");
                Assert.True(ManCamHost.PumpUntil(() => !state.RemoteMode));
                press("RemoteOn");
                Assert.True(ManCamHost.PumpUntil(() => state.RemoteMode));
            }
        }
    }
}
