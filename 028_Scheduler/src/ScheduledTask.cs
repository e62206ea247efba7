using Solrovan;
using Solrovan.Base;
using Solrovan.Sys;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.ValueSafe;
using NetHelpers.Localized;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Scheduler
{
	/// <summary>
	/// One scheduled job: its settings, its trigger bindings, and run bookkeeping (active runs,
	/// queued runs, last start and last result). The CurrentlyActive list is the lock that guards
	/// the run counters, PendingList, StartTime and LastResult.
	/// </summary>
	internal class ScheduledTask : IVCDeserializable, IVCSerializable, IUid, IUnique, ITunable
	{
		private List<TaskInProgress> PendingList = new List<TaskInProgress>();
		internal TaskSettings _Settings = new TaskSettings();
		internal BindingList<TriggerToActionBind> TriggerBinding => _TriggerBinding;
		private BindingList<TriggerToActionBind> _TriggerBinding = new BindingList<TriggerToActionBind>();
		[LocalizedDisplayNameAttribute("col_Enabled", "Scheduler")]
		public bool Enabled
		{
			get { return _Settings.Enabled; }
			set
			{
				_Settings.Enabled = value;
			}
		}
		[LocalizedDisplayNameAttribute("col_Title", "Scheduler")]
		public string Title { get; set; }
		/// <summary>
		/// Zero ticks means "never started"; Status and LastStartTime return an empty string in
		/// that case.
		/// </summary>
		DateTime StartTime = new DateTime(0);
		private string TaskUid;
		BindingList<TaskInProgress> CurrentlyActive = new BindingList<TaskInProgress>();
		private IValueContainer SafeDataRoot;
		/// <summary>
		/// A shared counter bumped on every visible change, so a view can compare it with the value
		/// it last saw and repaint. It is changed only through Interlocked.
		/// </summary>
		public static int ChangedCount = 0;
		private readonly TaskNotify _taskNotify;

		public ScheduledTask()
		{
			TaskUid = Guid.NewGuid().ToString();
			_taskNotify = new TaskNotify();
		}

		[LocalizedDisplayNameAttribute("col_Status", "Scheduler")]
		public string Status
		{
			get
			{
				// The counts are read inside the lock so that RunCount and ActiveCount come from
				// the same moment. For example, 3 active entries with 2 runs gives "2 performed; 1
				// waiting".
				int count_making_effect = 0;
				int count_pending_tasks = 0;
				DateTime otask_old_start_time = new DateTime(0);
				lock (CurrentlyActive)
				{
					otask_old_start_time = StartTime;
					count_making_effect = RunCount;
					// CurrentlyActive also holds runs that were added but have not begun yet, so
					// the difference is the number still waiting to start.
					count_pending_tasks = ActiveCount - RunCount;
				}
				if (StartTime.Ticks == 0) return "";

				string r = "";
				if (count_making_effect > 0)
				{
					r += string.Format(Properties.Scheduler.txt_PerformedFormat, count_making_effect) + "; ";
				}
				if (count_pending_tasks > 0)
				{
					r += string.Format(Properties.Scheduler.txt_WaitsFormat, count_pending_tasks) + "; ";
				}
				return r;
			}
		}

		[LocalizedDisplayNameAttribute("col_TriggerDescription", "Scheduler")]
		public string TriggerDescription
		{
			get
			{
				string desc = "";
				if (_Settings.Steps.Count == 0)
				{
					return Properties.Scheduler.msg_EmptyTaskAddSteps;
				}
				if (!Enabled)
				{
					return Properties.Scheduler.msg_WillNotWork_TaskDisabled;
				}
				lock (_TriggerBinding)
				{
					foreach (TriggerToActionBind bind in _TriggerBinding)
					{
                        // The separator is added before each binding once text exists, even if
                        // that binding is disabled, so disabled triggers can leave extra ";"
                        // marks.
                        if (!string.IsNullOrEmpty(desc)) desc += ";";
                        if(bind.Trigger.Enabled)
                        {
                            desc += bind.Trigger.Description;
                        }
					}
					if (string.IsNullOrEmpty(desc))
					{
						// There are bindings, but none is enabled; this gives a different message
						// from having no bindings at all.
						if (_TriggerBinding.FirstOrDefault() != null )
						{
							return Properties.Scheduler.msg_WillNotWork_AllTriggersAreDisabled;
						}
						return Properties.Scheduler.msg_WillNotWork_NoTriggersAssiged;
					}
				}
				return desc;
			}
		}

		[LocalizedDisplayNameAttribute("col_LastStartTime", "Scheduler")]
		public string LastStartTime
		{
			get
			{
				return (StartTime.Ticks == 0) ? "" : StartTime.ToString();
			}
		}

		[LocalizedDisplayNameAttribute("col_LastResult", "Scheduler")]
		public string LastResultCol
		{
			get
			{
				lock (CurrentlyActive)
				{
					if (LastResult == null) return "";
					string s = LastResult.Result.GetDescription();
					if (!string.IsNullOrEmpty(LastResult.Message))
					{
						s += "; " + LastResult.Message;
					}
					return s;
				}
			}
		}
		private int ActiveCount {
			get
			{
				lock (CurrentlyActive)
				{
					return CurrentlyActive.Count;
				}
			}
		}

		/// <summary>
		/// Called when a run actually starts. StartTime is persisted at once, so the last start
		/// survives a restart even if the run never finishes.
		/// </summary>
		public void OnBeginExecution(TaskInProgress task)
		{
			lock (CurrentlyActive)
			{
				StartTime = DateTime.Now;
				SaveToSafe();
				// RunCount counts runs that have begun; CurrentlyActive also counts runs that were
				// accepted but not begun.
				RunCount++;
			}
			TaskSchedulerManager.Manager.RiseOnBeginTaskExecution(task);
			NotifyCahnged("Status");
		}

		public void OnStepDone(TaskInProgress task, ActionStep step, ActionResultException result)
		{
			lock (CurrentlyActive)
			{
				step.LastResult = result;
				((ActionStep)step.SourceStep).LastResult = result;
				((ActionStep)step.SourceStep).LastDoneTime = DateTime.Now;
				// The notice is sent inside the lock, so mail sending holds up the other callbacks
				// of this task while it runs.
				_taskNotify.SendOnEnd(step, _Settings);
			}
			TaskSchedulerManager.Manager.RiseOnEndStepExecution(task, step, result);
		}
		public void OnStepBegin(TaskInProgress task, ActionStep step)
		{
			TaskSchedulerManager.Manager.RiseOnBeginStepExecution(task, step);
		}
		/// <summary>
		/// Finishing a run frees a slot; in parallel mode as many queued runs are started as there
		/// are free slots. For example, with MaxParallelCount 3 and 1 still active, up to 2 are
		/// taken from the head of the queue.
		/// </summary>
		public void OnEndExecution(TaskInProgress task)
		{
			lock (CurrentlyActive)
			{
				LastResult = task.WholeTaskException;
				// The result is stored before SaveToSafe so that the persisted last result is the
				// run that just ended.
				RunCount--;
				SaveToSafe();
				CurrentlyActive.Remove(task);
				if (_Settings.AllowParallel)
				{
					for (int free = _Settings.MaxParallelCount - ActiveCount; free > 0 && PendingList.Count > 0; free--)
					{
						var pendingTask = PendingList.First();
						PendingList.RemoveAt(0);
						TaskSchedulerManager.Manager.RunTask(pendingTask);
						CurrentlyActive.Add(pendingTask);
					}
				}
				else
				{
					if (PendingList.Count > 0 && ActiveCount == 0)
					{
						var pendingTask = PendingList.First();
						PendingList.RemoveAt(0);
						CurrentlyActive.Add(pendingTask);
						TaskSchedulerManager.Manager.RunTask(pendingTask);
					}
				}
			}
			_taskNotify.SendOnEnd(task, _Settings);
			TaskSchedulerManager.Manager.RiseOnEndTaskExecution(task);
			NotifyCahnged("Status");
		}

		private void Log(string envt, string text)
		{
			DebugLog.DoDbgLog("TaskScheduler+", Title + ": " + envt, text, EVT_LOG_TYPE.DBG);
		}

		/// <summary>
		/// forced bypasses the Enabled check, for manual starts. Every trigger makes a new
		/// TaskInProgress, even if it is then rejected.
		/// </summary>
		internal void OnTrigger(TriggerInfo trig, bool forced = false)
		{
			Log("OnTrigger", trig.Title);
			if (!Enabled && !forced)
			{
				Log("OnTrigger", "Ignored because task disabled");
				return;
			} 
			TaskInProgress atask = TaskInProgress.Create(this);
			lock (CurrentlyActive)
			{
				
				// Once anything is queued, every later trigger goes behind it; this keeps the
				// queue in order even when a slot is already free.
				if (PendingList.Count > 0 || (_Settings.AllowParallel && ActiveCount >= _Settings.MaxParallelCount))
				{
					if (_Settings.OvertaskAction == QueuePolicy.AppendToQueue)
					{
						atask.Log("Task queued");
						PendingList.Add(atask);
						NotifyCahnged("Status");

					}
					else
					{
						atask.Log("Task rejected", "No more parallel tasks");
					}
					return;
				}

				// In sequential mode only Reject stops a busy task here. With AppendToQueue the new
				// run is taken as active and waits in the task's action queue, counted as waiting,
				// until the run before it ends.
				if (!_Settings.AllowParallel && (ActiveCount > 0) && _Settings.OvertaskAction == QueuePolicy.Reject)
				{
					atask.Log("Task rejected", "Sequental task already in progress");
					return;
				}
                Log("OnTrigger", "Going to run");
 				// The run is registered as active before RunTask, so a completion that comes back
 				// quickly finds it in the list.
 				CurrentlyActive.Add(atask);
				TaskSchedulerManager.Manager.RunTask(atask);
				NotifyCahnged("Status");

			}
		}

		/// <summary>
		/// Replaces all bindings. Old handlers are unhooked first, so a trigger kept in the new
		/// list is not subscribed twice.
		/// </summary>
		public void SetTriggers(List<TriggerInfo> triggers)
		{
			lock (_TriggerBinding)
			{
				Unbind();
				foreach (TriggerInfo tr in triggers)
				{
					AddTriger(tr);
				}
			}
		}
		/// <summary>
		/// Adding an already bound trigger is a no-op, so that one firing never starts the task
		/// twice.
		/// </summary>
		public void AddTriger(TriggerInfo new_trigger)
		{
			lock (_TriggerBinding)
			{
				foreach (TriggerToActionBind bind in _TriggerBinding)
				{
					if (bind.Trigger == new_trigger)
					{
						return;
					}
				}
				_TriggerBinding.Add(new TriggerToActionBind(this, new_trigger));
			}
		}
		/// <summary>
		/// Returns a snapshot copy, so callers can iterate it without holding the binding lock.
		/// </summary>
		internal List<TriggerInfo> GetBindedTriggers()
		{
			lock (_TriggerBinding)
			{
				var res = new List<TriggerInfo>();
				foreach (TriggerToActionBind bind in _TriggerBinding)
				{
					res.Add(bind.Trigger);
				}
				return res;
			}
		}
		/// <summary>
		/// Matching is by reference. A snapshot of the binding list is enumerated, so matches can
		/// be removed during the loop.
		/// </summary>
		public void UnbindTriger(ITrigger trigger)
		{
			lock (_TriggerBinding)
			{
				foreach (TriggerToActionBind bind in _TriggerBinding.ToList())
				{
					if ((object)bind.Trigger == (object)trigger)
					{
						bind.Unbind();
						_TriggerBinding.Remove(bind);
					}
				}
			}
		}
		public void Unbind()
		{
			lock (_TriggerBinding)
			{
				foreach (TriggerToActionBind bind in _TriggerBinding)
				{
					bind.Unbind();
				}
				_TriggerBinding.Clear();
			}
		}

		/// <summary>
		/// Runtime state (last start and result) is kept in the per-task node "Task:&lt;uid&gt;" of
		/// the personal data safe, apart from the task definition. A saved value of -1 means there
		/// is no result.
		/// </summary>
		private void LoadFromSafe()
		{
			if (SafeDataRoot == null) 
				SafeDataRoot = ((SafeValueContainer)TaskSchedulerManager.Manager.PersonalDataSafe).CreateNode("Task:" + TaskUid, "");

			StartTime = D3API.Common.ValueContainer.VCLoader.Load(SafeDataRoot, "StartTime", new DateTime(0));
			var lastResultMessage = D3API.Common.ValueContainer.VCLoader.Load(SafeDataRoot, "LastResultMsg", "");
			int lastResultCode = D3API.Common.ValueContainer.VCLoader.Load(SafeDataRoot, "LastResultOk", -1);
			if (lastResultCode == -1)
				LastResult = null;
			else
				LastResult = new ActionResultException((ActionResult)lastResultCode, lastResultMessage, null);
		}
		private void SaveToSafe()
		{
			if (SafeDataRoot == null) 
				SafeDataRoot = ((SafeValueContainer)TaskSchedulerManager.Manager.PersonalDataSafe).CreateNode("Task:" + TaskUid, "");

			SafeDataRoot.SetValue("StartTime", StartTime.Ticks);
			
			// When there is no result, the old LastResultMsg is left in place; loading ignores it
			// because LastResultOk is -1.
			if (LastResult == null)
				SafeDataRoot.SetValue("LastResultOk", -1);
			else
			{
				SafeDataRoot.SetValue("LastResultOk", (int)LastResult.Result);
				SafeDataRoot.SetValue("LastResultMsg", LastResult.Message);
			}
		}
		/// <summary>
		/// TaskUid has to be taken from the node before LoadFromSafe, because the safe node key is
		/// built from it.
		/// </summary>
		public void LoadFrom(IValueContainer task_node)
		{
			TaskSettings sets = new TaskSettings();
			this.TaskUid = task_node.ContainerName;
			this.LoadFromSafe();

			this.Title = (task_node.GetValue("TaskTitle") as string);
			sets.Enabled = D3API.Common.ValueContainer.VCLoader.Load(task_node, "Enabled", sets.Enabled);
			sets.MaxParallelCount = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MaxParallelCount", sets.MaxParallelCount);
			sets.AllowParallel = D3API.Common.ValueContainer.VCLoader.Load(task_node, "AllowParallel", sets.AllowParallel);
			sets.OvertaskAction = (QueuePolicy)D3API.Common.ValueContainer.VCLoader.Load(task_node, "OvertaskAction", (int)sets.OvertaskAction);
			
			sets.MailSendOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailSendOnSuccess", sets.MailSendOnSuccess);
			sets.MailSendOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailSendOnWithoutEffect", sets.MailSendOnWithoutEffect);
			sets.MailSendOnFail = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailSendOnFail", sets.MailSendOnFail);

			sets.MailAddressOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailAddressOnSuccess", sets.MailAddressOnSuccess);
            sets.MailAddressOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailAddressOnWithoutEffect", sets.MailAddressOnWithoutEffect);
            sets.MailAddressOnFail = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailAddressOnFail", sets.MailAddressOnFail);

            sets.MailSubject = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailSubject", sets.MailSubject);
            sets.MailBody = D3API.Common.ValueContainer.VCLoader.Load(task_node, "MailBody", sets.MailBody);


			var cond = task_node.FindNode("Steps");
			if (cond != null)
			{
				foreach (IValueContainer cur in cond)
				{
					// Only children named "Step<n>" are steps; any other child node is skipped.
					if (!cur.ContainerName.StartsWith("Step")) continue;
					string action_uid = D3API.Common.ValueContainer.VCLoader.Load(cur, "ActionUID", "");
					string title = D3API.Common.ValueContainer.VCLoader.Load(cur, "StepTitle", "");

					bool MailSendOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(cur, "MailSendOnSuccess", false);
					bool MailSendOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(cur, "MailSendOnWithoutEffect", false);
					bool MailSendOnFail = D3API.Common.ValueContainer.VCLoader.Load(cur, "MailSendOnFail", false);


					NextStepCondition step_con = (NextStepCondition)Enum.Parse(typeof(NextStepCondition), D3API.Common.ValueContainer.VCLoader.Load(cur, "NextStepCondition", NextStepCondition.Any.ToString()));
					ActionInfo info = TaskSchedulerManager.Manager.GetActionByUid(action_uid);
					// A step whose action cannot be resolved is logged and dropped, so saving
					// afterwards loses it for good.
					if (info == null) // не найден плагин  - это произойдет например, если плагин загружается из внешней сборки
					{
						DigiException.AssertAndLog("Can't create object for task:" + action_uid);
						continue;
					}
					if (string.IsNullOrEmpty(title))
					{
						title = info.Action.Info.Title;
					}
					IVCDeserializable stepArgs = info.CreateArgObject() as IVCDeserializable;
					if (stepArgs != null)
					{
						var arg_node = cur.FindNode("Parameters");
						if (arg_node != null)
						{
							stepArgs.LoadFrom(arg_node);
						}
					}

					ActionStep new_step = sets.AddStep(null, info, stepArgs, title, step_con);

					new_step.MailSendOnSuccess = MailSendOnSuccess;
					new_step.MailSendOnWithoutEffect = MailSendOnWithoutEffect;
					new_step.MailSendOnFail = MailSendOnFail;
				}
			}
			// Settings are swapped in as one finished object, so no reader ever sees a half-loaded
			// step list.
			_Settings = sets;
			var trigs = task_node.FindNode("Triggers");
			if (trigs != null)
			{
				foreach (IValue tr_node in trigs.Values)
				{
					string uid = tr_node.Value.ToString();
					TriggerInfo bind = TaskSchedulerManager.Manager.FindTrigger(uid);
					if (bind == null)
					{
						DigiException.AssertAndLog("Can't link task to trigger:" + uid);
					}
					else
					{
						AddTriger(bind);
					}
				}
			}
		}
		public void SaveTo(IValueContainer task_node, ISerializeOptions options)
		{
			task_node.SetValue("TaskTitle", this.Title);
			task_node.SetValue("Enabled", Enabled);
			task_node.SetValue("MaxParallelCount", _Settings.MaxParallelCount);
			task_node.SetValue("AllowParallel", _Settings.AllowParallel);
			task_node.SetValue("OvertaskAction", (int)_Settings.OvertaskAction);

			task_node.SetValue("MailSendOnSuccess", _Settings.MailSendOnSuccess);
			task_node.SetValue("MailSendOnWithoutEffect", _Settings.MailSendOnWithoutEffect);
			task_node.SetValue("MailSendOnFail", _Settings.MailSendOnFail);

			// Empty mail strings are not written; on load the default is kept for a key that is
			// missing.
			if (!string.IsNullOrEmpty(_Settings.MailAddressOnSuccess)) task_node.SetValue("MailAddressOnSuccess", _Settings.MailAddressOnSuccess);
            if (!string.IsNullOrEmpty(_Settings.MailAddressOnWithoutEffect)) task_node.SetValue("MailAddressOnWithoutEffect", _Settings.MailAddressOnWithoutEffect);
            if (!string.IsNullOrEmpty(_Settings.MailAddressOnFail)) task_node.SetValue("MailAddressOnFail", _Settings.MailAddressOnFail);

			if (!string.IsNullOrEmpty(_Settings.MailSubject)) task_node.SetValue("MailSubject", _Settings.MailSubject);
			if (!string.IsNullOrEmpty(_Settings.MailBody)) task_node.SetValue("MailBody", _Settings.MailBody);

			int cnt = 0;
			var steps_node = task_node.CreateNode("Steps", string.Empty);
			foreach (ActionStep step in _Settings.Steps)
			{
				// Step nodes are numbered from 0 in list order, and the names must start with
				// "Step" for the loader to pick them up.
				IValueContainer cn = steps_node.CreateNode("Step" + cnt, string.Empty);
				cnt++;
				cn.SetValue("ActionUID", step.ActionUID);
				cn.SetValue("StepTitle", step.Title);
				cn.SetValue("NextStepCondition", step.StepCondition.ToString());

				cn.SetValue("MailSendOnSuccess", step.MailSendOnSuccess.ToString());
				cn.SetValue("MailSendOnWithoutEffect", step.MailSendOnWithoutEffect.ToString());
				cn.SetValue("MailSendOnFail", step.MailSendOnFail.ToString());

				if (step.Action.Arguments != null)
				{
					IVCSerializable seria = step.Action.Arguments as IVCSerializable;
					if (seria != null)
					{
						seria.SaveTo(cn.CreateNode("Parameters", string.Empty), null);
					}
					else
					{
						DigiException.AssertAndLog("Can not serialize step action arguments:" + step.Action.Arguments.GetType());
					}
				}
			}
			if (TriggerBinding.Count > 0)
			{
				var tr_node = task_node.CreateNode("Triggers", "");
				int idx = 0;
				foreach (var trbind in TriggerBinding)
				{
					// Trigger keys are padded to three digits, for example "TriggerId_007".
					// Loading reads every value of the node and ignores its key.
					tr_node.SetValue("TriggerId_" + idx.ToString("000"), trbind.Trigger.UID);
					idx++;
				}
			}
		}

		[Browsable(false)]
		public string UID
		{
			get
			{
				return TaskUid;
			}
			set
			{
				// The UID is fixed at creation or on load; setting it from outside always throws.
				throw new DigiException("Task UID is constant");
			}
		}

		ActionResultException LastResult;

		[Browsable(false)]
		public object TunableSettings
		{
			get
			{
				// Copies go in and out, so edits made in the setup UI do not touch the live
				// settings until they are assigned back.
				return _Settings.Clone();
			}
			set
			{
				TaskSettings settings = value as TaskSettings;
				_Settings = ((ICloneable)settings).Clone() as TaskSettings;
			}
		}

		public string ActionResult
		{
			get 
			{
				if(LastResult == null) return string.Empty;
				return LastResult.Result.GetDescription(); 
			}
		}


		internal static void RepaintTasks()
		{
			Interlocked.Increment(ref ScheduledTask.ChangedCount);
		}
		/// <summary>
		/// The property name is ignored; any change simply bumps the shared counter.
		/// </summary>
		private void NotifyCahnged(string propname)
		{
			Interlocked.Increment(ref ScheduledTask.ChangedCount);
		}

        private int RunCount = 0;
    }
}
