namespace RouterManualControl
{
    /// <summary>
    /// Where a schedule item comes from: its template, a modifier, or a manual action (the
    /// default/custom/manual schedule item images); stored as a number.
    /// </summary>
    public enum ExecType
    {
        Default,
        Custom,
        Manual,
    }
}
