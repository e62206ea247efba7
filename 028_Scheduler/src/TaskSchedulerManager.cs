using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using D3API.Common.Plugin;
using NetHelpers.Localized;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.ValueSafe;

namespace Scheduler
{
	/// <summary>
	/// The scheduler's core plug-in (one a program, reached as Manager): gathers the actions of
	/// the "ScheduledTasks" extenders and the trigger factories of the "TaskTriggers" extenders,
	/// keeps the tasks and triggers in the plug-in's settings, runs a task's steps on a worker
	/// thread (one queue a sequential task, the thread pool for parallel runs) or an action on
	/// the main thread, and opens the task list (DoSetup). Run state is kept in
	/// "task_scheduler.state".
	/// </summary>
	public class TaskSchedulerManager : BasePlugin, IConfigPart
	{
		public static TaskSchedulerManager Manager { get; private set; }

		internal IValueContainer PersonalDataSafe { get; private set; }
		internal readonly SortBindingList<ScheduledTask> Tasks = new SortBindingList<ScheduledTask>();
		internal readonly SortBindingList<TriggerInfo> Triggers = new SortBindingList<TriggerInfo>();
		internal readonly List<ActionInfo> Actions = new List<ActionInfo>();
		internal readonly List<ITriggerFactory> Factories = new List<ITriggerFactory>();

		private readonly Dictionary<string, ActionQueue> _queues = new Dictionary<string, ActionQueue>();
		private IExtenderSet _actionExtenders, _triggerExtenders;

		protected override void OnCreate()
		{
			Manager = this;
			LocalizedDisplayNameAttribute.SetResourceManager("Scheduler", Properties.Scheduler.ResourceManager);
			D3API.PropertyGrid.LocalizedCategoryAttribute.SetResourceManager("Scheduler", Properties.Scheduler.ResourceManager);
			D3API.PropertyGrid.LocalizedDescriptionAttribute.SetResourceManager("Scheduler", Properties.Scheduler.ResourceManager);
			DebugLog.Register("TaskScheduler", "Task scheduler", true);
			DebugLog.Register("TaskScheduler+", "Task scheduler details", false);
			PersonalDataSafe = new SafeValueContainerRoot("task_scheduler.state");
		}

		/// <summary>
		/// Creates the extenders of the task actions and triggers, then loads the triggers and
		/// tasks and turns the triggers on.
		/// </summary>
		public void ConfigFinished()
		{
			var plugins = SolrovanEnvironment.PluginManagerImpl;
			_actionExtenders = plugins.DefineExtensionPoint("ScheduledTasks", typeof(IActionExtender)).CreateExtenders("ScheduledTasks");
			foreach (var extender in _actionExtenders.OfType<IActionExtender>())
				foreach (var action in extender.GetActionsFor(null) ?? Enumerable.Empty<IAction>())
					Actions.Add(new ActionInfo(action));
			_triggerExtenders = plugins.DefineExtensionPoint("TaskTriggers", typeof(ITriggerFactory)).CreateExtenders("TaskTriggers");
			Factories.AddRange(_triggerExtenders.OfType<ITriggerFactory>());
			Load();
		}

		protected override void OnShutdown()
		{
			Save();
			foreach (var trigger in Triggers)
				trigger.Trigger.Enabled = false;
			lock (_queues)
			{
				foreach (var queue in _queues.Values)
					queue.Stop();
				_queues.Clear();
			}
			_triggerExtenders?.Shutdown();
			_actionExtenders?.Shutdown();
			((SafeValueContainerRoot)PersonalDataSafe).RemoveFromSaver();
			if (Manager == this)
				Manager = null;
		}

		private IValueContainer Settings
		{
			get { return ((IPluginSitePersist)Site).GetSettingsNode(SettingsScope.Plugin); }
		}

		#region Actions and triggers

		internal ActionInfo GetActionByUid(string uid)
		{
			return Actions.FirstOrDefault(a => a.UID == uid);
		}

