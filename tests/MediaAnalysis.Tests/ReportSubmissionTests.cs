using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ClosedXML.Excel;
using FZ77;
using Host;
using NAudio.Wave;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Sys;
using Xunit;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// The FZ-77 report of a day whose aired music items are in the host's media database.
    /// </summary>
    public class ReportSubmissionTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fz77sub-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();
        private readonly ReportCreator _creator;
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
        private readonly List<string> _ends = new List<string>();

        public ReportSubmissionTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            Directory.CreateDirectory(Path.Combine(_dir, "logs"));
            File.WriteAllLines(Path.Combine(_dir, "fz77.cfg"), new[] { "schedules schedules" });
            _host.Load(Path.Combine(_dir, "fz77.cfg"));
            var wav = Path.Combine(_dir, "song.wav");
            using (var writer = new WaveFileWriter(wav, new WaveFormat(22050, 16, 1)))
                for (int i = 0; i < 22050; i++)
                    writer.WriteSample((float)Math.Sin(i * 2 * Math.PI * 440 / 22050) / 2);
            var submitted = new DbAttributeInfo(7, "Submitted") { Type = MediaType.eMusic };
            var day = new List<string> { "block Time=10:00:00 Size=00:10:00 Type=Music Name=Music" };
            foreach (var song in new[] { Tuple.Create("New song", "No", "10:00:00"), Tuple.Create("Old song", "Yes", "10:05:00") })
            {
                var item = (HostMediaElem)_host.MdbEngine.CreateNewMediaElem();
                item.Name = song.Item1;
                item.Type = MediaType.eMusic;
                item.SetValue("Creator", "A. Author");
                item.SetAttibuteValues(submitted, new List<AttributeValue> { new AttributeValue(song.Item2) });
                _host.MdbEngine.MdbInsert(item);
                day.Add($"elem Cmd=c_Event StartTime={song.Item3} Name=Song DbId={item.DbId} FileName={wav}");
            }
            File.WriteAllLines(Path.Combine(_dir, "schedules", "Main", DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), day);
            var template = Path.Combine(_dir, "template.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Report");
                sheet.Cell(1, 2).AddToNamed("DisksCount");
                sheet.Cell(2, 2).AddToNamed("TotalDisksCount");
                sheet.Range(4, 1, 4, 10).AddToNamed("Table");
                book.SaveAs(template);
            }
            var settings = new ReportSettings("Main") { AudioLogsFolderPath = Path.Combine(_dir, "logs"), TemplatePath = template, OutputFolderPath = Path.Combine(_dir, "out"), Bitrate = 64 };
            settings.Validate();
            _creator = new ReportCreator(Schedule.GetSchedules().Single(s => s.Name == "Main"), settings);
            _creator.OnComplete += () => End("complete");
            _creator.OnCancel += () => End("cancel");
            _creator.OnError += e => End(e.ToString());
        }

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private void End(string how)
        {
            _ends.Add(how);
            _done.Set();
        }

        private string Submitted(string name)
        {
            var item = _host.MdbEngine.Inserted.Last(e => e.Name == name);
            return string.Join(";", item.GetAttributeValuesByName("Submitted").Select(v => v.Name));
        }

        [Fact]
        public void ReportedItemIsMarkedSubmittedAndAnItemSubmittedBeforeIsLeftOut()
        {
            _creator.DoProgressive(new ProgressCallbackProxy(null));

            Assert.True(_done.Wait(30000));
            Assert.Equal(new[] { "complete" }, _ends);
            Assert.Empty(_creator.ErrorList);
            using (var report = new XLWorkbook(Path.Combine(_creator.OutputFolderPath, "Report.xlsx")))
            {
                var names = report.Worksheet(1).CellsUsed().Select(c => c.GetString()).ToList();
                Assert.Contains("New song", names);
                Assert.DoesNotContain("Old song", names);
            }
            Assert.True(File.Exists(Path.Combine(_creator.OutputFolderPath, "Disk_1", "01 - New song.mp3")));
            Assert.Equal("Yes", Submitted("New song"));
        }

        /// <summary>
        /// Cancels the run as soon as the schedule has been read, when the conversion starts.
        /// </summary>
        private class CancelAtConversion : IProgressCallback
        {
            private string _title;
            public string Status { get; set; }
            public string Title
            {
                get { return _title; }
                set { if (_title != null) Cancellable.Cancel(); _title = value; }
            }
            public string Text { get; set; }
            public double From { get; set; }
            public double To { get; set; }
            public double Position { get; set; }
            public double Progress => 0;
            public ICancellable Cancellable { get; set; } = new CancellableImpl();
        }

        [Fact]
        public void CancelledRunWritesNoReportAndMarksNothing()
        {
            _creator.DoProgressive(new CancelAtConversion());

            Assert.True(_done.Wait(30000));
            Assert.Equal(new[] { "cancel" }, _ends);
            Assert.False(File.Exists(Path.Combine(_creator.OutputFolderPath, "Report.xlsx")));
            Assert.Equal("No", Submitted("New song"));
        }
    }
}
