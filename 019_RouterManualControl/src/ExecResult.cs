namespace RouterManualControl
{
    /// <summary>
    /// Outcome of a schedule item (resources Waiting, Succeeded, Failed); stored as a number.
    /// </summary>
    public enum ExecResult
    {
        Waiting,
        Succeeded,
        Failed,
    }
}