		internal TriggerInfo FindTrigger(string uid)
		{
			return Triggers.FirstOrDefault(t => t.UID == uid);
		}

		/// <summary>
		/// A new trigger of the factory, with its own UID, turned on.
		/// </summary>
		internal TriggerInfo AddTrigger(ITriggerFactory factory, object settings, string title)
		{
			string uid = Guid.NewGuid().ToString();
			var trigger = factory.CreateTrigger(uid);
			trigger.TunableSettings = settings;
			var info = new TriggerInfo(trigger, factory, uid, title);
			Triggers.Add(info);
			info.Enabled = true;
			return info;
		}

		#endregion

		#region Settings

		/// <summary>
		/// Triggers: "TriggerList" (UIDs, ';'-separated) and a node "Triggers\&lt;uid&gt;" each
		/// (factory UID, title, on/off, settings); tasks: "TaskList" and "Tasks\&lt;uid&gt;".
		/// </summary>
		internal void Load()
		{
			var root = Settings;
			var enabled = new List<TriggerInfo>();
			foreach (var uid in List(root, "TriggerList"))
			{
				var node = root.FindNode("Triggers\\" + uid);
				if (node == null)
					continue;
				string factory_uid = D3API.Common.ValueContainer.VCLoader.Load(node, "Factory", "");
				var factory = Factories.FirstOrDefault(f => f.UID == factory_uid);
				if (factory == null)
				{
					DigiException.AssertAndLog("No trigger factory " + factory_uid + " for trigger " + uid);
					continue;
				}
				var trigger = factory.CreateTrigger(uid);
				var settings = trigger.TunableSettings;
				var settings_node = node.FindNode("Settings");
				if (settings_node != null && settings is IVCDeserializable)
				{
					((IVCDeserializable)settings).LoadFrom(settings_node);
					trigger.TunableSettings = settings;
				}
				var info = new TriggerInfo(trigger, factory, uid, D3API.Common.ValueContainer.VCLoader.Load(node, "Title", factory.Title));
				Triggers.Add(info);
				if (D3API.Common.ValueContainer.VCLoader.Load(node, "Enabled", false))
					enabled.Add(info);
			}
			foreach (var uid in List(root, "TaskList"))
			{
				var task = new ScheduledTask();
				var node = root.FindNode("Tasks\\" + uid);
				if (node != null)
					task.LoadFrom(node);
				Tasks.Add(task);
			}
			foreach (var info in enabled)
				info.Enabled = true;
		}

		internal void Save()
		{
			var root = Settings;
			// The nodes are written anew: CreateNode adds a node beside one of the same name.
			(root as IValueContainerEditable)?.DeleteNode("Triggers");
			(root as IValueContainerEditable)?.DeleteNode("Tasks");
			foreach (var info in Triggers)
			{
				var node = root.CreateNode("Triggers\\" + info.UID, "");
				node.SetValue("Factory", info.Factory.UID);
				node.SetValue("Title", info.Title);
				node.SetValue("Enabled", info.Enabled);
				(info.Trigger.TunableSettings as IVCSerializable)?.SaveTo(node.CreateNode("Settings", ""), null);
			}
			root.SetValue("TriggerList", string.Join(";", Triggers.Select(t => t.UID)));
			foreach (var task in Tasks)
				task.SaveTo(root.CreateNode("Tasks\\" + task.UID, ""), null);
			root.SetValue("TaskList", string.Join(";", Tasks.Select(t => t.UID)));
			SolrovanEnvironment.ConfigurationImpl?.SavePrivateParameters();
		}

