using System;
using System.IO;
using System.Linq;
using Host;
using Solrovan;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The host core's schedule context of a media item (044) over the host's schedule folders.
    /// </summary>
    public class ScheduleContextTests
    {
        [Fact]
        public void ContextOpensTheDaysScheduleOfItsFolderOnce()
        {
            var root = Path.Combine(Path.GetTempPath(), "misc-schedules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Main"));
            File.WriteAllText(Path.Combine(root, "Main", "2030-01-01.txt"), "block Time=10:00:00 Size=00:30:00 Type=Music Name=\"Morning show\"\n");
            try
            {
                using (var host = new PluginHost())
                {
                    host.Start(new[] { "schedules " + root });
                    Assert.Empty(host.Errors);
                    var folder = SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolder("Main");
                    var context = new MediaScheduleContextImpl(null, new DateTime(2030, 1, 1), folder);

                    var schedule = context.ContextSchedule;
                    Assert.Equal("Morning show", schedule.Blocks.Cast<Solrovan.AirSchedule.IScheduleBlock>().Single().Name);
                    Assert.Same(schedule, context.ContextSchedule);
                    Assert.Same(folder, context.ContextScheduleFolder);
                    context.Dispose();
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
