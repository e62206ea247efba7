namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Built-in XSLT or external processor.
    /// </summary>
    public enum ReportProcessorType
    {
        Xslt,
        External
    }
}
