namespace Solrovan.Common
{
    /// <summary>
    /// Running state of a progress or timer value, sent by its name (037 sends a player item's
    /// progress as "State": Running while the position moves, Stopped at its start, Paused for an
    /// empty slot).
    /// </summary>
    public enum ETimerState
    {
        Stopped,
        Running,
        Paused
    }
}
