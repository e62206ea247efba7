using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.ManCamSystem.CmnForms;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The scene dialog (004) as the scene window opens it: a camera's presets with the default
    /// one, its detectors and its caption text.
    /// </summary>
    public class SceneDialogTests
    {
        private const string Scene = "User\\SceneManagerSettings\\Rule_0\\";

        private static SceneManagerPlugin StartScenes(ManCamHost host, params string[] more)
        {
            host.Start(new[] { "[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                "automaticmode 1", "cameradelay 0" }.Concat(more).ToArray());
            return host.Show<SceneManagerPlugin>();
        }

        /// <summary>
        /// Edits the window's first scene with its dialog, on the camera row given.
        /// </summary>
        internal static void EditScene(SceneManagerPlugin window, int camera, Action<SceneSettings> fill)
        {
            var grid = ManCamHost.Find<DataGridView>(window, "ScenesDataGridView");
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            var edit = ManCamHost.Item(ManCamHost.Find<ToolStrip>(window, "PresetsEditToolStrip"), "EditPresetButton");
            ManCamHost.Dialog<SceneSettings>(edit.PerformClick, scene =>
            {
                var maps = ManCamHost.Find<DataGridView>(scene, "MapsGridView");
                maps.CurrentCell = maps.Rows[camera].Cells[0];
                fill(scene);
            });
        }

        private static void Presets(SceneSettings scene, Action<CheckedListBox, ComboBox> fill)
        {
            ManCamHost.Dialog<ItemSelectedWithDefaultDlg>(ManCamHost.Find<Button>(scene, "PresetsButton").PerformClick,
                dlg => fill(ManCamHost.Find<CheckedListBox>(dlg, "CheckedItems"), ManCamHost.Find<ComboBox>(dlg, "DefaultComboBox")), "ApplyBtn");
        }

        [Fact]
        public void CameraPresetsAndDefaultAreKeptAndTheDefaultIsRecalled()
        {
            using (var peer = new CameraControlPeer(new ViscaPreset { Id = "p1", Name = "Host close" },
                new ViscaPreset { Id = "p2", Name = "Host wide" }, new ViscaPreset { Id = "p3", Name = "Guest close" }))
            {
                string saved;
                using (var host = new ManCamHost())
                {
                    peer.SetAddressIn(host);
                    var window = StartScenes(host);
                    // The first net.tcp connection under Mono takes seconds.
                    Assert.True(ManCamHost.PumpUntil(() => peer.ListsServed == 1, 20000));
                    EditScene(window, 0, scene => Presets(scene, (list, defaults) =>
                    {
                        list.SetItemChecked(0, true);
                        list.SetItemChecked(1, true);
                        defaults.SelectedIndex = 2;
                    }));
                    // The edited scene is the active one: it starts again, with its cameras'
                    // default presets.
                    Assert.Equal("p2", peer.NextRecalled());
                    host.Host.Shutdown();
                    saved = host.Host.Settings.SaveToXmlStr();
                }

                using (var host = new ManCamHost())
                {
                    host.Host.Settings.LoadFromXmlStr(saved);
                    peer.SetAddressIn(host);
                    var window = StartScenes(host);
                    Assert.True(ManCamHost.PumpUntil(() => peer.ListsServed == 2, 20000));
                    string[] chosen = null;
                    string fallback = null;
                    EditScene(window, 0, scene => Presets(scene, (list, defaults) =>
                    {
                        chosen = list.CheckedItems.Cast<string>().ToArray();
                        fallback = defaults.Text;
                    }));
                    Assert.Equal(new[] { "Host close", "Host wide" }, chosen);
                    Assert.Equal("Host wide", fallback);
                    Assert.Equal("p2", peer.NextRecalled());
                }
            }
        }

        [Fact]
        public void SwitcherDevicePickedForACameraIsWhatTheSwitchGoesTo()
        {
            using (var host = new ManCamHost())
            {
                Func<string, string> answer = r => "<?xml version=\"1.0\"?><methodResponse><params><param><value><int>0</int></value></param></params></methodResponse>";
                var skylark = host.Peer(new HttpPeer(answer));
                var layer1 = host.Peer(new HttpPeer(answer));
                var layer2 = host.Peer(new HttpPeer(answer));
                // Skylark's layers, as Settings > Switcher devices... receives them.
                var root = "User\\SceneManagerSettings\\";
                host.Host.Settings.SetValue(root + "CameraControlPlugin", "SkylarkManagerDriverPlugin");
                host.Host.Settings.SetValue(root + "PhysDeviceList\\DevicesCount", 2);
                host.Host.Settings.SetValue(root + "PhysDeviceList\\PhysDevice_0\\Id", layer1.Port.ToString());
                host.Host.Settings.SetValue(root + "PhysDeviceList\\PhysDevice_0\\Name", "Camera 1");
                host.Host.Settings.SetValue(root + "PhysDeviceList\\PhysDevice_1\\Id", layer2.Port.ToString());
                host.Host.Settings.SetValue(root + "PhysDeviceList\\PhysDevice_1\\Name", "Camera 2");
                var window = StartScenes(host, "[Skylark] Solrovan.ManCamSystem.Driver.SkylarkDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + skylark.Port, "layers " + layer1.Port + "," + layer2.Port,
                    "titrationmoduleaddr CaptionManagerPlugin", "cameracontrolmoduleaddr VisualRadioPlugin");

                // The wide shot's physical device picked in its list.
                EditScene(window, 2, scene =>
                {
                    var maps = ManCamHost.Find<DataGridView>(scene, "MapsGridView");
                    maps.CurrentCell = maps.Rows[2].Cells[2];
                    Assert.True(maps.BeginEdit(true));
                    ((ComboBox)maps.EditingControl).SelectedIndex = 2;
                });
                Assert.StartsWith("POST /RPC2 <methodCall><methodName>start</methodName>", layer2.Next("start"));
            }
        }

        [Fact]
        public void CameraWithTwoDetectorsKeepsBothAfterItsPriorityIsEdited()
        {
            using (var host = new ManCamHost())
            {
                host.Host.Settings.SetValue(Scene + "DeviceMap_0\\DetectorsCount", "2");
                host.Host.Settings.SetValue(Scene + "DeviceMap_0\\Detector_1\\DetectorId", "det-guest-mic");
                var window = StartScenes(host);
                EditScene(window, 0, scene => ManCamHost.Find<DataGridView>(scene, "MapsGridView").Rows[0].Cells[4].Value = DetectorPriority.High);
                host.Host.Shutdown();

                Assert.Equal("4", host.Host.Settings.GetValue(Scene + "DeviceMap_0\\Priority"));
                Assert.Equal("2", host.Host.Settings.GetValue(Scene + "DeviceMap_0\\DetectorsCount"));
                Assert.Equal("det-host-mic", host.Host.Settings.GetValue(Scene + "DeviceMap_0\\Detector_0\\DetectorId"));
                Assert.Equal("det-guest-mic", host.Host.Settings.GetValue(Scene + "DeviceMap_0\\Detector_1\\DetectorId"));
            }
        }

        [Fact]
        public void CaptionTextSetInTheDialogIsWhatTheCaptionPlays()
        {
            using (var host = new ManCamHost())
            {
                var vmix = host.Peer(new HttpPeer());
                var orad = host.Peer(new TcpPeer());
                var window = StartScenes(host,
                    "[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin",
                    "[Captions] Solrovan.ManCamSystem.CaptionManager.CaptionManagerPlugin, SolrovanManCamSystem",
                    "device Orad OradDriverManagerPlugin",
                    "[Orad] Solrovan.ManCamSystem.Driver.OradDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + orad.Port, "titrationmoduleaddr CaptionManagerPlugin");
                EditScene(window, 1, scene => ManCamHost.Dialog<EditStringItemForm>(ManCamHost.Find<Button>(scene, "CaptionButton").PerformClick,
                    text => ManCamHost.Find<TextBox>(text, "NameTextBox").Text = "Bob Guest;Second guest", "ApplyButton"));
                Assert.Contains("input=Wideshot", vmix.Next("CutDirect"));

                // The scene's caption action (LowerThird, on Orad) plays the guest camera's text
                // when the switch goes to it.
                ManCamHost.MicrophoneActive("guest_mic");
                Assert.Contains("input=Guest1", vmix.Next("CutDirect"));
                Assert.True(orad.WaitFor("\r\n"));
                Assert.Contains("<Value>Bob Guest</Value>", orad.Received);
            }
        }
    }
}
