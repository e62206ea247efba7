namespace Scheduler
{
	/// <summary>
	/// Units of a schedule's repeat period.
	/// </summary>
	public enum TimeUnits
	{
		Seconds = 0,
		Minutes = 1,
		Hours = 2,
	}
}
