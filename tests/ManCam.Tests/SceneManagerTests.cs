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
                var grid = ManCamHost.Field<DataGridView>(window, "ScenesDataGridView");
                Assert.Equal(new[] { "Talk", "Wide only" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["SceneName"].Value));

                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                ManCamHost.Field<ToolStripMenuItem>(window, "ActivateToolStripMenuItem").PerformClick();

                Assert.Equal(true, grid.Rows[0].Cells["Active"].Value);
                // The wide shot is the scene's view before anyone speaks.
                Assert.StartsWith("GET /api/?function=CutDirect&input=Wideshot", vmix.Next("CutDirect"));
            }
        }
    }
}
