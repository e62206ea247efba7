namespace RouterManualControl
{
    /// <summary>
    /// Kind of event a list of items came with: a reply to a request, a change notice, or a meter
    /// event ("MTR").
    /// </summary>
    public enum EventType
    {
        Reply,
        Notify,
        MTR,
    }
}
