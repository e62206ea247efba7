namespace Solrovan.Plugins
{
    /// <summary>
    /// State of a player slot's progress value: the element has not started, or it plays.
    /// </summary>
    public enum ETimerState
    {
        StateNotActivated,
        StateActive
    }
}
