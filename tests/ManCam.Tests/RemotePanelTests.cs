using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.ManCamSystem.CameraManager;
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
        /// <summary>
        /// A caption manager's command to the camera manager to change its mode.
        /// </summary>
        private static void CaptionCommandsMode(string mode)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "status";
            evt.Sender = "CaptionManagerPlugin";
            evt.Receiver = "VisualRadioPlugin";
            var action = evt.CreateNode("simple_action", "");
            action.SetValue("cmd", "ChangeMode");
            var param = action.CreateNode("param", "");
            param.SetValue("id", "Mode");
            param.SetValue("value", mode);
            EventManager.FireEvent(evt);
        }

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
                Assert.True(ManCamHost.PumpUntil(() => ManCamHost.Find<GroupBox>(panel, "ControlButtonsPanel").Controls.Count == 3));
                var label = ManCamHost.Item(ManCamHost.Find<StatusStrip>(scenes, "statusStrip1"), "ModeTypeLabel");
                var keys = host.Host.Actions["MainHotKeys"];
                Action<string> press = uid => keys.Single(a => a.Info.UID == uid).Do(null, null);

                press("ManualMode");
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Manual mode"));
                press("AutomaticMode");
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Automatic mode"));
                press("ManualMode");
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Manual mode"));

                // The camera manager obeys the caption manager only in remote mode, and tells the
                // panel its mode (1: automatic) on each change from the panel or when asked (in
                // manual mode, where it switches nothing on its own).
                var states = new BlockingCollection<IEvent>();
                var watcher = new DelegateEventReceiver(e => { states.Add(e); return null; }, "ModeWatcher");
                watcher.Subscribe("status", "RemoteManagerPlugin", "VisualRadioPlugin", null);
                Func<string[]> twoModes = () =>
                {
                    var modes = new List<string>();
                    IEvent state;
                    Assert.True(ManCamHost.PumpUntil(() =>
                    {
                        while (modes.Count < 2 && states.TryTake(out state))
                            modes.Add(Convert.ToString(state.GetValue("mode")));
                        return modes.Count == 2;
                    }));
                    return modes.ToArray();
                };
                press("RemoteOff");
                CaptionCommandsMode("auto");
                ManCamHost.Fire("get_status", "RemoteManagerPlugin", "VisualRadioPlugin");
                Assert.Equal(new[] { "0", "0" }, twoModes());
                press("RemoteOn");
                CaptionCommandsMode("auto");
                Assert.Equal(new[] { "0", "1" }, twoModes());
                Assert.True(ManCamHost.PumpUntil(() => label.Text == "Automatic mode"));
                watcher.Disconnect();
            }
        }
    }
}
