using System;
using System.IO;
using System.Linq;
using System.Threading;
using ClosedXML.Excel;
using FZ77;
using Host;
using NAudio.Wave;
using Solrovan.Actions;
using Xunit;

namespace MediaAnalysis.Tests
{
    public class AudioLogSegmentTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fz77seg-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void AiredSegmentIsCutAtItsMarks()
        {
            var day = DateTime.Today;
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            File.WriteAllLines(Path.Combine(_dir, "fz77.cfg"), new[] { "schedules schedules" });
            File.WriteAllLines(Path.Combine(_dir, "schedules", "Main", day.ToString("yyyy-MM-dd") + ".txt"), new[]
            {
                "block Time=10:00:00 Size=00:10:00 Type=Program Name=News",
                "elem Cmd=c_Event StartTime=10:00:02 Name=News OnAir=start",
                "elem Cmd=c_Event StartTime=10:00:04 Name=\"News end\" OnAir=stop",
            });
            _host.Load(Path.Combine(_dir, "fz77.cfg"));
            var logs = Directory.CreateDirectory(Path.Combine(_dir, "logs", day.ToString("yyyy-MM-dd"))).FullName;
            using (var wav = new WaveFileWriter(Path.Combine(logs, "10-00-00.wav"), new WaveFormat(22050, 16, 1)))
                for (int i = 0; i < 22050 * 10; i++)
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
            var creator = new ReportCreator(Schedule.GetSchedules().Single(s => s.Name == "Main"), settings);
            var done = new ManualResetEventSlim();
            creator.OnComplete += done.Set;
            creator.OnError += e => done.Set();

            creator.DoProgressive(new ProgressCallbackProxy(null));

            Assert.True(done.Wait(30000));
            double seconds = 0;
            using (var mp3 = File.OpenRead(Path.Combine(creator.OutputFolderPath, "Disk_1", "01 - News.mp3")))
                for (Mp3Frame frame; (frame = Mp3Frame.LoadFromStream(mp3)) != null; )
                    seconds += (double)frame.SampleCount / frame.SampleRate;
            Assert.InRange(seconds, 1.9, 2.2);
        }
    }
}
