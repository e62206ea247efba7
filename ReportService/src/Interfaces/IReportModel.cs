namespace ReportService.Interfaces
{
    /// <summary>
    /// The data of one report page, which a builder renders (052's FennovikReportModel).
    /// </summary>
    public interface IReportModel
    {
    }
}
