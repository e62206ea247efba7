using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using D3API.Common.Tunable;
using Host;
using LoudnessComponent.TaskScheduler;
using Solrovan;
using Solrovan.Actions;
using Xunit;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// 064: the block control task's argument editor, as the scheduler's step editor makes it for
    /// the task's arguments, reruns the control over past days (the control itself reads the
    /// loudness database through Entity Framework, which does not run here).
    /// </summary>
    public class LoudnessControlOfThePastTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "loudness-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ArgumentsReadTheSharedBlockTypesAndTheirEditorRunsFromAPastDayAndComesBack()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            File.WriteAllLines(Path.Combine(_dir, "loudness.cfg"), new[] { "schedules schedules", "load LoudnessComponent" });
            _host.Load(Path.Combine(_dir, "loudness.cfg"));
            Assert.Empty(_host.Errors);
            SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings().CreateNode("LoudnessControl", "").SetValue("BlockType", 5);

            var action = (IActionWithArgs)_host.Actions["ScheduledTasks"].Single(a => a.Info.UID.EndsWith("TaskLoudnessBlockControl.ControlBlockAction"));
            var args = (LoudnessBlockControlArgs)action.CreateArgObject();
            args.LoadFrom(null);
            Assert.Equal((true, false), (args.IsBlockChecked(4), args.IsBlockChecked(2)));

            using (var form = new Form())
            {
                var editor = Assert.IsType<LoudnessControlOfThePast>(TunableHelpers.CreateEditorForDataObject(args));
                editor.TunableSettings = args;
                form.Controls.Add(editor);
                form.Show();
                var picker = (DateTimePicker)editor.Controls.Find("startDateTimePicker", true).Single();
                Assert.Equal((DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-31)), (picker.MaxDate, picker.MinDate));

                picker.Value = DateTime.Today.AddDays(-3);
                var start = (Button)editor.Controls.Find("startPrevBtn", true).Single();
                start.PerformClick();
                Assert.False(start.Enabled);
                for (int i = 0; i < 100 && !start.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.True(start.Enabled);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Progress");
            }
        }
    }
}
