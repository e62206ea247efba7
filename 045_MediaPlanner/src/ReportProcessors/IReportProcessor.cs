/*
 * Builds a report for a media plan id with a processor config and a cancellation token, returning
 * a string.
 */
using MediaPlanner.DataAccess;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.ReportProcessors
{
    public interface IReportProcessor
    {
        string CreateReport(IMediaPlannerComponent component, int mediaplan_id, ReportProcessorConfig config, System.Threading.CancellationToken token);
    }
}
