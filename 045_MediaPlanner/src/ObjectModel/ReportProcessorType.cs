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
        /// The built-in XSLT spreadsheet processor, also the one a stored unknown type is read as.
        /// </summary>
        XSLT_SPREADSHEET = Xslt,
        Default = Xslt
    }
}
