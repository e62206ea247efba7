using System;
using System.Threading;
using Host;
using Solrovan;
using Solrovan.Actions;
using Xunit;

namespace Scheduler.Tests
{
    /// <summary>
    /// What a task does when it is triggered while runs of it are still going: the parallel limit
    /// and the queue policy (028).
    /// </summary>
    public class QueuePolicyTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public QueuePolicyTests()
        {
            _host.Start(new[] { "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            Assert.Empty(_host.Errors);
        }

        public void Dispose()
        {
            _host.Shutdown();
        }

        /// <summary>
        /// A task whose one step takes 2 s.
        /// </summary>
        private static ScheduledTask SlowTask(bool parallel, QueuePolicy policy)
        {
            var manager = TaskSchedulerManager.Manager;
            var slow = manager.GetActionByUid("TaskSchedulerTestAction.TestAct2");
            var args = ((IActionWithArgs)slow.Action).CreateArgObject();
            var node = new ValueNode("args");
            node.SetValue("TaskDuration_millisec", 2000);
            node.SetValue("TaskResult", (int)ActionResult.Success);
            ((IVCDeserializable)args).LoadFrom(node);
            var task = new ScheduledTask { Title = "slow" };
            var settings = (TaskSettings)task.TunableSettings;
            settings.AllowParallel = parallel;
            settings.MaxParallelCount = 2;
            settings.OvertaskAction = policy;
            settings.AddStep(null, slow, args, "slow");
            task.TunableSettings = settings;
            manager.Tasks.Add(task);
            return task;
        }

        private static void Trigger(ScheduledTask task, int times)
        {
            for (int i = 0; i < times; i++)
                task.OnTrigger(new TriggerInfo(null, null, "", "test"), true);
        }

        private static void WaitForStatus(ScheduledTask task, int running)
        {
            var status = running == 0 ? "" : string.Format(Properties.Scheduler.txt_PerformedFormat, running) + "; ";
            for (int i = 0; i < 200 && task.Status != status; i++)
                Thread.Sleep(50);
            Assert.Equal(status, task.Status);
        }

        [Fact]
        public void RunsOverTheParallelLimitAreQueuedAndStartWhenASlotFrees()
        {
            var task = SlowTask(true, QueuePolicy.Queue);
            Trigger(task, 3);
            WaitForStatus(task, 2);
            // The third run starts once one of the first two ends, and runs on alone.
            WaitForStatus(task, 1);
            WaitForStatus(task, 0);
        }

        [Fact]
        public void SequentialTaskRejectsATriggerWhileItRuns()
        {
            var task = SlowTask(false, QueuePolicy.Reject);
            Trigger(task, 1);
            WaitForStatus(task, 1);
            Trigger(task, 1);
            // A run taken would be counted at once, as waiting or performed.
            Assert.Equal(string.Format(Properties.Scheduler.txt_PerformedFormat, 1) + "; ", task.Status);
            WaitForStatus(task, 0);
        }
    }
}