		private static IEnumerable<string> List(IValueContainer root, string name)
		{
			return D3API.Common.ValueContainer.VCLoader.Load(root, name, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		}

		#endregion

		#region Running

		/// <summary>
		/// Runs of a sequential task wait in the task's own queue; parallel runs each take a pool
		/// thread.
		/// </summary>
		internal void RunTask(TaskInProgress task)
		{
			if (task.IsParallel)
			{
				ThreadPool.QueueUserWorkItem(_ => Execute(task, "pool"));
				return;
			}
			ActionQueue queue;
			lock (_queues)
			{
				if (!_queues.TryGetValue(task.SourceTask.UID, out queue))
				{
					queue = new ActionQueue(task.SourceTask.UID, Execute);
					_queues.Add(task.SourceTask.UID, queue);
				}
			}
			queue.QueueTask(task);
		}

		private void Execute(TaskInProgress task, string thread_name)
		{
			try
			{
				task.Do();
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("Task failed in thread " + thread_name, ex);
			}
		}

		/// <summary>
		/// Runs the step's action on the main thread and waits for it; a failure comes back in
		/// ares, a success leaves it null.
		/// </summary>
		internal void DoInMainThread(ActionWithArgs action, out ActionResultException ares)
		{
			ActionResultException result = null;
			SendOrPostCallback work = _ =>
			{
				try
				{
					action.Do();
				}
				catch (ActionResultException ex)
				{
					result = ex;
				}
				catch (Exception ex)
				{
					result = new ActionResultException(ex.Message, ex);
				}
			};
			var context = SolrovanEnvironment.PluginManagerImpl?.MainThreadContext;
			if (context == null)
				work(null);
			else
				context.Send(work, null);
			ares = result;
		}

		internal void RiseOnBeginTaskExecution(TaskInProgress task)
		{
			ScheduledTask.RepaintTasks();
		}

		internal void RiseOnEndTaskExecution(TaskInProgress task)
		{
			ScheduledTask.RepaintTasks();
		}

		internal void RiseOnBeginStepExecution(TaskInProgress task, ActionStep step)
		{
			ScheduledTask.RepaintTasks();
		}

		internal void RiseOnEndStepExecution(TaskInProgress task, ActionStep step, ActionResultException result)
		{
			ScheduledTask.RepaintTasks();
		}

		#endregion

		/// <summary>
		/// The task list: add, edit, delete and run tasks. Changes are saved at once.
		/// </summary>
		public void DoSetup(IAction action, object target, object arguments)
		{
			using (var form = new SelectListForm<ScheduledTask>())
			using (var timer = new System.Windows.Forms.Timer { Interval = 1000 })
			{
				form.Text = Properties.Scheduler.txt_ScheduledTasks;
				form.Source = Tasks;
				form.AddButton(Properties.Scheduler.btn_Add, DialogResult.None, (s, e) =>
				{
					var task = new ScheduledTask { Title = Properties.Scheduler.txt_NewTask };
					if (TaskEditForm.Edit(form, task))
					{
						Tasks.Add(task);
						Save();
					}
				});
				form.AddButton(Properties.Scheduler.btn_Edit, DialogResult.None, (s, e) =>
				{
					var task = form.Selected.FirstOrDefault();
					if (task != null && TaskEditForm.Edit(form, task))
						Save();
					form.RefreshList();
				}, true, true);
				form.AddButton(Properties.Scheduler.btn_Delete, DialogResult.None, (s, e) =>
				{
					foreach (var task in form.Selected)
					{
						if (MessageBox.Show(form, string.Format(Properties.Scheduler.msg_DeleteTask, task.Title), form.Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
							continue;
						task.Unbind();
						Tasks.Remove(task);
					}
					Save();
				});
				form.AddButton(Properties.Scheduler.btn_Run, DialogResult.None, (s, e) =>
				{
					foreach (var task in form.Selected)
						task.OnTrigger(new TriggerInfo(null, null, "", Properties.Scheduler.btn_Run), true);
				});
				form.AddButton(Properties.Scheduler.btn_Close, DialogResult.OK, null, false);
				int seen = ScheduledTask.ChangedCount;
				timer.Tick += (s, e) =>
				{
					if (seen == ScheduledTask.ChangedCount)
						return;
					seen = ScheduledTask.ChangedCount;
					form.RefreshList();
				};
				timer.Start();
				form.ShowDialog();
			}
		}
	}
}
