using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Host;
using WpfHost.Extenders;
using Xunit;

namespace WpfTools.Tests
{
    public class ServicesProcessCrashTests
    {
        /// <summary>
        /// The services process that the services plug-in started ends on its own: the user is
        /// told that the service is closed.
        /// </summary>
        [Fact]
        public void ServicesProcessThatEndsOnItsOwnIsReportedToTheUser()
        {
            var dir = Path.Combine(Path.GetTempPath(), "WpfTools.Tests.crash");
            var release = Path.Combine(dir, "D3", "D3", "EXE", "Release");
            Directory.CreateDirectory(release);
            File.Copy(typeof(ServicesModelProcess.Program).Assembly.Location, Path.Combine(release, "ServicesModelProcess.exe"), true);
            var work = Directory.CreateDirectory(Path.Combine(dir, "work")).FullName;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var old_dir = Environment.CurrentDirectory;
            // D3Services starts ..\D3\D3\EXE\Release\ServicesModelProcess.exe from the current folder.
            Environment.CurrentDirectory = work;
            // The host creates its plug-ins on its window's thread, which this test plays.
            var old_context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var host = new PluginHost())
                {
                    var services = new D3ServicesSettings();
                    services.D3Parameter.Add(new D3ServicesSettings.ServiceN { Name = "PlayerService", ConName = "D3Services", Host = "127.0.0.1", Port = port, CheckState = true });
                    services.Serialize(host.Settings.Node("Types\\" + typeof(D3ServicesSettings).FullName).CreateNode("ServicesToStart", ""));
                    host.Start(new[] { "load WpfHostExtenders" });
                    Assert.Empty(host.Errors);
                    // The process whose arguments name this test's service port.
                    var process = Process.GetProcesses().Single(p => File.Exists("/proc/" + p.Id + "/cmdline")
                        && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("ServicesModelProcess.exe\0ServicesModelProcess.StarterService\0D3Services/127.0.0.1/" + port + "/"));

                    string told = null;
                    using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                            if (box == null || told != null)
                                return;
                            told = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
                            box.Controls.OfType<Button>().Single().PerformClick();
                        };
                        timer.Start();
                        process.Kill();
                        for (int i = 0; i < 200 && told == null; i++)
                        {
                            Application.DoEvents();
                            Thread.Sleep(50);
                        }
                    }
                    Assert.EndsWith(" The service will be now closed.\r\nService process terminated unexpectedly\r\n", told);
                }
            }
            finally
            {
                Environment.CurrentDirectory = old_dir;
                SynchronizationContext.SetSynchronizationContext(old_context);
            }
        }
    }
}
