namespace NetHelpers.ParserMachine
{
	/// <summary>
	/// The states of a parser: where parsing starts and how deep the state stack may grow.
	/// </summary>
	public class StateMap
	{
		public State Initial;
		public int MaximumStackDepth = 64;
		public StateMap(State initial)
		{
			this.Initial = initial;
		}
	}
}
