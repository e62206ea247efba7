using Host;
using Solrovan.DbImport;
using Xunit;

namespace MdbTasks.Tests
{
    public class DbImportPreprocessorTests
    {
        private static DbImportItem Item(string body)
        {
            return new DbImportItem
            {
                Sender = "", Receiver = "", Name = "pl.txt", Subject = "", Body = body, AgencyName = "",
                AgencyCategory = "", AgencyService = "", AgencyPriority = "", AgencyTag = "",
                Field1 = "", Field2 = "", Field3 = "", Field4 = "", Field5 = "", Field6 = ""
            };
        }

        [Fact]
        public void ImportStripsTheSourcesHeaderLinesAndLeavesAnUnknownSourceAlone()
        {
            using (var host = new PluginHost())
            {
                host.Start(new[] { "load SolrovanPlugins032" });
                var item = Item("\r\nPL-1\r\nPL-2\r\nPL-3\r\nPL-4\r\nPL-5\r\nPL-6\r\nHavana, 12 Dec.\r\nText.");

                Assert.Equal("Havana, 12 Dec.\r\nText.", host.Preprocess("DbImportFilePreprocessors", item, "Prensa-Latina").Body);
                Assert.Same(item, host.Preprocess("DbImportPOP3Preprocessors", item, "Reuters"));
                Assert.StartsWith("\r\nPL-1", item.Body);
            }
        }
    }
}
