using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Host;
using Solrovan;
using WpfHost.Extenders;
using Xunit;

namespace WpfTools.Tests
{
    public class WpfHostExtendersTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A service set up and checked on the services settings page is kept in the host's
        /// settings, as one entry when it is edited on a later page; at the next start the
        /// services plug-in starts the services process with it, which serves at the service's
        /// host and port until the host shuts down.
        /// </summary>
        [Fact]
        public void ServiceSetUpOnTheSettingsPageIsStartedAtTheNextStart()
        {
            var dir = Path.Combine(Path.GetTempPath(), "WpfTools.Tests.d3");
            var release = Path.Combine(dir, "D3", "D3", "EXE", "Release");
            Directory.CreateDirectory(release);
            File.Copy(typeof(ServicesModelProcess.Program).Assembly.Location, Path.Combine(release, "ServicesModelProcess.exe"), true);
            var work = Path.Combine(dir, "work");
            Directory.CreateDirectory(work);
            var cfg = Path.Combine(work, "services.cfg");
            File.WriteAllText(cfg, "load WpfHostExtenders\n");
            File.Delete(Path.ChangeExtension(cfg, ".settings.xml"));
            var port = FreePort();
            var old_dir = Environment.CurrentDirectory;
            // D3Services starts ..\D3\D3\EXE\Release\ServicesModelProcess.exe from the current folder.
            Environment.CurrentDirectory = work;
            // The user sets the service up on the page of a host: host and port, checked, applied.
            void SetUp(int service_port)
            {
                using (var host = new PluginHost())
                {
                    host.Load(cfg);
                    var page = host.Pages.Single(p => p.Id == "D3ServicePropertyWnd");
                    using (var form = new Form())
                    {
                        Assert.True(page.Page.CreateChildWnd(form));
                        form.Show();
                        page.Page.ObjectToGui(page.Object);
                        var settings = (Control)page.Page;
                        var list = (CheckedListBox)settings.Controls.Find("checkedListBox1", true).Single();
                        var player = Enumerable.Range(0, list.Items.Count).Single(i => list.Items[i].ToString() == "Player Service");
                        list.SelectedIndex = player;
                        // The service dialog: the user gives host and port and presses OK.
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (s, e) =>
                        {
                            var dialog = Application.OpenForms.OfType<SetPropertyToService>().FirstOrDefault();
                            if (dialog == null)
                                return;
                            timer.Stop();
                            dialog.TextBoxHost = "127.0.0.1";
                            dialog.TextBoxPort = service_port;
                            ((Button)dialog.Controls.Find("button1", true).Single()).PerformClick();
                        };
                        timer.Start();
                        ((Button)settings.Controls.Find("button1", true).Single()).PerformClick();
                        list.SetItemChecked(player, true);
                        Assert.True(page.Apply());
                    }
                }
            }
            try
            {
                // Set up, then edited on a later page: its one entry keeps the new port.
                SetUp(FreePort());
                SetUp(port);
                using (var host = new PluginHost())
                {
                    host.Load(cfg);
                    Assert.Empty(host.Errors);
                    var stored = D3ServicesSettings.Deserialize(SolrovanEnvironment.ConfigurationImpl.GetSettingsNode(typeof(D3ServicesSettings)).FindNode("ServicesToStart"));
                    Assert.Equal((port, true), (Assert.Single(stored.D3Parameter).Port, stored.D3Parameter[0].CheckState));
                    using (var client = new TcpClient())
                        client.Connect(IPAddress.Loopback, port);
                }
                using (var client = new TcpClient())
                    Assert.Throws<SocketException>(() => client.Connect(IPAddress.Loopback, port));
            }
            finally
            {
                Environment.CurrentDirectory = old_dir;
            }
        }
    }
}
