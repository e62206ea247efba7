namespace NetHelpers.ParserMachine
{
	/// <summary>
	/// A state on the machine's stack with the input position at which it was entered.
	/// </summary>
	public class StackedState
	{
		public State Entered { get; private set; }
		public int Pos { get; private set; }
		public StackedState(State entered, int pos)
		{
			this.Entered = entered;
			this.Pos = pos;
		}
	}
}
