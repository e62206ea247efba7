using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using EltaLix;
using MediaPlanner.ObjectModel;
using MediaPlanner.ReportProcessors.Managers;
using ReportService.Interfaces;
using Xunit;

namespace MediaPlannerAddOns.Tests
{
    /// <summary>
    /// 052's media-plan report processor where the media planner (045) finds it. The processor
    /// reads its plan and grid from SQL Server, so the builder gets a page of spots built here.
    /// </summary>
    public class ReportProcessorTests : IDisposable
    {
        private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ThePlannerOffersTheProcessorWhoseBuilderWritesTheSpotsRowsToTheSheet()
        {
            Assert.Contains("EltaLix", ReportProcessorManager.Instance.GetAvailableProcessors());
            // Where the planner's report generation points the processor's config.
            var templates = Path.Combine(ReportProcessorManager.GetProcessorDirectory("EltaLix"), "ReportTemplates");

            var monday = new DateTime(2026, 3, 2);
            var spot = new ReferenceSet<Phonogram>.ReferenceItem(new Phonogram(null), 7, TimeSpan.FromHours(10), 1);
            var row = new ReportRow { Time = TimeSpan.FromHours(10), PositionWithoutBonus = "Ролик, первая позиция" };
            foreach (var day in new[] { monday, monday.AddDays(2) })
                row.SpotCellInfos.Add(new SpotCellInfo(new GridBlock(7) { Date = day, Hour = 10 }, spot, "1"));
            var cost = new AdditionalInfoColumn("Net стоимость") { Total = 300 };
            cost.ColumnCellValues.Add(300);
            var page = new FennovikReportModel
            {
                Name = "Отчет медиаплана", ContractDate = monday, CovenanteeName = "Radio Ads", BeginDate = monday, EndDate = monday.AddDays(2),
                MediaList = new[] { new MediaInfo { LiveNumber = 1, Name = "Spring sale", Duration = 30, Position = "Ролик", Count = 2 } },
                Regions = new List<string> { "Main" }, Rows = new List<ReportRow> { row },
                AdditionalColumns = new List<AdditionalInfoColumn> { cost }, BottomTableInfo = new BottomTableInfo { TotalCostWithVat = 360 },
            };

            // The sheet is written beside the report, then Excel is to turn it into the workbook
            // through COM, which Mono refuses: the report itself is not written.
            var report = Path.Combine(_dir, "plan.xlsx");
            Assert.Throws<PlatformNotSupportedException>(() => new FennovikXDocumentBuilder().PrintReport(new List<IReportModel> { page }, templates, report, CancellationToken.None));
            Assert.False(File.Exists(report));

            var sheet = XDocument.Load(Path.Combine(_dir, "plan_tmp.xlsx")).Root.Element(Ss + "Worksheet");
            Assert.Equal("Отчет медиаплана", (string)sheet.Attribute(Ss + "Name"));
            var rows = sheet.Element(Ss + "Table").Elements(Ss + "Row").Select(r => r.Elements(Ss + "Cell").Select(c => (string)c.Element(Ss + "Data")).ToList()).ToList();
            // The spot's row: time, position, its number on Monday and Wednesday (none on Tuesday),
            // the count of its spots and the net cost, in the template's styles.
            Assert.Contains(rows, r => r.SequenceEqual(new[] { null, "10:00:00", "Ролик, первая позиция", "1", null, "1", "2", "300" }));
            var timeCell = sheet.Descendants(Ss + "Cell").Single(c => (string)c.Element(Ss + "Data") == "10:00:00");
            Assert.Equal("table_row_light", (string)timeCell.Attribute(Ss + "StyleID"));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { null, "Ролик 1", "Spring sale", "30", "Ролик", "2" }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { null, "Стоимость с НДС, бел. руб.", "360" }));
        }

        [Fact]
        public void AMissingTemplateFolderIsRefusedBeforeAnythingIsWritten()
        {
            var page = new FennovikReportModel { Name = "Отчет медиаплана" };

            Assert.ThrowsAny<IOException>(() => new FennovikXDocumentBuilder().PrintReport(new List<IReportModel> { page }, Path.Combine(_dir, "ReportTemplates"), Path.Combine(_dir, "plan.xlsx"), CancellationToken.None));
            Assert.Empty(Directory.GetFiles(_dir));
        }
    }
}
