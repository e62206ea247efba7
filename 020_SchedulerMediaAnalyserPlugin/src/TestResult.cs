namespace SchedulerMediaAnalyser.Plugin
{
    /// <summary>
    /// Stored outcome of an item's audio quality control (Helper.GetResult): Unknown when the item
    /// was not checked or changed since, Ok when no detector failed it, Failed otherwise.
    /// </summary>
    enum TestResult
    {
        Unknown,
        Ok,
        Failed
    }
}
