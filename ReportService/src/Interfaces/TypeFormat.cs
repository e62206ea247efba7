namespace ReportService.Interfaces
{
    /// <summary>
    /// How a report cell's value is written (052's SpreadsheetML cells: None writes a String).
    /// </summary>
    public enum TypeFormat
    {
        None,
        Text,
        Number,
    }
}
