using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Solrovan.Actions;
using Solrovan.Plugins.ScheduledTasks;
using Xunit;

namespace Scheduler.Tests
{
    public class AutomatedReportEditorTests
    {
        /// <summary>
        /// The automated report's step settings in their editor (062) in the scheduler's dialog:
        /// OK is refused, with the reason, until the path mask is given.
        /// </summary>
        [Fact]
        public void EditorRefusesASettingWithoutPathMaskUntilOneIsGiven()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var host = new PluginHost())
                {
                    host.Start(new[] { "load Solrovan062", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
                    Assert.Empty(host.Errors);
                    var action = TaskSchedulerManager.Manager.GetActionByUid("AutomatedReport.Action").Action;
                    var args = (AutomatedReportArgs)((IActionWithArgs)action).CreateArgObject();
                    args.ReportSource = AutomatedReportArgs.ReportSources.Schedules;
                    args.ReportTimeLength = 1;
                    args.SourceDirectories.Add(dir);
                    args.ReportTemplate = "Plain";
                    args.PathMask = "";
                    var mask = Path.Combine(dir, "day_%yyyyMMdd%.txt");

                    string refused = null;
                    int step = 0;
                    object edited;
                    using (var timer = new Timer { Interval = 50 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                            if (form == null)
                                return;
                            if (step == 0 && form is TunableEditForm || step == 2 && form is TunableEditForm)
                            {
                                if (step == 2)
                                    form.Controls.Find("textBoxPathMask", true).Single().Text = mask;
                                form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
                                step++;
                            }
                            else if (step == 1 && form.GetType().Name == "MessageBoxForm")
                            {
                                refused = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                                form.BeginInvoke(new Action(form.Controls.OfType<Button>().Single().PerformClick));
                                step++;
                            }
                        };
                        timer.Start();
                        edited = TunableEditForm.Edit(null, "Report", args);
                    }

                    Assert.Equal(string.Format(Properties.Scheduler.msg_InvalidParameters, "Path mask cannot be empty"), refused);
                    Assert.Equal(mask, ((AutomatedReportArgs)edited).PathMask);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
