/*
 * Offers three test actions to the scheduled-task manager. The first only logs. The second sleeps
 * in steps while reporting progress and honouring cancellation, then ends with a configurable
 * result. The third sleeps in a single call under a Main thread requirement. The last two take
 * their message, duration and result from an argument object that CreateTestArgs creates and that
 * its SaveTo and LoadFrom persist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan.Actions;
using Solrovan.Plugins;
using Solrovan.Sys;
using D3API.Common;
using D3API.Common.Action;
using Solrovan;
using D3API;
using System.Threading;
using D3API.Common.Plugin;
using Scheduler;

[Extender("ScheduledTasks")]
[DependsFrom(typeof(TaskSchedulerManager))]
public class TaskSchedulerTestAction : BasePlugin, IActionExtender
{

	private class TaskSchedulerTestActionArgs : IVCSerializable, IVCDeserializable, ICloneable
	{
		public TaskSchedulerTestActionArgs()
		{
			ErrorLogMessageText = "";
		}

		public string ErrorLogMessageText { get; set; }

		public int TaskDuration_millisec { get; set; }

		public ActionResult TaskResult { get; set; }

		public virtual void LoadFrom(IValueContainer src)
		{
			ErrorLogMessageText = D3API.Common.ValueContainer.VCLoader.Load(src, "ErrorLogMessageText", "Test task");
			TaskDuration_millisec = D3API.Common.ValueContainer.VCLoader.Load(src, "TaskDuration_millisec", 0);
			// Missing keys load as the message Test task, a duration of 0 and a result value of 1
			// cast to ActionResult.
			TaskResult = (ActionResult)D3API.Common.ValueContainer.VCLoader.Load(src, "TaskResult", 1);
		}

		public virtual void SaveTo(IValueContainer src, ISerializeOptions opt)
		{
			src.SetValue("ErrorLogMessageText", ErrorLogMessageText);
			src.SetValue("TaskDuration_millisec", TaskDuration_millisec);
			src.SetValue("TaskResult", (int)TaskResult);
		}

		public object Clone()
		{
			return new TaskSchedulerTestActionArgs
			{
				ErrorLogMessageText = ErrorLogMessageText,
				TaskDuration_millisec = TaskDuration_millisec,
				TaskResult = TaskResult
			};
		}
	}


	public virtual IEnumerable<IAction> GetActionsFor(object any_object)
	{
		// Action ids are built from the plugin's type name plus a suffix. The first action has no
		// argument factory, and its handler does not read param.
		return new List<IAction>
		{
			new DelegateAction(null, TestAction1, null, GetType().ToString() + ".TestAct1", Scheduler.Properties.Scheduler.txt_TestAction1Title, Scheduler.Properties.Scheduler.txt_TestAction1Desc)
			,new DelegateAction(null, TestAction2, CreateTestArgs, GetType().ToString() + ".TestAct2", Scheduler.Properties.Scheduler.txt_TestAction2Title, Scheduler.Properties.Scheduler.txt_TestAction2Desc)
			,new DelegateAction(null, TestAction3, CreateTestArgs, GetType().ToString() + ".TestAct3", Scheduler.Properties.Scheduler.txt_TestAction3Title, Scheduler.Properties.Scheduler.txt_TestAction3Desc)
		};
	}


	private void TestAction1(IAction act, object obj, object param)
	{
		DebugLog.DoDbgLog("Main", "TestAct1", "Test task", EVT_LOG_TYPE.ELT_Information);
	}

	/// <summary>
	/// Sleeps at most 500 ms per step so that cancellation is checked about twice a second: a 1200
	/// ms duration sleeps 500, 500 and 200, setting progress to 500, 1000 and 1200.
	/// </summary>
	private void TestAction2(IAction act, object obj, object param, IProgressCallback ipc)
	{
		TaskSchedulerTestActionArgs args = (TaskSchedulerTestActionArgs)param;

		ProgressCallbackProxy pc = new ProgressCallbackProxy(ipc);
		pc.From = 0;
		pc.To = args.TaskDuration_millisec;
		pc.Cancellable = new CancellableImpl();

		DebugLog.DoDbgLog("Main", "TestAct2", args.ErrorLogMessageText + ":START", EVT_LOG_TYPE.ELT_Debug);


		int pos_millisec = 0;
		while (pos_millisec < args.TaskDuration_millisec)
		{
			int pause = Math.Min(500, args.TaskDuration_millisec - pos_millisec);
			Thread.Sleep(pause);
			// Cancellation is checked after each sleep and before the position update, so a
			// cancelled step does not advance the progress.
			if (pc.IsCancelled())
			{
				DebugLog.DoDbgLog("Main", "TestAct2", "Cancelled by user!", EVT_LOG_TYPE.ELT_Debug);
				break;
			}

			pos_millisec += pause;
			pc.Position = pos_millisec;
		}


		DebugLog.DoDbgLog("Main", "TestAct2", args.ErrorLogMessageText + ":END", EVT_LOG_TYPE.ELT_Debug);
		// Every run, cancelled or not, ends by throwing ActionResultException with the configured
		// result and message.
		throw new ActionResultException(args.TaskResult, args.ErrorLogMessageText);
	}

	[Requirement("Thread", "Main")]
	private void TestAction3(IAction act, object obj, object param)
	{
		TaskSchedulerTestActionArgs args = (TaskSchedulerTestActionArgs)param;
		DebugLog.DoDbgLog("Main", "TestAct3", args.ErrorLogMessageText + ":START", EVT_LOG_TYPE.ELT_Debug);
		// Unlike TestAction2, this blocks for the whole duration in one call, with no progress
		// reports and no cancellation check.
		Thread.Sleep(args.TaskDuration_millisec);
		DebugLog.DoDbgLog("Main", "TestAct3", args.ErrorLogMessageText + ":END", EVT_LOG_TYPE.ELT_Debug);
	}

	private ICloneable CreateTestArgs(IAction act)
	{
		return new TaskSchedulerTestActionArgs();
	}
}
