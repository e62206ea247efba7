/*
 * Serializable setting that pairs one DoubleClickActions value with a flag for whether that action
 * is used.
 */
using System;

namespace MediaPlanner.ObjectModel
{
	[Serializable]
	public class DoubleClickAction
	{
		public DoubleClickAction() { }

		public DoubleClickAction(DoubleClickActions action, bool useAction)
		{
			this.action = action;
			this.useAction = useAction;
		}

		bool useAction;

		public bool UseAction
		{
			get { return useAction; }
			set { useAction = value; }
		}

		private DoubleClickActions action;

		public DoubleClickActions Action
		{
			get { return action; }
			set { action = value; }
		}
	}
}
