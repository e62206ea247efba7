using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using Scheduler;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins.ScheduledTasks;
using Xunit;

namespace Scheduler.Tests
{
    /// <summary>
    /// The scheduler and its actions as the host stand-in starts them from a config.
    /// </summary>
    public class SchedulerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sched-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public SchedulerTests()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[]
            {
                "schedules schedules",
                "load SolrovanPluginsScheduledTasks002",
                "load SolrovanPluginsScheduledTasks042",
                "load SolrovanPluginsScheduledTasks071",
                "load Solrovan062",
                "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler",
            });
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            File.WriteAllLines(Path.Combine(_dir, "schedules", "Main", DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), new[]
            {
                "block Time=10:00:00 Size=00:30:00 Type=Music Name=\"Morning show\"",
                "elem Type=Music Name=\"Song\" PlanSize=00:03:30 FileName=song.wav",
            });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            Assert.Empty(_host.Errors);
        }

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private IAction Action(string uid)
        {
            return _host.Actions["ScheduledTasks"].Single(a => a.Info.UID == uid);
        }

        /// <summary>
        /// A new arguments object of the action, loaded from key/value pairs.
        /// </summary>
        private static object Args(IAction action, params object[] pairs)
        {
            var args = ((IActionWithArgs)action).CreateArgObject();
            var node = new ValueNode("args");
            for (int i = 0; i < pairs.Length; i += 2)
                node.SetValue((string)pairs[i], pairs[i + 1]);
            ((IVCDeserializable)args).LoadFrom(node);
            return args;
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
            Assert.True(done());
        }

        /// <summary>
        /// A task whose first step fails and whose second writes to the log.
        /// </summary>
        private ScheduledTask FailingTask(string title, NextStepCondition condition)
        {
            var manager = TaskSchedulerManager.Manager;
            var fail = manager.GetActionByUid("TaskSchedulerTestAction.TestAct2");
            var log = manager.GetActionByUid("TaskSchedulerTestAction.TestAct1");
            var task = new ScheduledTask { Title = title };
            var settings = (TaskSettings)task.TunableSettings;
            var first = settings.AddStep(null, fail, Args(fail.Action, "TaskResult", (int)ActionResult.Error, "ErrorLogMessageText", "broken"), "first", condition);
            settings.AddStep(first, log, null, "second");
            task.TunableSettings = settings;
            manager.Tasks.Add(task);
            return task;
        }

        [Fact]
        public void SecondStepRunsOnlyWhenTheFirstMeetsItsCondition()
        {
            var on_success = FailingTask("on success", NextStepCondition.OnSuccess);
            var on_error = FailingTask("on error", NextStepCondition.OnError);

            on_success.OnTrigger(new TriggerInfo(null, null, "", "test"), true);
            on_error.OnTrigger(new TriggerInfo(null, null, "", "test"), true);
            WaitFor(() => on_success.LastResultCol != "" && on_error.LastResultCol != "");

            Assert.Equal(ActionResult.Error, on_success._Settings.Steps[0].LastResult.Result);
            Assert.Null(on_success._Settings.Steps[1].LastResult);
            Assert.Equal(ActionResult.Success, on_error._Settings.Steps[1].LastResult.Result);
        }

        [Fact]
        public void ScheduleFiresInsideItsWindowOnly()
        {
            var factory = (ITriggerFactory)TaskSchedulerManager.Manager.Factories.Single(f => f.UID == "IScheduleFactory");
            var trigger = (ScheduleChronosTrigger)factory.CreateTrigger(Guid.NewGuid().ToString());
            var settings = (PeriodicTimeSettings)trigger.TunableSettings;
            settings.WorksFrom = DateTime.Today.AddDays(-1);
            settings.EveryCount = 30;
            settings.EveryUnits = TimeUnits.Minutes;
            settings.PeriodFrom = TimeSpan.FromHours(10);
            settings.PeriodTo = TimeSpan.FromHours(11.5);
            trigger.TunableSettings = settings;

            var day = DateTime.Today.AddDays(1);
            var times = trigger.GetItems(day, day.AddDays(1), false).Select(i => i.Time.TimeOfDay).ToList();

            Assert.Equal(new[] { TimeSpan.FromHours(10), TimeSpan.FromHours(10.5), TimeSpan.FromHours(11) }, times);
        }

        [Fact]
        public void FolderCleanerDeletesOnlyMatchingFilesOlderThanTheLimit()
        {
            var folder = Directory.CreateDirectory(Path.Combine(_dir, "clean")).FullName;
            var files = new Dictionary<string, int> { { "old.log", 10 }, { "new.log", 1 }, { "old.txt", 10 } };
            foreach (var f in files)
            {
                var path = Path.Combine(folder, f.Key);
                File.WriteAllText(path, "x");
                File.SetLastWriteTime(path, DateTime.Now.AddDays(-f.Value));
                File.SetCreationTime(path, DateTime.Now.AddDays(-f.Value));
            }
            var action = Action("FolderCleaner.DoCleaner");
            var args = (FolderCleaner.FolderCleanerArgs)((IActionWithArgs)action).CreateArgObject();
            args.Folders.Add(new FolderCleaner.FolderParams { Path = folder });
            args.FilesMask = "*.log";
            args.LimitByDays = 5;

            action.Do(null, args);

            Assert.False(File.Exists(Path.Combine(folder, "old.log")));
            Assert.True(File.Exists(Path.Combine(folder, "new.log")));
            Assert.True(File.Exists(Path.Combine(folder, "old.txt")));
        }

        [Fact]
        public void FolderCleanerOverItsSizeLimitDeletesTheOldestFilesFirst()
        {
            var folder = Directory.CreateDirectory(Path.Combine(_dir, "full")).FullName;
            foreach (var f in new[] { "a.wav", "b.wav", "c.wav" })
            {
                File.WriteAllBytes(Path.Combine(folder, f), new byte[600 * 1024]);
                Thread.Sleep(1100);
            }
            var action = Action("FolderCleaner.DoCleaner");
            var args = (FolderCleaner.FolderCleanerArgs)((IActionWithArgs)action).CreateArgObject();
            args.Folders.Add(new FolderCleaner.FolderParams { Path = folder });
            args.FilesMask = "*.wav";
            args.LimitByMemory = 1;

            action.Do(null, args);

            Assert.Equal(new[] { "c.wav" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void ScheduleExportWritesTheDayInEachFormat()
        {
            var action = Action("ScheduleToXml.DoScheduleToXmlFile");
            foreach (var format in new[] { FileFormat.XML, FileFormat.JSON, FileFormat.TXT })
            {
                // The export keeps backslashes only (a '/' becomes '_'): a Windows path, which Mono
                // reads with MONO_IOMAP=all.
                var mask = _dir.Replace('/', '\\') + "\\export\\Main_%yyyyMMdd%." + format;
                action.Do(null, Args(action, "SaveToFilename", mask, "ScheduleName", "Main", "DaysDeviationFromTheNowDate", 0, "SaveFileFormat", (int)format));

                var file = Path.Combine(_dir, "export", "Main_" + DateTime.Today.ToString("yyyyMMdd") + "." + format);
                Assert.Contains("Morning show", File.ReadAllText(file));
            }
        }

        [Fact]
        public void AutomatedReportWritesTheScheduleReport()
        {
            var action = Action("AutomatedReport.Action");
            var args = (AutomatedReportArgs)((IActionWithArgs)action).CreateArgObject();
            args.ReportSource = AutomatedReportArgs.ReportSources.Schedules;
            args.ReportTimeLength = 1;
            args.SourceDirectories.Add(Path.Combine(_dir, "schedules", "Main"));
            args.ReportTemplate = "Plain";
            args.ReportFileType = AutomatedReportArgs.ReportFileTypes.JsonFile;
            args.ReportEncoding = AutomatedReportArgs.ReportEncodings.Utf16Bom;
            args.PathMask = Path.Combine(Directory.CreateDirectory(Path.Combine(_dir, "reports")).FullName, "day_%yyyyMMdd%.json");
            string message;
            Assert.True(args.Validate(out message), message);

            action.Do(null, args);

            var file = Path.Combine(_dir, "reports", "day_" + DateTime.Today.ToString("yyyyMMdd") + ".json");
            Assert.Contains("Morning show", File.ReadAllText(file, System.Text.Encoding.Unicode));
        }

        [Fact]
        public void AutomatedReportValidationKeepsAReportAlreadyAtThePath()
        {
            var args = (AutomatedReportArgs)((IActionWithArgs)Action("AutomatedReport.Action")).CreateArgObject();
            args.ReportSource = AutomatedReportArgs.ReportSources.Schedules;
            args.ReportTimeLength = 1;
            args.SourceDirectories.Add(Path.Combine(_dir, "schedules", "Main"));
            args.ReportTemplate = "Plain";
            args.PathMask = Path.Combine(_dir, "day_%yyyyMMdd%.txt");
            var file = Path.Combine(_dir, "day_" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
            File.WriteAllText(file, "earlier report");
            string message;

            Assert.True(args.Validate(out message), message);

            Assert.Equal("earlier report", File.ReadAllText(file));
        }

        [Fact]
        public void SqlActionWithoutConnectionStringFails()
        {
            var action = Action("SQLAction.DoSQL");
            var ex = Assert.Throws<ActionResultException>(() => action.Do(null, Args(action, "UsedStandartConnectionString", false, "SQL", "SELECT 1")));
            Assert.Equal(ActionResult.Error, ex.Result);
        }

        [Fact]
        public void TaskSettingsAreReadBack()
        {
            var manager = TaskSchedulerManager.Manager;
            var log = manager.GetActionByUid("TaskSchedulerTestAction.TestAct1");
            var wait = manager.GetActionByUid("TaskSchedulerTestAction.TestAct2");
            var settings = new TaskSettings { MaxParallelCount = 2, MailSubject = "%ACTION_NAME%", OvertaskAction = QueuePolicy.Reject };
            settings.AddStep(log, null, "one", NextStepCondition.OnError);
            settings.AddStep(wait, Args(wait.Action, "TaskDuration_millisec", 20), "two", NextStepCondition.Any);
            var node = new ValueNode("task");

            settings.SaveTo(node, null);
            var read = new TaskSettings();
            read.LoadFrom(LoadXml(node));

            Assert.Equal(2, read.MaxParallelCount);
            Assert.Equal("%ACTION_NAME%", read.MailSubject);
            Assert.Equal(QueuePolicy.Reject, read.OvertaskAction);
            Assert.Equal(new[] { "one", "two" }, read.Steps.Select(s => s.Title));
            Assert.Equal(NextStepCondition.OnError, read.Steps[0].StepCondition);
            Assert.Equal("TaskSchedulerTestAction.TestAct2", read.Steps[1].ActionUID);
        }

        private static ValueNode LoadXml(ValueNode node)
        {
            var copy = new ValueNode("task");
            copy.LoadFromXmlStr(node.SaveToXmlStr());
            return copy;
        }

        [Fact]
        public void NoticeHasItsPlaceholdersFilled()
        {
            var smtp = new SmtpListener();
            var node = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings().CreateNode("SMTP_SERVER_PARAMS", "");
            node.SetValue("SmtpServerAddress", "127.0.0.1");
            node.SetValue("SmtpServerPort", smtp.Port);
            node.SetValue("MailFrom", "host@example.org");
            node.SetValue("EnableNotification", true);
            var task = FailingTask("Nightly export", NextStepCondition.Any);
            var settings = (TaskSettings)task.TunableSettings;
            settings.MailSendOnFail = true;
            settings.MailAddressOnFail = "ops@example.org";
            settings.MailSubject = "%ACTION_NAME%: %RESULT%";
            settings.MailBody = "%ACTION% %MESSAGE%";
            task.TunableSettings = settings;

            task.OnTrigger(new TriggerInfo(null, null, "", "test"), true);

            Assert.True(smtp.Done.Wait(10000));
            Assert.Contains(smtp.Lines, l => l == "Subject: Nightly export: Error");
        }
    }
}
