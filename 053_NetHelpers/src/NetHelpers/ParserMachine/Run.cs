namespace NetHelpers.ParserMachine
{
	/// <summary>
	/// A transition out of a state. It fires on its regex Symbol or, when FireTrigger is used, on
	/// its Trigger value. To == null pops the stack; OnStack pushes To, otherwise To replaces the
	/// current state. A Forced run 0 is followed as soon as its state is entered.
	/// </summary>
	public class Run
	{
		/// <summary>
		/// Regex for the symbol; it must not contain capture groups, since the machine maps
		/// capture group n to run n - 1. Null for runs taken only by trigger, end of stream or
		/// force.
		/// </summary>
		public string Symbol;
		public State To;
		public bool OnStack;
		public bool Forced;
		public int? Trigger;
		public Run(string symbol, State to, bool on_stack = false)
		{
			this.Symbol = symbol;
			this.To = to;
			this.OnStack = on_stack;
		}
		public override string ToString()
		{
			return (OnStack ? "push " : "") + (To == null ? "pop" : To.Name);
		}
	}
}
