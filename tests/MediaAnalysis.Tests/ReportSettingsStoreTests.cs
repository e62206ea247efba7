using System;
using System.IO;
using FZ77;
using Host;
using Xunit;

namespace MediaAnalysis.Tests
{
    public class ReportSettingsStoreTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fz77set-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void SettingsSavedAfterALoadStayUnderTheirSchedule()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "template.xlsx"), "");
            _host.Start(new string[0]);
            var site = new PluginSite(_host, "FZ77", "FZ77.ReportSettings");
            new ReportSettings("Main") { AudioLogsFolderPath = _dir, TemplatePath = Path.Combine(_dir, "template.xlsx"), OutputFolderPath = _dir }.Save(site);

            var loaded = ReportSettings.Load("Main", site);
            loaded.Bitrate = 128;
            loaded.Save(site);

            Assert.Equal(128, ReportSettings.Load("Main", site).Bitrate);
        }
    }
}
