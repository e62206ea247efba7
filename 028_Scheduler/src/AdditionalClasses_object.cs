using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Scheduler
{
	/// <summary>
	/// A BindingList that can be re-sorted in place by a key selector, raising a single reset
	/// instead of one event per item.
	/// </summary>
	class SortBindingList<T> : BindingList<T>
	{

		public SortBindingList() : base()
		{
		}

		class Comper
		{
			public Func<T,IComparable> Comp;
			public Comper(Func<T,IComparable> x)
			{
				Comp = x;
			}
			public int Compare(T a, T b)
			{
				var r1 = Comp(a);
				var r2 = Comp(b);
				// The keys are compared with IComparable; a null key for the first item throws.
				return r1.CompareTo(r2);
			}
		}

		public void Sort(Func<T, IComparable> keySelector)
		{
			List<T> nl = new List<T>();
			nl.AddRange(this);

			Comper compTemp = new Comper(keySelector);
			nl.Sort(compTemp.Compare);


			// Events are off while the list is rebuilt, and ResetBindings is called in finally so
			// bound views refresh even if the rebuild fails.
			bool oldRaiseEvent = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			try
			{
				base.ClearItems();
				nl.ForEach(item => base.Add(item));
			}
			finally
			{
				RaiseListChangedEvents = oldRaiseEvent;
				ResetBindings();
			}
		}
	}

	/// <summary>
	/// Links one trigger event to one task. Unbind must be called before dropping it, or the
	/// handler keeps the task subscribed.
	/// </summary>
	internal class TriggerToActionBind
	{
		public ScheduledTask Task { get; set; }
		public TriggerInfo Trigger { get; set; }

		public TriggerToActionBind(ScheduledTask a, TriggerInfo tr)
		{
			Task = a;
			Trigger = tr;
			Trigger.Trigger.OnHappend += OnTrigger;
		}

		void OnTrigger()
		{
			Task.OnTrigger(Trigger);
		}

		public void Unbind()
		{
			Trigger.Trigger.OnHappend -= OnTrigger;
		}
	}
}
