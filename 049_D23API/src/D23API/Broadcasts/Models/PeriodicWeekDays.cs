namespace D23API.Broadcasts.Models
{
    /// <summary>
    /// Day-in-week code of a template day; 0 matches any day.
    /// </summary>
    public enum PeriodicWeekDays
    {
        Every = 0
    }
}
