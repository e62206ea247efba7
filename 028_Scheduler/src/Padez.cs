namespace Scheduler
{
	/// <summary>
	/// Grammatical case of a unit's name in a schedule description ("every 5 minutes").
	/// </summary>
	public enum Padez
	{
		Nominative = 0,
		Accusative = 1,
	}
}
