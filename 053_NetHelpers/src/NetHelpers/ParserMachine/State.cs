using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NetHelpers.ParserMachine
{
	/// <summary>
	/// A parser state: its runs in index order, an optional run taken at end of input, and
	/// whether reaching it ends the parse.
	/// </summary>
	public class State
	{
		public string Name;
		public bool Terminator;
		public List<Run> Runs = new List<Run>();
		public Run EndOfStreamRun;
		private Regex _allSymbols;
		public State(string name, bool terminator = false)
		{
			this.Name = name;
			this.Terminator = terminator;
		}
		/// <summary>
		/// One capture group per run, in run order; a run without a symbol gets a group that never
		/// matches. Built on first use, so runs must be added before parsing.
		/// </summary>
		public Regex AllSymbols
		{
			get
			{
				if (_allSymbols == null)
					_allSymbols = new Regex(Runs.Count == 0 ? "(?!)"
						: string.Join("|", Runs.Select(r => "(" + (r.Symbol ?? "(?!)") + ")")));
				return _allSymbols;
			}
		}
		public Run RunByIndex(int index)
		{
			return index < Runs.Count ? Runs[index] : null;
		}
		/// <summary>
		/// Null when no run of this state takes the trigger.
		/// </summary>
		public Run RunByTrigger(int trigger)
		{
			return Runs.FirstOrDefault(r => r.Trigger == trigger);
		}
	}
}
