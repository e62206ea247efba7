using System;
using System.IO;
using System.Linq;
using System.Threading;
using ClosedXML.Excel;
using D3API.Common;
using FZ77;
using Host;
using NAudio.Wave;
using SchedulerMediaAnalyser.Plugin;
using Solrovan;
using Solrovan.Actions;
using Xunit;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// The audio quality analyser (020) and the FZ-77 report (015) as the
    /// host stand-in starts them from a config.
    /// </summary>
    public class MediaAnalysisTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "media-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public MediaAnalysisTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            File.WriteAllLines(Path.Combine(_dir, "media.cfg"), new[]
            {
                "schedules schedules",
                "load SchedulerMediaAnalyserPlugin",
                "load MediaAnalysis.Tests",
            });
            _host.Load(Path.Combine(_dir, "media.cfg"));
            Assert.Empty(_host.Errors);
        }

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void AnalyserArgumentsFindTheirDetectorAtTheExtensionPoint()
        {
            var action = (IActionWithArgs)_host.Actions["ScheduledTasks"].Single(a => a.Info.UID == "SchedulerMediaAnalyser");
            var args = (ConfigurationArgs)action.CreateArgObject();
            args.CategoriesList.Add(new Categories(MediaType.Music, "Rock") { IsRecursive = true });
            args.SettingObjects.Add(new SettingsObject("Silence", new SilenceSettings { MaxSilenceMs = 500 }));
            var node = new ValueNode("args");
            args.SaveTo(node, null);

            var loaded = (ConfigurationArgs)action.CreateArgObject();
            loaded.LoadFrom(node);

            var analyzer = loaded.SettingObjects.Single();
            Assert.Equal("Silence", analyzer.Title);
            Assert.Equal(500, Assert.IsType<SilenceSettings>(analyzer.Settings).MaxSilenceMs);
            Assert.Equal("( (attr_vals.Type = 3 AND (attr_vals.Name ='Rock' OR attr_vals.Name LIKE 'Rock\\%')) )", loaded.QueryCondition);
        }

        [Fact]
        public void ReportOfADayPutsTheOnAirRecordingAsMp3OnADisk()
        {
            var day = DateTime.Today;
            File.WriteAllLines(Path.Combine(_dir, "schedules", "Main", day.ToString("yyyy-MM-dd") + ".txt"), new[]
            {
                "block Time=10:00:00 Size=00:10:00 Type=Program Name=\"Morning talk\"",
                "elem Cmd=c_Event StartTime=10:00:02 Name=\"Morning talk\" OnAir=start",
                "elem Cmd=c_Event StartTime=10:00:04 Name=\"Talk end\" OnAir=stop",
            });
            var logs = Directory.CreateDirectory(Path.Combine(_dir, "logs", day.ToString("yyyy-MM-dd"))).FullName;
            using (var wav = new WaveFileWriter(Path.Combine(logs, "10-00-00.wav"), new WaveFormat(22050, 16, 1)))
                for (int i = 0; i < 22050 * 6; i++)
                    wav.WriteSample((float)Math.Sin(i * 2 * Math.PI * 440 / 22050) / 2);
            var template = Path.Combine(_dir, "template.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Report");
                sheet.Cell(1, 2).AddToNamed("DisksCount");
                sheet.Cell(2, 2).AddToNamed("TotalDisksCount");
                sheet.Range(4, 1, 4, 10).AddToNamed("Table");
                book.SaveAs(template);
            }
            var settings = new ReportSettings("Main")
            {
                AudioLogsFolderPath = Path.Combine(_dir, "logs"),
                TemplatePath = template,
                OutputFolderPath = Path.Combine(_dir, "out"),
                IntervalFrom = day,
                IntervalUntil = day.EndOfDay(),
                Bitrate = 64,
            };
            settings.Validate();
            var creator = new ReportCreator(Schedule.GetSchedules().Single(s => s.Name == "Main"), settings);
            var done = new ManualResetEventSlim();
            Exception error = null;
            creator.OnComplete += done.Set;
            creator.OnError += e => { error = e; done.Set(); };

            creator.DoProgressive(new ProgressCallbackProxy(null));

            Assert.True(done.Wait(30000));
            Assert.Null(error);
            Assert.Empty(creator.ErrorList);
            double seconds = 0;
            using (var mp3 = File.OpenRead(Path.Combine(creator.OutputFolderPath, "Disk_1", "01 - Morning talk.mp3")))
                for (Mp3Frame frame; (frame = Mp3Frame.LoadFromStream(mp3)) != null; )
                    seconds += (double)frame.SampleCount / frame.SampleRate;
            Assert.InRange(seconds, 1.9, 2.2);
            using (var report = new XLWorkbook(Path.Combine(creator.OutputFolderPath, "Report.xlsx")))
            {
                Assert.Contains(report.Worksheet(1).CellsUsed(), c => c.GetString() == "Morning talk");
                Assert.Equal(1, report.Worksheet(1).Cell(1, 2).GetValue<int>());
                Assert.Equal(2, report.Worksheet(1).Cell(2, 2).GetValue<int>());
            }
        }
    }
}
