namespace VisualRadioPlugin.Utils.EventManagers.Sequences
{
    /// <summary>
    /// Waiting is zero, the state of a sequence that has not started.
    /// </summary>
    public enum EventSequenceStatus
    {
        Waiting,
        InProgress,
        Done,
        Timeout,
        Failed,
        Canceled,
        Disposed,

        // The names the action sequence brain uses.
        Created = Waiting,
        Executing = InProgress
    }
}
