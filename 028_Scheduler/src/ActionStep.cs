using System;
using System.ComponentModel;
using NetHelpers.Localized;
using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// One step of a task: the action with its arguments, its title, the condition for going on to
	/// the next step, the step's own notice switches and the result of its last run. A step of a
	/// running copy of the task points at the step it was copied from (SourceStep), which keeps
	/// the last result for the task list.
	/// </summary>
	public class ActionStep
	{
		public ActionStep(string action_uid)
		{
			ActionUID = action_uid;
			StepCondition = NextStepCondition.Any;
		}

		internal ActionStep(ActionWithArgs action, NextStepCondition condition, string title)
			: this(action.UID)
		{
			Action = action;
			StepCondition = condition;
			Title = title;
		}

		[Browsable(false)]
		public string ActionUID { get; private set; }

		[LocalizedDisplayName("col_Title", "Scheduler")]
		public string Title { get; set; }

		/// <summary>
		/// The title of the step's action.
		/// </summary>
		[LocalizedDisplayName("col_TriggerType", "Scheduler")]
		public string Type
		{
			get { return Action == null ? ActionUID : Action.Action.Title; }
		}

		[LocalizedDisplayName("col_StepCondition", "Scheduler")]
		public NextStepCondition StepCondition { get; set; }

		[Browsable(false)]
		public bool MailSendOnSuccess { get; set; }
		[Browsable(false)]
		public bool MailSendOnWithoutEffect { get; set; }
		[Browsable(false)]
		public bool MailSendOnFail { get; set; }

		internal ActionWithArgs Action { get; set; }

		internal ActionStep SourceStep { get; set; }

		[LocalizedDisplayName("col_LastResult", "Scheduler")]
		public ActionResultException LastResult { get; set; }

		[LocalizedDisplayName("col_LastStartTime", "Scheduler")]
		public DateTime LastDoneTime { get; set; }

		/// <summary>
		/// A copy with its own arguments object (cloned), for a run or an edit.
		/// </summary>
		internal ActionStep Clone()
		{
			var copy = (ActionStep)MemberwiseClone();
			copy.Action = Action == null ? null : Action.Clone();
			copy.SourceStep = null;
			return copy;
		}
	}
}
