using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Solrovan.Parser;
using Xunit;

namespace SmallLibraries.Tests
{
    public class LogParserTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "logparser-" + Guid.NewGuid().ToString("N"));

        public LogParserTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "2024-05-01.log"), new[]
            {
                "2024-05-01 09:59:00\tplayer\tE\tmain\t12\tError: device lost\tuser1",
                "2024-05-01 10:00:05\tplayer\tI\tmain\t12\tplayed 1500 ms\tuser1",
                "2024-05-01 10:01:00\tplayer\tE\tmain\t12\tError: buffer underrun\tuser1",
                "2024-05-01 10:02:00\trouter\tE\tmain\t14\tError: debug trace only\tuser2",
                "2024-05-01 11:30:00\tplayer\tE\tmain\t12\tError: late\tuser1",
            });
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReturnsOnlyRecordsOfPeriodThatFilterTakes()
        {
            var parser = new LogParser(new FilesHistory(dir), true);
            var filter = new StringFilterGroup("debug", "error", "warning", "", null) { GettingInformation = false };

            List<RecordData> records = parser.DataByPeriod(new DateTime(2024, 5, 1, 10, 0, 0), new DateTime(2024, 5, 1, 11, 0, 0), filter, null);

            var record = Assert.Single(records);
            Assert.Equal("Error: buffer underrun", record.Message);
            Assert.Equal(System.Diagnostics.EventLogEntryType.Error, record.EntryType);
        }

        [Fact]
        public void SavedDurationRulesAreLoadedAndApplied()
        {
            var rules = new DurationRegExp();
            var set = new SortedList<Fields, Regex>();
            set.Add(Fields.SourceName, new Regex("player"));
            set.Add(Fields.Message, new Regex(@"played (?<duration>\d+) ms"));
            rules.Groups.Add(set);
            string rulesFile = Path.Combine(dir, "durations.txt");
            rules.SaveInFile(rulesFile);

            var parser = new LogParser(null, 100, rulesFile, new FilesHistory(dir), true);
            var table = parser.DataTableByAll("Duration IS NOT NULL");

            Assert.True(parser.IsDurationField);
            var row = Assert.Single(table.Select());
            Assert.Equal(1500, row["Duration"]);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 3, 500), row["StartTime"]);
        }

        [Fact]
        public void DurationComesOnlyFromAGroupWhoseLastConditionMatches()
        {
            File.AppendAllLines(Path.Combine(dir, "2024-05-01.log"), new[] { "2024-05-01 10:03:00\tplayer\tI\tmain\t12\tplayed 800 ms\tuser2" });
            var rules = new DurationRegExp();
            var set = new SortedList<Fields, Regex>();
            set.Add(Fields.Message, new Regex(@"played (?<duration>\d+) ms"));
            set.Add(Fields.ThreadName, new Regex("user2"));
            rules.Groups.Add(set);
            string rulesFile = Path.Combine(dir, "durations.txt");
            rules.SaveInFile(rulesFile);

            var parser = new LogParser(null, 100, rulesFile, new FilesHistory(dir), true);
            var table = parser.DataTableByAll("Duration IS NOT NULL");

            var row = Assert.Single(table.Select());
            Assert.Equal(800, row["Duration"]);
        }
    
        [Fact]
        public void ConditionKeepsEveryStackedOperator()
        {
            var condition = new PolishNotationCondition("lost & device | buffer");

            Assert.Equal(StringFilterResult.Yes, condition.ExpResult("device lost"));
            Assert.Equal(StringFilterResult.No, condition.ExpResult("buffer underrun"));
        }
    }
}
