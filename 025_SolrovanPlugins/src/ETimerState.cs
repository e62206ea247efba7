namespace Solrovan.Plugins
{
	/// <summary>
	/// Running state of a TimerInfo; a new timer is reset, so its first Start begins at StartPos.
	/// </summary>
	public enum ETimerState
	{
		ETS_RESET,
		ETS_STARTED,
		ETS_STOPPED
	}
}
