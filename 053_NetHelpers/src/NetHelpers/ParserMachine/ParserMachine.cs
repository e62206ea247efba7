/*
 * Runs a stack-based state machine over a string. At each step the current state's combined regex
 * finds the next symbol from Pos, the capture group that matched picks a run, and that run pushes,
 * replaces or pops a stacked state. Forced runs chain on their own, triggers queued by FireTrigger
 * are applied after each step, and the Enter, Leave, Fall and Top delegates report stack changes.
 * Parsing ends at a terminator, an empty stack or the end of input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
namespace NetHelpers.ParserMachine
{
	public class ParserMachine
	{
		private List<StackedState> Stack 
			= new List<StackedState>();
		/// <summary>
		/// True when the stack is empty or its top state is a terminator.
		/// </summary>
		public bool HasStopped 
			{ get { return Current == null || Current.Entered.Terminator; } }
		private State CurrentState { get { return Current?.Entered; } }
		private StateMap States;
		public StackedState Current { get { return Stack.LastOrDefault(); } protected set { Stack[Stack.Count - 1] = value; } }
		public string Input { get; protected set; }
		public bool DoTrace = false;
		private int StartPos = 0;
		private List<int> firedTriggers = new List<int>();
		public int Pos { get; protected set; }
		public ParserMachine(StateMap map)
		{
			this.States = map;
		}
		public Action<StackedState> EnterDelegate;
		private void Enter(StackedState state)
		{
			if (EnterDelegate != null)
				EnterDelegate(state);
		}
		public Action<StackedState> LeaveDelegate;
		private void Leave(StackedState state)
		{
			if (LeaveDelegate != null)
				LeaveDelegate(state);
		}
		public void Parse(string text, int pos=0)
		{
			Stack.Clear();

			this.Input = text;
			this.Pos = this.StartPos = pos;
			Push(this.States.Initial, Pos);
			_Parse();
		}

		void _Parse()
		{
			var printlen = Math.Min(this.Input.Length - this.StartPos, 200);
			if(DoTrace)
				Trace.WriteLine("****\n"+this.Input.Substring(this.StartPos, printlen));
			for(;;)
			{
				var match = this.CurrentState.AllSymbols.Match(this.Input, Pos);
				if (match.Success)
				{
					// Group k maps to run k-1: group 0 is the whole match and is skipped, and i is
					// already one past the group's index when RunByIndex(i - 2) runs, so group 1
					// gives run 0.
					var i = 0;
					foreach (var g in match.Groups)
					{
						if ((i++ != 0) && ((Group)g).Success)
						{
							Pos = ((Group)g).Index;
							var result = Transition(CurrentState.RunByIndex(i - 2), ((Group)g).Index, ((Group)g).Length);
							Pos += ((Group)g).Length;
							// False sends control back to the outer loop to match again from the
							// advanced Pos; true means the stack emptied or a terminator was
							// reached, and parsing ends.
							if (!result)
								break;
							if(DoTrace)
								Trace.WriteLine(Input.Substring(((Group)g).Index, ((Group)g).Length));
							return;
						}
					}
				}
				else
				{
					// No further match: Pos moves to the end and end-of-stream runs are applied
					// until the stack empties or the current state has none.
					Pos = this.Input.Length;
					while (this.CurrentState != null && this.CurrentState.EndOfStreamRun != null)
					{
						Transition(this.CurrentState.EndOfStreamRun, -1, 0);
					}
					break;
				}
			}
		}
		/// <summary>
		/// Applies the given run, then follows run 0 of each newly entered state while that run is
		/// Forced. Returns true when the stack empties or a terminator is reached; false leaves the
		/// machine waiting for the next symbol.
		/// </summary>
		bool _Transition(Run run, int symbol_pos, int symbol_length)
		{
			do
			{
				if (symbol_pos >= 0)
				{
					var symbol = this.Input.Substring(symbol_pos, symbol_length);
					if(DoTrace)
						Trace.WriteLine(string.Format("{3}  {0} ({1}) -> {2}",
													this.CurrentState.Name, symbol,
													run.ToString(), this.Pos));
				}
				else
				{
					if(DoTrace)
						Trace.WriteLine(string.Format("{2}  {0} >>> {1}",
													this.CurrentState.Name, run.ToString(),
													this.Pos));
				}
				if (run.To == null)
				{
					Pop();
					if (Current == null)
						return true;
				}
				else
				{
					if (run.OnStack)
						Push(run.To, Pos);
					else
						Replace(run.To, Pos);
				}
				if (this.CurrentState.Terminator)
					return true;
				run = this.CurrentState.RunByIndex(0);
			} while (run.Forced);
			return false;
		}
		bool Transition(Run run, int symbol_pos, int symbol_length)
		{
			var res = _Transition(run, symbol_pos, symbol_length);
			if (res)
				return res;
			// Queued triggers are applied in order to whatever state is current after each step; a
			// trigger with no run in that state throws.
			while(this.firedTriggers.Count > 0)
			{
				var trigger = firedTriggers[0];
				firedTriggers.RemoveAt(0);

				var trigger_run = CurrentState.RunByTrigger(trigger);
				if (trigger_run == null)
					throw new Exception(string.Format("Unpermitted trigger {0} in state {1}",
													   trigger, CurrentState.Name));
				res = _Transition(trigger_run, -1, 0);
				if (res)
					return true;
			}
			return false;
		}
		private void Push(State state, int pos)
		{
			if (this.Stack.Count == this.States.MaximumStackDepth)
				throw new Exception("Too deep stack. more than allowed: "+this.States.MaximumStackDepth);
			var current = Current;
			if(current != null && FallDelegate != null)
				FallDelegate(Current);
			var ent = new StackedState(state, pos);
			Stack.Add(ent);
			Enter(ent);
		}
		private void Pop()
		{
			var current = Current;
			Leave(Current);
			Stack.RemoveAt(Stack.Count - 1);
			current = Current;
			if (current != null && TopDelegate != null)
				TopDelegate(Current);
		}
		/// <summary>
		/// Unlike Push and Pop, a replacement calls only Leave and Enter, not FallDelegate or
		/// TopDelegate.
		/// </summary>
		private void Replace(State state, int pos)
		{
			var ent = new StackedState(state, pos);
			Leave(Current);
			Current = ent;
			Enter(ent);
		}
		public void FireTrigger(Enum trigger) { firedTriggers.Add(Convert.ToInt32(trigger)); }
		public Action<StackedState> TopDelegate;
		public Action<StackedState> FallDelegate;
	}
}
