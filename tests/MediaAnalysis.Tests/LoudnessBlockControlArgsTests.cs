using System.Linq;
using Host;
using LoudnessComponent.TaskScheduler;
using Solrovan;
using Solrovan.Actions;
using Xunit;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// 064: the block control task's arguments take the block types to control from the shared
    /// LoudnessControl settings (the control itself reads the loudness database through Entity
    /// Framework, which does not run here).
    /// </summary>
    public class LoudnessBlockControlArgsTests
    {
        [Fact]
        public void ArgumentsReadTheSharedBlockTypes()
        {
            using (var host = new PluginHost())
            {
                host.Start(new[] { "load LoudnessComponent" });
                Assert.Empty(host.Errors);
                SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings().CreateNode("LoudnessControl", "").SetValue("BlockType", 5);

                var action = (IActionWithArgs)host.Actions["ScheduledTasks"].Single(a => a.Info.UID.EndsWith("TaskLoudnessBlockControl.ControlBlockAction"));
                var args = (LoudnessBlockControlArgs)action.CreateArgObject();
                args.LoadFrom(null);
                Assert.Equal((true, false), (args.IsBlockChecked(4), args.IsBlockChecked(2)));
            }
        }
    }
}
