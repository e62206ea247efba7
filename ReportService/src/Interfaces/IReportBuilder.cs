namespace ReportService.Interfaces
{
    /// <summary>
    /// A builder that renders report models into a report file (052's FennovikXDocumentBuilder).
    /// </summary>
    public interface IReportBuilder
    {
    }
}
