namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Built-in XSLT or external processor.
    /// </summary>
    public enum ReportProcessorType
    {
        Xslt,
        External,

        /// <summary>
        /// The processor a stored template with an unknown processor number gets: the built-in one.
        /// </summary>
        Default = Xslt,

        /// <summary>
        /// The built-in XSLT processor, whose template the options edit as text.
        /// </summary>
        XSLT_SPREADSHEET = Xslt
    }
}
