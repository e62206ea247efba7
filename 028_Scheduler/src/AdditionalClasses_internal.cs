using Solrovan;
using Solrovan.Actions;
using Solrovan.Base;
using NetHelpers.Localized;
using System;
using System.ComponentModel;
using System.Linq;
using Solrovan.Plugins;

namespace Scheduler
{
	/// <summary>
	/// Wraps a trigger with its id, title and factory. The constructor pushes the id into the
	/// trigger when the trigger accepts one.
	/// </summary>
	internal class TriggerInfo
	{
		public TriggerInfo(ITrigger tr, ITriggerFactory fc, string uid, string title)
		{
			IUid mod = tr as IUid;
			if (mod != null)
			{
				mod.UID = uid;
			}
			Trigger = tr;
			Factory = fc;
			UID = uid;
			Title = title;
		}

		internal string UID { get; set; }

		[LocalizedDisplayNameAttribute("col_Enabled", "Scheduler")]
		public bool Enabled { 
			get
			{ 
				// A trigger with a pending delayed start counts as enabled even while the trigger
				// itself is off.
				return Trigger.Enabled || DelayedStartTime.Ticks > 0;
			} 
			set 
			{ 
				Trigger.Enabled = value;
				// Setting the flag directly also cancels any pending delayed start.
				DelayedStartTime = new DateTime(0);
			} 
		}
		[LocalizedDisplayNameAttribute("col_Title", "Scheduler")]
		public string Title { get; set; }

		[LocalizedDisplayNameAttribute("col_TriggerType", "Scheduler")]
		public string TriggerType { get { return Factory.Title; } }

		[LocalizedDisplayNameAttribute("col_Description", "Scheduler")]
		public string Description {
			get
			{
				var desc =  Trigger.Description;
				if (DelayedStartTime.Ticks > 0)
				{
					desc = string.Format(Properties.Scheduler.fmt_DelayedTriggerTime, DelayedStartTime.ToLongTimeString()) + " " + desc;
				}
				return desc;
				
			}
		}
		internal ITrigger Trigger { get; set; }
		internal ITriggerFactory Factory { get; set; }

		internal DateTime DelayedStartTime = new DateTime(0);
	}

	internal class TriggerSelector
	{
		TriggerInfo _Info;
		public TriggerSelector(TriggerInfo tr)
		{
			_Info = tr;
		}
		[LocalizedDisplayNameAttribute("col_Selected", "Scheduler")]
		public bool Selected { get; set; }
		[LocalizedDisplayNameAttribute("col_Title", "Scheduler")]
		public string Title { get { return _Info.Title; } }
		[LocalizedDisplayNameAttribute("col_TriggerType", "Scheduler")]
		public string TriggerType { get { return _Info.TriggerType; } }
		[LocalizedDisplayNameAttribute("col_Description", "Scheduler")]
		public string Description { get { return _Info.Description; } }

		internal TriggerInfo Trigger { get { return _Info; } }
	}

	internal class ActionInfo
	{
        internal IAction Action;
		internal string _PredefinedThread = "";
		internal string _AssignedThread = "";

		public ActionInfo()
		{

		}

		public ActionInfo(IAction act)
			: this()
		{
			Action = act;
			// The thread requirement is read first from a Requirement attribute on the action's Do
			// method; the requirement list is checked only when there is no such attribute.
			var requirement = (Action.GetType().GetMethod("Do").GetCustomAttributes(typeof(Requirement), true).FirstOrDefault(x => ((Requirement)x).Name == "Thread") as Requirement);
			if (requirement != null)
			{
				_PredefinedThread = requirement.Value.ToString();
			}
			else
			{
				var requirementSource = act as IRequirementSource;
				if (requirementSource != null && requirementSource.Requirements != null)
				{
					Requirement rv = requirementSource.Requirements.FirstOrDefault(x => x.Name == "Thread");
					if (rv != null)
					{
						_PredefinedThread = rv.Value.ToString();
					}
				}
			}
			if (!IsThreadPredeined)
			{
				// An action with no predefined thread gets its own UID as its thread name.
				TargetThread = act.Info.UID;
			}
		}

		internal string PredefinedThread
		{
			get
			{
				return _PredefinedThread;
			}
		}
		internal bool IsThreadPredeined
		{
			get
			{
				return !string.IsNullOrEmpty(_PredefinedThread);
			}
		}
		internal string TargetThread
		{
			get
			{
				if (!string.IsNullOrEmpty(_PredefinedThread))
					return _PredefinedThread;
				return _AssignedThread;
			}
			set
			{
				if (!string.IsNullOrEmpty(_PredefinedThread))
				{
					// A predefined thread cannot be overridden; the assignment is logged and
					// ignored.
					DigiException.AssertAndLog("Do not assign thread to tasks with predefined thread");
					return;
				}
				_AssignedThread = value;
			}
		}

		[LocalizedDisplayNameAttribute("col_IsMainThread", "Scheduler")]
		internal bool IsMainThread
		{
			get
			{
				// A case-insensitive match on the thread name "main".
				return string.Compare(TargetThread, "main", true) == 0;
			}
		}

		internal string UID
		{
			get
			{
				return Action.Info.UID;
			}
		}
		[LocalizedDisplayNameAttribute("col_Title", "Scheduler")]
		public string Title
		{
			get
			{

				return Action.Info.Title;
			}
		}
		[LocalizedDisplayNameAttribute("col_Description", "Scheduler")]
		public string Description
		{
			get
			{
				return Action.Info.Description;
			}
		}
		internal object CreateArgObject()
		{
			if (Action == null) return null;
			IActionWithArgs with_arg = Action as IActionWithArgs;
			if (with_arg == null) return null;
			return with_arg.CreateArgObject();
		}
	}

    class ActionWithArgs
    {
		private ActionInfo _Action;
        private object _Arguments;
		public ActionWithArgs(ActionInfo act, object args)
		{
			this._Action = act;
			this._Arguments = args;
		}

		public ActionWithArgs(IAction act, object args)
		{
			this._Action = new ActionInfo(act);
			this._Arguments = args;
		}

        public string UID { get { return _Action.UID; } }

		/// <summary>
		/// A clone needs cloneable arguments; null arguments stay null, and any other type throws.
		/// </summary>
		public ActionWithArgs Clone()
		{
			object arg = null;
			if (_Arguments != null)
			{
				ICloneable cl = _Arguments as ICloneable;
				if (cl != null)
				{
					arg = cl.Clone();
				}
				else
				{
					throw new DigiException("Can't clone type:" + _Arguments.GetType().ToString());

				}
			}
			return new ActionWithArgs(_Action.Action, arg);
		}

        public ActionInfo Action { get { return _Action; } }
        public object Arguments { get { return _Arguments; } }
		public IProgressCallback ProgressCallback { get; set; }

		public void Do()
		{
			IProgressiveAction pa = null;
			// The progressive call is used only when a callback is set and the action supports it.
			if(ProgressCallback !=null)
				pa = Action.Action as IProgressiveAction;
			if(pa==null)
				Action.Action.Do(null, Arguments);
			else
				pa.DoProgressive(null, Arguments, ProgressCallback);
		}
    }



	internal class ActionWithResult
	{
		public ActionWithArgs ToDo;
		public ActionResultException Result;

		public ActionWithResult(ActionWithArgs act)
		{
			ToDo = act;
			Result = null;
		}
	}
}
