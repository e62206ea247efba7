using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.CameraManager;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The scene manager window (004) as samples/mancam.cfg starts it, switching through vMix.
    /// </summary>
    public class SceneManagerTests
    {
        private static string[] Names(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["SceneName"].Value).ToArray();
        }

        private static void Select(DataGridView grid, int row)
        {
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        }

        [Fact]
        public void WindowShowsTheScenesAndAnActivatedSceneIsCutToOnVmix()
        {
            using (var host = new ManCamHost())
            {
                var vmix = host.Peer(new HttpPeer());
                // No scene is active until the user activates one.
                host.Host.Settings.SetValue("User\\SceneManagerSettings\\Rule_0\\Active", "0");
                host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem",
                    "automaticmode 1",
                    "[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + vmix.Port, "cameracontrolmoduleaddr VisualRadioPlugin", "titrationmoduleaddr VisualRadioPlugin");
                var window = host.Show<SceneManagerPlugin>();
                var grid = ManCamHost.Find<DataGridView>(window, "ScenesDataGridView");
                Assert.Equal(new[] { "Talk", "Wide only" }, Names(grid));

                Select(grid, 0);
                ManCamHost.Item(grid.ContextMenuStrip, "ActivateToolStripMenuItem").PerformClick();

                Assert.Equal(true, grid.Rows[0].Cells["Active"].Value);
                // The wide shot is the scene's view before anyone speaks.
                Assert.StartsWith("GET /api/?function=CutDirect&input=Wideshot", vmix.Next("CutDirect"));
            }
        }

        [Fact]
        public void SceneIsAddedEditedAndDeletedInTheWindow()
        {
            using (var host = new ManCamHost())
            {
                host.Start("[SceneManager] Solrovan.ManCamSystem.CameraManager.SceneManagerPlugin, SolrovanManCamSystem", "automaticmode 1");
                var window = host.Show<SceneManagerPlugin>();
                var grid = ManCamHost.Find<DataGridView>(window, "ScenesDataGridView");
                var strip = ManCamHost.Find<ToolStrip>(window, "PresetsEditToolStrip");
                Action<string, string> dialog = (button, name) => ManCamHost.Dialog<SceneSettings>(ManCamHost.Item(strip, button).PerformClick,
                    scene => ManCamHost.Find<TextBox>(scene, "NameTextBox").Text = name);

                dialog("AddPresetButton", "Interview");
                Assert.Equal(new[] { "Talk", "Wide only", "Interview" }, Names(grid));
                Select(grid, 2);
                dialog("EditPresetButton", "Interview 2");
                Assert.Equal(new[] { "Talk", "Wide only", "Interview 2" }, Names(grid));

                Select(grid, 1);
                using (var timer = new Timer { Interval = 50 })
                {
                    // The confirmation the window asks for.
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm")?
                        .Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    timer.Start();
                    ManCamHost.Item(strip, "DeletePresetButton").PerformClick();
                }
                Assert.Equal(new[] { "Talk", "Interview 2" }, Names(grid));
                host.Host.Shutdown();
                Assert.Equal("Interview 2", host.Host.Settings.GetValue("User\\SceneManagerSettings\\Rule_1\\Name"));
            }
        }
    }
}
